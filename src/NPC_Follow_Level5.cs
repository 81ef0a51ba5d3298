/*
 * Makes a NavMesh character follow a target while follow is set, matching the player's gait. Each
 * frame, within 0.5 units of the target it clears both animator flags and stops the agent.
 * Otherwise it runs at speed 3.5 when the Player-tagged object's PlayerController reports isRun,
 * or else walks at speed 2. It then resumes the agent toward the target's current position.
 */
using UnityEngine;
using UnityEngine.AI;

public class NPC_Follow_Level5 : MonoBehaviour
{
    public Transform target;
    public bool follow;
    NavMeshAgent agent;
    Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (follow)
        {
            if (Vector3.Distance(transform.position, target.position) < 0.5f)
            {
                anim.SetBool("Walk", false);
                anim.SetBool("Run", false);
                agent.Stop();
            }
            else
            {
                if (GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().isRun)
                {
                    // Checking the current flag first means flags and speed are rewritten only
                    // when the gait changes, not every frame.
                    if (!anim.GetBool("Run"))
                    {
                        anim.SetBool("Walk", false);
                        anim.SetBool("Run", true);
                        agent.speed = 3.5f;
                    }
                }
                else if (!anim.GetBool("Walk"))
                {
                    anim.SetBool("Walk", true);
                    anim.SetBool("Run", false);
                    agent.speed = 2;
                }
                agent.Resume();
                agent.SetDestination(target.position);
            }
        }
    }
}
