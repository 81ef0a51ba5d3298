using UnityEngine;

/// <summary>
/// The thief is caught: the end point at the police man calls PoliceStationReached, and the first
/// call completes the task.
/// </summary>
public class Level10_TheifCaught : MonoBehaviour
{
    bool reached;

    public void PoliceStationReached()
    {
        if (!reached)
        {
            reached = true;
            FindObjectOfType<QuestSystem>().TaskComplete(true);
        }
    }
}
