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
        // Both components are expected on this same object; otherwise the fields stay null.
        _agent = GetComponent<NavMeshAgent>();
        _ani = GetComponent<Animator>();
    }

    void Update()
    {
        
    }
}
