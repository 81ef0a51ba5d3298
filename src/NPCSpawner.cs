/*
 * Enables any collider's NPCPopulation component when it enters this trigger and disables it when
 * it leaves, so NPCs run only inside the trigger.
 */
using UnityEngine;

public class NPCSpawner : MonoBehaviour
{
    void OnTriggerExit(Collider other)
    {
        NPCPopulation population = other.GetComponent<NPCPopulation>();
        if (population)
        {
            population.DisableNPC();
        }
    }

     
    void OnTriggerEnter(Collider other)
    {
        NPCPopulation population = other.GetComponent<NPCPopulation>();
        if (population)
        {
            population.EnableNPC();
        }
    }

}
