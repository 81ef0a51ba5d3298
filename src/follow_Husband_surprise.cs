using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// The wife in the birthday surprise. After Move she follows the husband (the player) to the
/// surprise; move stays true from then on, and levelend checks it.
/// </summary>
public class follow_Husband_surprise : MonoBehaviour
{
    public bool move;
    /// <summary>
    /// How close she keeps to him.
    /// </summary>
    public float followDistance = 1f;

    NavMeshAgent agent;
    Animator anim;
    Transform husband;

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
    }

    public void Move()
    {
        GameObject player = GameObject.FindWithTag("Player");
        if (player)
        {
            husband = player.transform;
        }
        move = true;
    }

    void Update()
    {
        if (!move || !husband)
        {
            return;
        }
        Vector3 d = husband.position - transform.position;
        d.y = 0f;
        bool walking = d.magnitude > followDistance;
        if (anim)
        {
            anim.SetBool("Walk", walking);
        }
        agent.isStopped = !walking;
        if (walking)
        {
            agent.SetDestination(husband.position);
        }
    }
}
