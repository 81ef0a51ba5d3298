using UnityEngine;

/// <summary>
/// Jogging with the neighbour: asking David to come along opens the route, then the points are
/// reached in order (end points run into, or "CoffeePos" objects used). The last point completes
/// the task.
/// </summary>
public class level8_Jogging : MonoBehaviour
{
    /// <summary>
    /// The neighbour; when he has a MomFollow he follows the player's GirlFollowPoint once asked.
    /// </summary>
    public GameObject david;

    /// <summary>
    /// Route points in order. Each is hidden until the one before it is reached; the first shows
    /// when David agrees.
    /// </summary>
    public GameObject[] points;

    public string askLine = "Let's go jogging together!";
    public string replyLine = "Sure, let's go!";

    bool neighborAsked;
    int current;
    bool ended;

    void Start()
    {
        neighborAsked = false;
        current = 0;
        for (int i = 0; i < points.Length; i++)
        {
            points[i].SetActive(false);
        }
    }

    /// <summary>
    /// Called on Use of "david". Only the first call counts.
    /// </summary>
    public void OnNeighborAsked()
    {
        if (neighborAsked)
        {
            return;
        }

        neighborAsked = true;
        david.tag = "Untagged";
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, askLine);
        Invoke("Reply", 2f);
        Invoke("StartJogging", 4f);
    }

    void Reply()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, replyLine);
    }

    void StartJogging()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, string.Empty);
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        if (david.GetComponent<MomFollow>())
        {
            david.GetComponent<MomFollow>().Target = FindObjectOfType<PlayerController>().transform.Find("GirlFollowPoint");
            david.GetComponent<MomFollow>().isEnableFollow = true;
        }
        if (points.Length > 0)
        {
            points[0].SetActive(true);
        }
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
    }

    /// <summary>
    /// Called with the name of the point reached or used. A name other than the current point's
    /// is ignored, so points count only in order and only after David has agreed.
    /// </summary>
    public void EndTask(string pointName)
    {
        if (ended || !neighborAsked || current >= points.Length || points[current].name != pointName)
        {
            return;
        }

        // Untagged so a used point cannot be used again; run-into points have already turned off
        // their own collider.
        points[current].tag = "Untagged";
        current++;
        if (current < points.Length)
        {
            points[current].SetActive(true);
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        }
        else
        {
            ended = true;
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
            Invoke("Complete", 2f);
        }
    }

    void Complete()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
