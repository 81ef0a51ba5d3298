using UnityEngine;


/// <summary>
/// Logic to stop player on BusMove.
/// </summary>
public class BusStopTask : MonoBehaviour
{
    private bool done;

    public int Kids;
    // Use this for initialization
    void Start()
    {
        Kids = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // done makes EndTask fire once after at least two kids are counted.
        if (!done && Kids >= 2)
        {
            done = true;
            Invoke("EndTask", 1);
        }
    }

    // End this task.
    void EndTask()
    {
        FindObjectOfType<BussMove>().BusMove = true;
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        // The next objective comes three seconds after the bus starts moving.
        Invoke("ShowEnd", 3);
    }

    // Go To next Objective.
    void ShowEnd()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
