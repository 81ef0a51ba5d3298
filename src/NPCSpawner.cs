using UnityEngine;

public class NPCSpawner : MonoBehaviour
{
    /// <summary>
    /// Leaving the zone puts the object's NPCs to sleep; entering wakes them.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        NPCPopulation hide = other.GetComponent<NPCPopulation>();
        if (hide)
        {
            hide.DisableNPC();
        }
    }

     
    void OnTriggerEnter(Collider other)
    {
        NPCPopulation hide = other.GetComponent<NPCPopulation>();
        if (hide)
        {
            hide.EnableNPC();
        }
    }

}
