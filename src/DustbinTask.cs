/*
 * Counts paper balls thrown in and completes the quest task three seconds after the sixth.
 */
using TMPro;
using UnityEngine;

public class DustbinTask : MonoBehaviour
{
    int paperballs;
    void Start()
    {
        paperballs = 0;
    }

    public void throwPaperBall()
    {
        paperballs++;
        // The equality test means only the sixth ball schedules the end.
        if (paperballs == 6)
        {
            Invoke(nameof(EndTask), 3);
        }
    }

    void EndTask()
    {
        FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
