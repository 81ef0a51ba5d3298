using UnityEngine;


/// <summary>
/// Logic to place Bag, Book and Ball in the scene.
/// </summary>
public class BagBookBallDrop : MonoBehaviour
{
    public ChipsPlace chips;
    public bool check;
    int count;
    // Use this for initialization
    void Start()
    {
        FindObjectOfType<LevelTargets>().DisableTarget();
        check = false;
        count = 0;

    }

    /// <summary>
    /// Handles placing of items.
    /// </summary>
    public void PlaceObject()
    {
        // check latches after the third placement so further calls do not count.
        if (!check)
        {
            count++;
            if (count == 3)
            {
                check = true;
                // Whichever of this, the other and a PillowDrop in the scene finishes last ends the task.
                if (chips.check && (!FindObjectOfType<PillowDrop>() || FindObjectOfType<PillowDrop>().check))
                {
                    Invoke("EndTask", 2);
                }
            }
        }
    }

    // End this task,
    public void EndTask()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
