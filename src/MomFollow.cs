/*
 * While isEnableFollow is set, the NavMesh agent is sent to Target each frame and the animator's
 * Speed follows the agent's actual velocity. Start clears the flag, so following begins only when
 * another script sets it.
 */
using UnityEngine;
using UnityEngine.AI;

public class MomFollow : MonoBehaviour {

    NavMeshAgent navAgnet;
    public Transform Target;
    public bool isEnableFollow = false;
    Animator animator;

    // Use this for initialization
    void Start () {
        isEnableFollow = false;
        animator = this.GetComponent<Animator>();
        navAgnet = this.GetComponent<NavMeshAgent>();
    }
	
	// Update is called once per frame
	void Update () {
        if (isEnableFollow)
        {
            navAgnet.SetDestination(Target.position);

            if (navAgnet.remainingDistance > navAgnet.stoppingDistance)
            {
                animator.SetFloat("Speed", navAgnet.velocity.magnitude);
            }
            else
            {
                // Inside the stopping distance, Speed is forced to 0 so the idle animation plays
                // even while the agent is still slowing down.
                animator.SetFloat("Speed", 0f);
            }
        }
    }
}
