using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Walks an ant back and forth between two points, reversing when within turnDist of the current
/// goal.
/// </summary>
public class AntAI : MonoBehaviour
{
    public Transform startPoint;
    public Transform endPoint;
    NavMeshAgent nma;
    bool goEnd;
    public float turnDist;
    // Use this for initialization
    void Start()
    {
        goEnd = true;
        // Always overrides any inspector value with 0.5.
        turnDist = .5f;
        nma = GetComponent<NavMeshAgent>();
        nma.destination = endPoint.position;
    }

    // Update is called once per frame
    void Update()
    {
        float dist;
        if (goEnd)
        {
            dist = Vector3.Distance(transform.position, endPoint.position);
        }
        else
        {
            dist = Vector3.Distance(transform.position, startPoint.position);
        }

        if (dist < turnDist)
        {
            if (goEnd)
            {
                nma.destination = startPoint.position;
            }
            else
            {
                nma.destination = endPoint.position;
            }
            goEnd = !goEnd;
        }
    }

    /// <summary>
    /// Any particle hit, such as the ixnofen spray, destroys the ant. The particle system must send
    /// collision messages for this to be called.
    /// </summary>
    void OnParticleCollision(GameObject other)
    {
        print("Collided with ixnofen");
        Destroy(gameObject);
    }
}
