/*
 * Drives a NavMesh character toward Target with the walking animation on. Within 2 units it shows
 * a kitchen-fire tutorial dialog once, guarded by nearPlayer, and stops animating. An Invoke on
 * setFalse hides the dialog three seconds later.
 */
using UnityEngine;
using UnityEngine.AI;

public class BoyFire : MonoBehaviour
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
            // The 2-unit distance is measured each frame while active; the destination itself was
            // set only once, in Start.
            if (Vector3.Distance(transform.position, Target.position) < 2f && !nearPlayer)
            {
                Invoke("setFalse", 3);
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "There is fire in the kitchen");
                nearPlayer = true;
                _ani.SetFloat("motion", 0);
                // Once inactive, the else branch keeps motion at 0 on every later frame.
                active = false;
            }
        }
        else
        {
            _ani.SetFloat("motion", 0);
        }
    }
    void setFalse()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "There is fire in the kitchen");
    }
}
