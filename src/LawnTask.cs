/*
 * Counts down CuttingGrass on each Remove call; when it reaches zero or below, OnEnd runs two
 * seconds later to free the player, reset the animation, complete the quest task and advance the
 * objective.
 */
using UnityEngine;

public class LawnTask : MonoBehaviour
{
    public int CuttingGrass;
    bool isTaskComplete;

    public void Remove()
    {
        if (!isTaskComplete)
        {
            CuttingGrass--;
            if (CuttingGrass <= 0)
            {
                isTaskComplete = true;
                Invoke("OnEnd", 2);
            }
        }
    }

    void OnEnd()
    {
        
		GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("normal");
        FindObjectOfType<QuestSystem>().TaskComplete();
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
    }
}
