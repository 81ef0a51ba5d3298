using UnityEngine;

/// <summary>
/// Fixing a flat tyre: the trunk is opened and closed with the Use button, and each tyre is carried
/// to its place. DropTask places a tyre and leaves its completion here; the task ends once every
/// tyre sits on its drop spot.
/// </summary>
public class Level6_FixCar : MonoBehaviour
{
    /// <summary>
    /// The trunk lid turns between the local rotation it has at Start (closed) and
    /// trunkOpenAngles (open).
    /// </summary>
    public Transform trunkLid;
    public Vector3 trunkOpenAngles;
    public bool trunkOpen;

    /// <summary>
    /// The tyres to place, such as the flat tyre and the spare. A tyre is placed once DropTask has
    /// parented it to its DropPosition and untagged it.
    /// </summary>
    public DropTask[] tyres;

    Vector3 trunkClosedAngles;
    bool trunkOpenedOnce;
    bool[] placed;
    int placedCount;
    bool ended;

    void Start()
    {
        trunkClosedAngles = trunkLid.localEulerAngles;
        trunkOpen = false;
        placed = new bool[tyres.Length];
        placedCount = 0;
    }

    /// <summary>
    /// Every Use in this task lands here (see MenuItemInteraction), so each press flips the trunk.
    /// Opening it the first time ends the "open the trunk" step.
    /// </summary>
    public void OpenCloseTrunk()
    {
        trunkOpen = !trunkOpen;
        trunkLid.localEulerAngles = trunkOpen ? trunkOpenAngles : trunkClosedAngles;
        if (trunkOpen && !trunkOpenedOnce)
        {
            trunkOpenedOnce = true;
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        }
    }

    void Update()
    {
        if (ended)
        {
            return;
        }

        for (int i = 0; i < tyres.Length; i++)
        {
            if (!placed[i] && tyres[i] && tyres[i].transform.parent == tyres[i].DropPosition && tyres[i].CompareTag("Untagged"))
            {
                placed[i] = true;
                placedCount++;
                SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            }
        }

        if (tyres.Length > 0 && placedCount == tyres.Length)
        {
            ended = true;
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
            Invoke("EndTask", 2f);
        }
    }

    void EndTask()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
