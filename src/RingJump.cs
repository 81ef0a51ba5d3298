/*
 * Makes the dog jump each time it passes through this ring's trigger once pet.reached is set. A
 * ring whose name contains End also, 1.5 seconds later, stops the dog, enables the level target,
 * frees the player and completes the quest task.
 */
using UnityEngine;

public class RingJump : MonoBehaviour
{
    public GameObject Dog;
    public PetShowTask pet;

    private void OnTriggerEnter(Collider other)
    {
        if (pet.reached && other.gameObject.name.Contains("Dog"))
        {
            Dog.GetComponent<Animator>().SetTrigger("dogJump");
            if(gameObject.name.Contains("End"))
            {
                Invoke("EndTask", 1.5f);
            }
        }
    }

    void EndTask()
    {
        Dog.GetComponent<UnityEngine.AI.NavMeshAgent>().isStopped = true;
        Dog.GetComponent<Animator>().SetBool("dogRun", false);
        Dog.GetComponent<Animator>().SetBool("dogWalk", false);
        FindObjectOfType<LevelTargets>().EnableTarget();
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
