using UnityEngine;


/// <summary>
/// Handles logic to check if plant is placed successfully.
/// </summary>
public class DropPlantTask : MonoBehaviour
{
    public int PlantDrop;
    bool taskComplete;

    // Update is called once per frame
    void Update()
    {
        // taskComplete makes EndTask fire once, three seconds after the second plant drop.
        if (!taskComplete && PlantDrop >= 2)
        {
            Invoke("EndTask", 3);
            taskComplete = true;
        }
    }
    /// <summary>
    /// Keeps track of count of plant drop.
    /// </summary>
    public void Droped()
    {
        PlantDrop += 1;
    }

    void EndTask()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
