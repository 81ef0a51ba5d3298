/*
 * Gates the shop exit on the player's second pass through this trigger. The first entry raises
 * doorHit from 1 to 2, and passedDoor blocks repeat counting until Reset clears it 30 seconds
 * later. Once doorHit is 2, entering with shoppingDone set freezes the player, disables the
 * trigger and completes the quest two seconds later. Entering without shoppingDone shows a
 * reminder, which ShowHide hides after two seconds.
 */
using UnityEngine;

public class DoorwayScript : MonoBehaviour
{
    public int doorHit;
    bool passedDoor;
    public bool shoppingDone;
    public GameObject kitchen;
    // Use this for initialization

    void Start()
    {
        doorHit = 1;
        passedDoor = false;
        shoppingDone = false;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            if (doorHit < 2)
            {
                if (!passedDoor)
                {
                    passedDoor = true;
                    doorHit += 1;
                    Invoke("Reset", 30f);
                }
            }
            else if (doorHit == 2 && shoppingDone)
            {
                GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().isBusy = true;
                GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
                GetComponent<BoxCollider>().enabled = false;
                Invoke("EndTask", 2f);
            }
            else
            {
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "You have either not bought all items or forgot to pay the bill.\nComplete the Task.");
                Invoke("ShowHide", 2f);
            }
        }
    }

    void ShowHide()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "You have either not bought all items or forgot to pay the bill.\nComplete the Task.");
    }
    public void Reset()
    {
        passedDoor = false;
    }


    void EndTask()
    {
        FindObjectOfType<QuestSystem>().TaskComplete();
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        // Clears the BasketPicked animator flag as the task ends.
        GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetBool("BasketPicked", false);
    }
}
