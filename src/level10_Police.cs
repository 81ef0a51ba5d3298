using UnityEngine;

/// <summary>
/// Reaching the police: running into the end point plays a short exchange with the officer and
/// completes the task.
/// </summary>
public class level10_Police : MonoBehaviour
{
    public string reportLine = "Help! A thief broke into our house.";
    public string replyLine = "Don't worry, we are on our way.";

    bool reached;

    /// <summary>
    /// Called by the end point the player runs into. Only the first call counts.
    /// </summary>
    public void PlayerReached()
    {
        if (reached)
        {
            return;
        }

        reached = true;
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
