/*
 * Makes an animal wander the NavMesh: each frame feeds the agent's speed to the animator, waits
 * for the agent to arrive, idles a random time, then picks a nearby reachable point.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

public class AnimalsWalk : MonoBehaviour
{
    private NavMeshAgent _agent;
    private Animator _ani;

    private float randomwait;

    private Vector3 RandomPoint;

     void Start()
    {
        _agent = GetComponent<NavMeshAgent>();
        _ani = GetComponent<Animator>();
    }

    void Update()
    {
        // Walks to RandomPoint, stands there for randomwait seconds, then takes the next point.
        _ani.SetFloat("Speed", _agent.velocity.magnitude);
        if (_agent.remainingDistance > _agent.stoppingDistance)
        {
            return;
        }
        if (randomwait > 0)
        {
            randomwait -= Time.deltaTime;
            return;
        }
        // The wait is set when a new point is chosen, but the agent first walks there, so the
        // countdown runs only after arrival; the first point is picked at once because randomwait
        // starts at 0.
        randomwait = Random.Range(2f, 6f);
        NavMeshHit hit;
        // A random offset of up to 39 units (integer Range excludes 40) is snapped to the nearest
        // NavMesh point within 10 units on the agent's areas.
        NavMesh.SamplePosition(transform.position + Random.insideUnitSphere * Random.Range(5, 40), out hit, 10, _agent.areaMask);
        RandomPoint = hit.position;
        _agent.SetDestination(RandomPoint);
    }
}
