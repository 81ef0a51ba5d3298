/*
 * Walks a NavMesh character toward a target and, once it comes within 2 units, shows a tutorial
 * dialog asking for a book; setFalse hides that dialog three seconds later. Update sets the
 * Animator "motion" float from active. nearPlayer makes the proximity dialog fire only once, while
 * the trigger handler shows it again on every entry by a Player-tagged collider.
 */
using UnityEngine;
using UnityEngine.AI;

public class BookFind : MonoBehaviour
{

    public Transform Target;
    NavMeshAgent _agent;
    private Animator _ani;
    public bool active;
    bool nearPlayer;
    void Start()
    {
        _ani = GetComponent<Animator>();
        _agent = GetComponent<NavMeshAgent>();
        // Target must be assigned in the Inspector, because SetTarget reads target.position
        // straight away.
        SetTarget(Target);
    }

    public void SetTarget(Transform target)
    {
        active = true;
        _ani.SetFloat("motion", 1);
        _agent.SetDestination(target.position);
    }
    void Update()
    {
        if (active)
        {
            _ani.SetFloat("motion", 1);
            if (Vector3.Distance(transform.position, Target.position) < 2f && !nearPlayer)
            {
                Invoke("setFalse", 3);
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Can You find me History Book Father");
                nearPlayer = true;
                _ani.SetFloat("motion", 0);
                // Nothing in this class sets active back to true, so from here on every Update
                // frame forces motion to 0.
                active = false;
            }
        }
        else
        {
            _ani.SetFloat("motion", 0);
        }
    }
    void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.CompareTag("Player"))
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Can You find me History Book Father");
            Invoke("setFalse", 3);
        }
    }
    void setFalse()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "There is fire in the kitchen");
    }
}
