using UnityEngine;

/// <summary>
/// The shopping-list task. HandPosition calls SetNextItem after every pick or drop while this task
/// is on: each call ticks off one item and moves the objective on, and the last one completes the
/// task.
/// </summary>
public class Purchasing : MonoBehaviour
{
    public int itemsToBuy = 1;
    int bought;

    public void SetNextItem()
    {
        if (bought >= itemsToBuy)
        {
            return;
        }
        bought++;
        if (bought < itemsToBuy)
        {
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        }
        else
        {
            FindObjectOfType<QuestSystem>().TaskComplete();
        }
    }
}
