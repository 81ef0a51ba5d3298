using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// The neighbour NPC. PickInHand stops its walk and plays the pick that takes the handed item.
/// </summary>
public class NpcWalk : MonoBehaviour
{
    public void PickInHand()
    {
        NavMeshAgent agent = GetComponent<NavMeshAgent>();
        if (agent && agent.enabled)
        {
            agent.isStopped = true;
        }
        Animator anim = GetComponent<Animator>();
        if (anim)
        {
            anim.SetBool("Walk", false);
            anim.SetTrigger("Pick");
        }
    }
}
