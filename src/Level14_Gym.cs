using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gym exercises: each "Excercise_*" spot, once used, plays its exercise for excerciseTime seconds.
/// When every spot has been done, the task completes.
/// </summary>
public class Level14_Gym : MonoBehaviour
{
    /// <summary>
    /// How many exercise spots must be done; usually the number of "Excercise_*" spots in the task.
    /// </summary>
    public int excerciseCount = 1;
    public float excerciseTime = 5f;

    List<string> done = new List<string>();
    bool ended;

    /// <summary>
    /// Called with the used spot's name after MenuItemInteraction has snapped the player onto it
    /// and made him busy; the spot itself is destroyed right after. The part of the name after
    /// "Excercise_" is the player's Animator trigger for that exercise. A spot name already done
    /// is not counted twice.
    /// </summary>
    public void Excercise(string spotName)
    {
        if (ended)
        {
            return;
        }

        string excercise = spotName.Substring(spotName.IndexOf("Excercise_") + "Excercise_".Length);
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger(excercise);
        if (!done.Contains(spotName))
        {
            done.Add(spotName);
        }
        Invoke("EndExcercise", excerciseTime);
    }

    void EndExcercise()
    {
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("normal");
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        if (done.Count >= excerciseCount)
        {
            ended = true;
            FindObjectOfType<QuestSystem>().TaskComplete(true);
        }
        else
        {
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        }
    }
}
