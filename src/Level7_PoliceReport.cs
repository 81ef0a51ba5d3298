using UnityEngine;

/// <summary>
/// Reporting at the police station: using the police man plays a short exchange and completes the
/// task.
/// </summary>
public class Level7_PoliceReport : MonoBehaviour
{
    public string reportLine = "Officer, I want to report a theft.";
    public string replyLine = "Thank you, we will look into it.";

    bool reported;

    /// <summary>
    /// Called on Use of an object named "police man". Only the first call counts.
    /// </summary>
    public void reachedPoliceStation()
    {
        if (reported)
        {
            return;
        }

        reported = true;
        // Untagged so the police man cannot be used again during the exchange.
        FindObjectOfType<InteractionManager>().ToUse.tag = "Untagged";
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, reportLine);
        // Timeline: report from 0 to 2 s, reply from 2 to 4 s, completion at 4 s.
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
