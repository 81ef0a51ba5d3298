using UnityEngine;

/// <summary>
/// Reporting at the police station: the Use button on the police man calls reachedPoliceStation,
/// and the first call completes the task.
/// </summary>
public class Level7_PoliceReport : MonoBehaviour
{
    bool reached;

    public void reachedPoliceStation()
    {
        if (!reached)
        {
            reached = true;
            FindObjectOfType<QuestSystem>().TaskComplete(true);
        }
    }
}
