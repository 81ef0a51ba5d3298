/*
 * Handles a two-step remote search. The first NextItem call shows the TV, turns off Target's
 * collider and moves to the next objective.
 */
using UnityEngine;

public class FindRemote : MonoBehaviour
{
    public GameObject TV;
    public GameObject Target;
    public GameObject TVScreen;
    /// <summary>
    /// count only ever goes from 0 to 1, so every later call takes the else branch.
    /// </summary>
    private int count;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void NextItem()
    {
        if (count == 0)
        {
            TV.SetActive(true);
            Target.GetComponent<BoxCollider>().enabled = false;
            count++;
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        }
        else
        {
            TVScreen.SetActive(true);
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
            FindObjectOfType<QuestSystem>().TaskComplete();
        }
    }
}
