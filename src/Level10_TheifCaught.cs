using UnityEngine;

/// <summary>
/// The thief is caught: reaching the police man (an end point named "police_man") hands the thief
/// over and completes the task.
/// </summary>
public class Level10_TheifCaught : MonoBehaviour
{
    public string handOverLine = "Officer, here is the thief!";
    public string replyLine = "Well done! We will take it from here.";

    bool reached;

    /// <summary>
    /// Called by the "police_man" end point. Only the first call counts.
    /// </summary>
    public void PoliceStationReached()
    {
        if (reached)
        {
            return;
        }

        reached = true;
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, handOverLine);
        // Timeline: hand-over line from 0 to 2 s, reply from 2 to 4 s, completion at 4 s.
        Invoke("Reply", 2f);
        Invoke("EndTask", 4f);
    }

    void Reply()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, replyLine);
    }

    void EndTask()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, string.Empty);
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
