/*
 * Guides five gift deliveries in array order, with items[i] carried to targets[i]. Each drop snaps
 * the gift into its target, advances the objective and makes the next gift pickable by tag and
 * glow. The fifth drop ends the task three seconds later.
 */
using UnityEngine;

public class Level11bManager : MonoBehaviour
{
    int gifts;
    public GameObject [] items;
    public GameObject[] targets;

    void Start()
    {
        gifts = 0;
        // The direction arrow points at the first gift after nine seconds.
        Invoke("TargetAssign", 9f);
    }

    void TargetAssign()
    {
        FindObjectOfType<DirectionalArrowController>().target = items[0].transform;
    }

    public void OnGiftDropped()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        targets[gifts].transform.GetChild(0).gameObject.SetActive(false);
        items[gifts].transform.parent = targets[gifts].transform ;
        items[gifts].transform.localPosition = Vector3.zero;
        items[gifts].transform.localEulerAngles = Vector3.zero;
        gifts++;
        // gifts has already been incremented, so 5 means indices 0 to 4 are placed; both arrays
        // need at least five entries.
        if (gifts == 5)
        {
            Invoke("EndTask", 3f);
        }
        else
        {
            items[gifts].tag = "PickupItem";
            items[gifts].transform.GetChild(0).gameObject.SetActive(true);
        }
    }

    public void ItemPicked()
    {
        targets[gifts].transform.GetChild(0).gameObject.SetActive(true);
    }
    void EndTask()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("normal");
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
