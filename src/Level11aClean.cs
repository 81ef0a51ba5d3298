/*
 * Counts down junk as each JunkPile reports through Remove. When it reaches zero the task is
 * marked complete once, and two seconds later the player is freed and the quest is told it was
 * won.
 */
using UnityEngine;

public class Level11aClean : MonoBehaviour
{
    public int junk;
    bool isTaskComplete;

    public void Remove()
    {
        if(!isTaskComplete)
        {
            junk--;
            if (junk <= 0)
            {
                isTaskComplete = true;
                Invoke("OnEnd", 2f);
            }
        }
    }

    void OnEnd()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("normal");
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
