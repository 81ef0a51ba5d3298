using UnityEngine;

/// <summary>
/// Handles logic of chips placement.
/// </summary>
public class ChipsPlace : MonoBehaviour
{
    public BagBookBallDrop bDrop;
    public bool check;
    int chipsPlaced;
    // Use this for initialization
    void Start()
    {
        check = false;
        chipsPlaced = 0;
    }

    /// <summary>
    /// Increment the chips placed count.
    /// </summary>
    public void PlaceChips()
    {
        // check latches after the second chip placement so further calls do not count.
        if (!check)
        {
            chipsPlaced++;
            if (chipsPlaced == 2)
            {
                check = true;
                // Whichever of this, the other and a PillowDrop in the scene finishes last ends the task.
                if (bDrop.check && (!FindObjectOfType<PillowDrop>() || FindObjectOfType<PillowDrop>().check))
                {
                    Invoke("EndTask", 2);
                }
            }
        }
    }

    // End the task.
    public void EndTask()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        FindObjectOfType<QuestSystem>().TaskComplete();
    }

}
