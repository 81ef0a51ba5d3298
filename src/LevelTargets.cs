/*
 * Keeps an ordered list of level targets and points the DirectionalArrowController at them one at
 * a time. Start runs setup that depends on the object's tag, then caches the arrow and hides it.
 * EnableTarget and DisableTarget show or hide the arrow, and OnDisable shows it again.
 */
using UnityEngine;

public class LevelTargets : MonoBehaviour
{
	public bool dontEnableTarget;
    public Transform[] targets;
    int _index = 0;
    GameObject DirectionArrow;
    static LevelTargets instance;

    public static LevelTargets Instance
    {
        get
        {
            return instance;
        }
    }

    private void Awake()
    {
        // Each Awake overwrites the static reference, so with several instances the last one to
        // wake is returned.
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        if (transform.tag == "FindBaby")
        {
            Debug.Log("FindBay");
            FindObjectOfType<SphereCasting>().Rattle.SetActive(true);
        }
        if (transform.tag == "HouseClean" || transform.tag == "Picnic" || transform.tag == "PicnicPart" || transform.tag == "PlayGround")
        {
            // These tags pick the first target at once, and the index then points at the second
            // target.
            AssignTarget();
        }
        if (transform.tag == "GoToShop" || transform.tag == "GoToHome" || transform.tag == "Shoping")
        {
            AssignTarget();
        }
        Invoke("InvokeStart", 1);
        if (FindObjectOfType<DirectionalArrowController>())
        {
            DirectionArrow = FindObjectOfType<DirectionalArrowController>().gameObject;
        }
        DisableTarget();
    }
    void InvokeStart()
    {
    }

    public void AssignTarget()
    {
        Debug.Log(" Value of Index:" + _index + " Name of Level :" + transform.name);
        // With 3 targets, the fourth call returns here without changing the arrow or the index.
        if (_index > targets.Length - 1) { return; }
        if (FindObjectOfType<DirectionalArrowController>())
        {
            FindObjectOfType<DirectionalArrowController>().target = targets[_index];

        }
        _index++;
    }

    public void DisableTarget()
    {

        if (DirectionArrow)
        {
            DirectionArrow.SetActive(false);
        }
    }


    public void EnableTarget()
    {
        if (DirectionArrow)
        {
            // While any cut_cake object exists the arrow is forced hidden, regardless of
            // dontEnableTarget.
            if (FindObjectOfType<cut_cake>())
            {
                DirectionArrow.SetActive(false);
            }
            else
            {
				if (!dontEnableTarget) {
					DirectionArrow.SetActive (true);
				}
            }
        }

    }

    private void OnDisable()
    {
		if (DirectionArrow) {
			DirectionArrow.SetActive (true);
		}
	}
}
