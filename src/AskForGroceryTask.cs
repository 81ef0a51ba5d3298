/*
 * Tracks which of three NPCs the player has asked for groceries and finishes the task once all
 * three have been asked. GroceryAsked matches the given name against the Man, boy and girl
 * objects. It marks each one visited and untagged so that it counts only once, shows that NPC's
 * request in the dialog box and schedules HideShow to close it three seconds later. When the count
 * reaches three, it freezes the player, and two seconds later EndTask frees the player and reports
 * the task complete to the QuestSystem.
 */
using UnityEngine;

public class AskForGroceryTask : MonoBehaviour
{
    /// <summary>
    /// Number of distinct NPCs asked so far, from 0 to 3, because each visit flag lets an NPC add
    /// to it only once.
    /// </summary>
    int asked;
    bool levelFinish;
    bool manVisit;
    bool boyVisit;
    bool girlVisit;
    public GameObject Mom;
    public GameObject Man;
    public GameObject boy;
    public GameObject girl;
    public float HitDist;

    // Use this for initialization
    void Start()
    {
        // Mom is overwritten with the player-tagged object at start, so any value set in the
        // Inspector is replaced.
        Mom = GameObject.FindWithTag("Player");
        asked = 0;
        levelFinish = false;
    }

    /// <summary>
    /// Handles asking of groceries from NPC.
    /// </summary>
    public void GroceryAsked(string name)
    {
        // Requests are ignored while the dialog's first child is active, so a new request cannot
        // replace a message that is still on screen.
        if (!SingletonForScripts<TutorialManager>.Instance.Dialog.transform.GetChild(0).gameObject.activeInHierarchy)
        {
            if (!levelFinish)
            {
                if (asked < 3)
                {
                    // Matching uses Contains and checks Man, then boy, then girl, so a name that
                    // contains more than one of their names counts for the first match only.
                    if (name.Contains(Man.name))
                    {
                        if (!manVisit)
                        {
                            Man.tag = "Untagged";
                            manVisit = true;
                            asked += 1;
                            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Bring steak, but do take care of budget...");
                            Invoke("HideShow", 3f);
                        }

                    }
                    else if (name.Contains(boy.name))
                    {

                        if (!boyVisit)
                        {
                            boy.tag = "Untagged";
                            boyVisit = true;
                            asked += 1;
                            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "I want Nutella... <3");
                            Invoke("HideShow", 3f);
                        }

                    }
                    else if (name.Contains(girl.name))
                    {

                        if (!girlVisit)
                        {
                            girl.tag = "Untagged";
                            girlVisit = true;
                            asked += 1;
                            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Please bring chocolates and candies... :P");
                            Invoke("HideShow", 3f);
                        }

                    }
                }

                // This check sits outside the asked < 3 block so that the third visit finishes the
                // level in the same call, and levelFinish then blocks further requests; asking
                // man, boy and girl in any order gives 1, 2, 3.
                if (asked == 3)
                {
                    levelFinish = true;
                    GameObject.FindObjectOfType<PlayerController>().isBusy = true;
                    // Zeroing the motion float stops the walk animation while the player is held
                    // busy.
                    GameObject.FindObjectOfType<PlayerController>().GetComponent<Animator>().SetFloat("motion", 0f);
                    Invoke("EndTask", 2f);
                }
            }
        }
    }

    void Reset() {
        manVisit = false;
    }

    void HideShow() {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "Bring steak, but do take care of budget...");
    }

    void EndTask() {
        GameObject.FindObjectOfType<PlayerController>().isBusy = false;
        GameObject.FindObjectOfType<QuestSystem>().TaskComplete(true);
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
    }
}
