/*
 * Serves the dish and judges it by MakeFoodTask.cookedStatus. The three food objects appear, the
 * player is held still and a reaction dialog shows. Two seconds later the quest task completes as
 * won or lost, and the dialog closes one second after that.
 */
using UnityEngine;

public class ServeDesert : MonoBehaviour
{
    public GameObject food1;
    public GameObject food2;
    public GameObject food3;

    public void DesertServed()
    {

        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;

        food1.SetActive(true);
        food2.SetActive(true);
        food3.SetActive(true);

        // 0 counts as well cooked, -1 as undercooked and any other value as overcooked.
        if (FindObjectOfType<MakeFoodTask>().cookedStatus != 0)
        {
            if (FindObjectOfType<MakeFoodTask>().cookedStatus == -1)
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "It's undercooked!..  We won't eat it..  >:( ");
            else
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "It's overcooked!..  We won't eat it..  >:( ");
            Invoke("EndTaskLost", 2f);
        }

        else
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Yumm...  :D ");
            Invoke("EndTaskWon", 2f);
        }
    }

    void EndTaskWon()
    {
        // DeleteDialog is scheduled first and fires one second after the closing line below is
        // shown.
        Invoke("DeleteDialog", 1f);
        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Yumm...  :D ");
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }

    void EndTaskLost()
    {
        Invoke("DeleteDialog", 1f);
        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Ewww!!..  We won't eat it..  >:( ");
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        // A badly cooked dish still finishes the task, passing false as the result.
        FindObjectOfType<QuestSystem>().TaskComplete(false);
    }

    void DeleteDialog()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, string.Empty);
    }
}
