/*
 * Runs a find-the-dog task. Start sends the dog along the NavMesh toward the meat. Update then
 * watches two distances each frame: the dog reaching this object, and the player reaching it
 * afterwards. Once both have happened, the player is frozen and the task completes three seconds
 * later. CallPet cycles dialog lines on a timer until the end flag is set.
 */
using TMPro;
using UnityEngine;

public class FindDogTask : MonoBehaviour
{
    public GameObject Dog;
    bool hasDog;
    int msg;
    bool end;
    public Transform meat;

    void Start()
    {
        msg = 0;
        hasDog = false;
        Dog.GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination(meat.position);
        Dog.GetComponent<Animator>().SetBool("dogRun", true);
        FindObjectOfType<LevelTargets>().dontEnableTarget = true;
    }

    private void Update()
    {   
        // The dog counts as arrived within 2 units of this object; its run animation stops once.
        if (Vector3.Distance(Dog.transform.position, transform.position) < 2 && !hasDog)
        {
            hasDog = true;
            Dog.GetComponent<Animator>().SetBool("dogRun", false);
        }

        // The player must come within 4 units, and only after the dog has arrived; end makes this
        // fire once.
        if(!end && Vector3.Distance(GameObject.FindGameObjectWithTag("Player").transform.position, transform.position) < 4 && hasDog)
        {
            end = true;
            FindObjectOfType<PlayerController>().isBusy = true;
            FindObjectOfType<PlayerController>().GetComponent<Animator>().SetFloat("motion", 0);
            Invoke(nameof(EndTask), 3);
        }
    }

    void CallPet()
    {
        if(end)
        {
            return;
        }

        // msg 0 shows the first line and 1 the second; Random.Range(0, 2) on ints yields only 0 or
        // 1.
        if(msg == 0)
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Hello, there!");
        }
        else
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Your today's task will be to complete 4 exercises.");
        }
        Invoke(nameof(ShowHide), 2);
        if(!end)
        {
            // CallPet reschedules itself every six seconds, each time hiding the dialog two
            // seconds after showing it, until end stops the cycle.
            Invoke(nameof(CallPet), 6);
         msg = Random.Range(0, 2);
        }
    }

    void ShowHide()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "clean this grass patch");
    }

    void EndTask()
    {
        FindObjectOfType<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
