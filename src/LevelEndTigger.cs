/*
 * On the player's entry, flags the optional NPC's BusCheck, completes the quest task, then removes
 * this component so it runs once.
 */
using UnityEngine;

public class LevelEndTigger : MonoBehaviour
{
    public NPCFollow npc;
    private void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "Player")
        {
            if(npc)
            {
                npc.BusCheck = true;
            }
            FindObjectOfType<QuestSystem>().TaskComplete(true);
            Destroy(this);
        }
    }
}
