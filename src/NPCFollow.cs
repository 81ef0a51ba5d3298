using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// A family NPC that follows the player once StartBehavior is called. When BusCheck is set it stops
/// following and keeps to whatever destination npcAgent was given (the bus or the level end).
/// </summary>
public class NPCFollow : MonoBehaviour
{
    public NavMeshAgent npcAgent;
    public bool BusCheck;

    bool follow;
    Transform player;
    Animator animator;

    void Awake()
    {
        if (!npcAgent)
        {
            npcAgent = GetComponent<NavMeshAgent>();
        }
        animator = GetComponent<Animator>();
    }

    public void StartBehavior()
    {
        GameObject p = GameObject.FindWithTag("Player");
        if (p)
        {
            player = p.transform;
        }
        npcAgent.enabled = true;
        npcAgent.isStopped = false;
        follow = true;
    }

    void Update()
    {
        if (follow && !BusCheck && player)
        {
            npcAgent.SetDestination(player.position);
        }
        if (animator && npcAgent && npcAgent.enabled)
        {
            // The same walk flag that ShoppingTask drives on this NPC before handing it over.
            animator.SetBool("ToWalking", npcAgent.velocity.magnitude != 0);
        }
    }
}
