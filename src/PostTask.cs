/*
 * Handles a poster spot linked to two others through drop1 and drop2. PastePoster needs something
 * held in InteractionManager.ToPickUp. It then locks the spot, puts a fresh copy of poster in the
 * player's right hand for the sticking animation, moves the player to finalposition and advances
 * the objective. The spot that finds both linked spots already posted destroys the carried poster,
 * hides the gameplay UI and completes the task three seconds later.
 */
using UnityEngine;

public class PostTask : MonoBehaviour
{
    public bool posted;
    public GameObject poster;
    public GameObject glow;

    public PostTask drop1;
    public PostTask drop2;

    public Transform finalposition;

    GameObject NPos;

    void Start()
    {
       GameObject dadObj = GameObject.Find("DadCar");
        if(dadObj)
        {
            dadObj.SetActive(false);
        }
    }

    void HideDialog()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "Bring poster from your house.");
    }

    public void PastePoster()
    {
        // With nothing held, a reminder shows for two seconds and nothing else changes.
        if (FindObjectOfType<InteractionManager>().ToPickUp == null)
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Bring poster from your house.");
            Invoke("HideDialog", 2f);
            return;
        }

        if (glow)
        {
            glow.SetActive(false);
        }

        // Untagging here, together with disabling the collider below, keeps the spot from being
        // used again.
        gameObject.tag = "Untagged";

        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);

        posted = true;
        GetComponent<BoxCollider>().enabled = false;
        GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetTrigger("StickPoster");

        NPos = Instantiate(poster) as GameObject;
        NPos.tag = "Untagged";
        // The copy is only a prop, so its DropTask, if any, is removed.
        if (NPos.GetComponent<DropTask>()){
            Destroy(NPos.GetComponent<DropTask>());
        }
        NPos.transform.parent = GameObject.FindGameObjectWithTag("Player").GetComponent<HandPosition>().RightHand.transform;
        NPos.transform.localPosition = new Vector3(0, 0, 0);
        NPos.transform.localEulerAngles = new Vector3(0, 110, 0);
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
        GameObject.FindWithTag("Player").transform.CopyTransform(finalposition);

        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        if (drop1.posted && drop2.posted)
        {
            Destroy(poster);
            SingletonForScripts<References>.Instance.GamePlayUI.SetActive(false);
            Invoke("EndTask", 3f);
        }
    }

    public void ResetPoster()
    {
        // Moves the hand-held copy onto this spot. NPos exists only after PastePoster has run.
        NPos.transform.SetParent(transform);
        NPos.transform.localPosition = Vector3.zero;
        NPos.transform.localEulerAngles = Vector3.zero;
    }

    void EndTask()
    {
        SingletonForScripts<References>.Instance.GamePlayUI.SetActive(true);
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
