/*
 * Makes this NavMeshAgent chase the object tagged Player. The target is looked up only after
 * initialDelay seconds through Invoke, and Update does nothing until then.
 */
using UnityEngine;
using UnityEngine.AI;

public class SetNavMeshTargetAfterDelay : MonoBehaviour
{
    GameObject Player;
    NavMeshAgent agent;
    Animator anime;
    public float initialDelay = 3f;
    // Start is called before the first frame update
    void Start()
    {
        Invoke("SetTarget", initialDelay);
        agent = GetComponent<NavMeshAgent>();
        anime = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!Player)
            return;
        this.agent.SetDestination(Player.transform.position);
        // "Speed" switches between 1 and 0 around a velocity of 0.1.
        if (this.agent.velocity.magnitude > 0.1f)
        {
            anime.SetFloat("Speed", 1);
        }
        else
        {
            anime.SetFloat("Speed", 0);
        }
        
    }
    void SetTarget()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
    }
}
