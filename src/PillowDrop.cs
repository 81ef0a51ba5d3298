/*
 * Marks the pillow as placed once; if the chips and bag drops are already checked, the task ends
 * two seconds later with the objective advanced and the quest task completed.
 */
using UnityEngine;

public class PillowDrop : MonoBehaviour
{
    public BagBookBallDrop bDrop;
    public ChipsPlace chips;
    public bool check;
    // Use this for initialization
    void Start ()
    {
        check = false;
    }

    public void PlacePillow()
    {
        if (check == false)
        {
            check = true;
            if (chips.check == true && bDrop.check == true)
            {
                Invoke("EndTask", 2);
            }
        }
    }

    public void EndTask()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
