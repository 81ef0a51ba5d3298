/*
 * A trigger that, on the player's entry, either advances the objective and disables its box
 * collider, or, when endTaskOnEnter is set, completes the quest task only if a MomFollow is
 * following and otherwise asks the player to bring the wife. Leaving clears the dialog and the
 * reached flag.
 */
using UnityEngine;

public class PlayerReachedShop : MonoBehaviour
{
    public bool endTaskOnEnter;
    bool playerReached;
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" && !playerReached)
        {
            playerReached = true;
            print("Reached Shop!!!");
            if (endTaskOnEnter)
            {
                if (FindObjectOfType<MomFollow>() && FindObjectOfType<MomFollow>().isEnableFollow)
                {
                    FindObjectOfType<QuestSystem>().TaskComplete(true);
                    GetComponent<Collider>().enabled = false;
                }
                else
                {
                    SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Bring your wife with you, to play tennis!");
                }
            }
            else
            {
                SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
                GetComponent<BoxCollider>().enabled = false;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(false, " ");
            // Resetting playerReached lets a later entry check again, for example after returning
            // with the follower.
            playerReached = false;
        }
    }
}
