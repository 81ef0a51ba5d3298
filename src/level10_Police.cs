using UnityEngine;

/// <summary>
/// Reaching the police: the end point the player runs into calls PlayerReached, and the first call
/// completes the task.
/// </summary>
public class level10_Police : MonoBehaviour
{
    bool reached;

    public void PlayerReached()
    {
        if (!reached)
        {
            reached = true;
            FindObjectOfType<QuestSystem>().TaskComplete(true);
        }
    }
}
