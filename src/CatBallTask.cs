using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// A fetcher (the cat or the boy) in the ball-throw task. Once active it runs to the thrown ball,
/// takes it, brings it back to the player and reports the return to PlayTask. If another fetcher
/// gets the ball first, it stops.
/// </summary>
public class CatBallTask : MonoBehaviour
{
    public bool active;
    /// <summary>
    /// Where the ball is carried; this object when not set.
    /// </summary>
    public Transform holdPoint;
    public float reach = 0.8f;

    NavMeshAgent agent;
    Animator anim;
    Transform ball;
    bool carrying;

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
    }

    void Update()
    {
        if (!active)
        {
            return;
        }
        if (!ball)
        {
            ThrowBall thrown = FindObjectOfType<ThrowBall>();
            if (!thrown)
            {
                return;
            }
            ball = thrown.transform;
        }

        if (!carrying)
        {
            CatBallTask holder = ball.GetComponentInParent<CatBallTask>();
            if (holder && holder != this)
            {
                // The other fetcher has it.
                StopHere();
                return;
            }
            MoveTo(ball.position);
            if (FlatDistance(ball.position) <= reach)
            {
                TakeBall();
            }
        }
        else
        {
            GameObject player = GameObject.FindWithTag("Player");
            if (!player)
            {
                return;
            }
            MoveTo(player.transform.position);
            if (FlatDistance(player.transform.position) <= reach * 2f)
            {
                StopHere();
                FindObjectOfType<PlayTask>().GotBackBall();
            }
        }
    }

    void TakeBall()
    {
        carrying = true;
        Rigidbody rb = ball.GetComponent<Rigidbody>();
        if (rb)
        {
            rb.isKinematic = true;
        }
        ball.SetParent(holdPoint ? holdPoint : transform);
        ball.localPosition = Vector3.zero;
    }

    void MoveTo(Vector3 target)
    {
        if (anim)
        {
            anim.SetBool("Walk", true);
        }
        agent.isStopped = false;
        agent.SetDestination(target);
    }

    void StopHere()
    {
        active = false;
        if (anim)
        {
            anim.SetBool("Walk", false);
        }
        agent.isStopped = true;
    }

    float FlatDistance(Vector3 point)
    {
        Vector3 d = point - transform.position;
        d.y = 0f;
        return d.magnitude;
    }
}
