/*
 * Drives a wandering NavMesh character and its chat replies. On Start, if Walking is set, it walks
 * to a random child of PointsArray, or to a sampled NavMesh point when PointsArray is null.
 * Greet_Reply and Help_Reply make it face the player and show a ChatManager bubble for 5 seconds.
 * Both then call SetIdel, which stops the agent and schedules SetWalk 7 seconds later, and both
 * set isBusy until ResetBusy runs 5 seconds later.
 */
using UnityEngine;
using UnityEngine.AI;

public class AnimalBehaviour : MonoBehaviour
{
    public Transform PointsArray;

    private NavMeshAgent _agent;

    private Animator _anim;

    private Vector3 point1;
    public bool Walking;
    public bool isSitting;
    public bool isBully { get; set; }
    float initSpeed;
    private void Start()
    {
        _agent = GetComponent<NavMeshAgent>();
        _anim = GetComponent<Animator>();
        // The walking Speed is saved so SetWalk can restore it after each pause.
        initSpeed = _anim.GetFloat("Speed");
        // With Walking false the agent gets no destination and stays where it was placed.
        if (Walking)
        {
            SetWalk();
            SetNextPoint();

        }
    }
    public void SetIdel()
    {
        _anim.SetFloat("Speed",0);
        if (_agent.isActiveAndEnabled) { _agent.isStopped = true; }
        // The facing vector includes any height difference to the player, so the character can
        // tilt when the player stands higher or lower.
        transform.forward = GameObject.FindGameObjectWithTag("Player").transform.position - transform.position;
        Invoke("SetWalk",7);
        
        
    }
    void SetWalk()
    {
        // While a TalkingBehaviour reports talking it returns without rescheduling itself, so the
        // agent stays stopped until something calls SetIdel again.
        if (FindObjectOfType<TalkingBehaviour>().isTalking) { return; }
        _anim.SetFloat("Speed",initSpeed);
        if (_agent.isActiveAndEnabled) { _agent.isStopped = false; }
        // CancelInvoke clears every pending Invoke on this component, including a queued SetWalk
        // or ResetBusy.
        CancelInvoke();
    }
    void SetRun()
    {
        _anim.SetTrigger("Run");
        _agent.speed = 3;
    }

    void MoveToPoint(Vector3 point)
    {
        if (_agent.isActiveAndEnabled) { _agent.SetDestination(point); }
    }

    void SetNextPoint()
    {
        if (PointsArray != null)
        {
            // The integer Random.Range excludes its upper bound, so with 4 children the index is 0
            // to 3.
            point1 = PointsArray.GetChild(Random.Range(0, PointsArray.childCount)).position;

            MoveToPoint(point1);
        }
        else
        {
            

            point1 = FindPoint();
            MoveToPoint(point1);
        }
    }

    void LateUpdate()
    {
    }

    bool isBusy { get; set; }
    public void Greet_Reply(int Random_No_From_Player)
    {
        int Count;
        int index = 0;
        string greetReply = string.Empty;
        Dialouges.Data dialog = SingletonForScripts<ChatManager>.Instance.gameObject.GetComponent<Dialouges>().Game_Dialouges;
        // roll is 0, 1 or 2, so a negative reply comes about one time in three.
        int roll = Random.Range(0, 3);
        if (roll.Equals(0))
        {
            Count = dialog.Greet_Negative_Replies.Count;
            index = Random.Range(0, Count);
            greetReply = dialog.Greet_Negative_Replies[index].my_Dialouge;
        }
        else
        {
            // The player's number is used directly as the index into the positive replies, so it
            // must lie within that list.
            greetReply = dialog.Greet_Positive_Replies[Random_No_From_Player].my_Dialouge;
        }
        GetComponent<LookBehaviour>().LookTowardsPlayer();
        SingletonForScripts<ChatManager>.Instance.ShowDialog(transform.gameObject, greetReply,PositionSet.left,5);
        SetIdel();
        isBusy = true;
        Invoke("ResetBusy", 5);
    }
    public void Help_Reply(int helpIndex)
    {
        int Count;
        int index = 0;
        string helpReply = string.Empty;
        Dialouges.Data dialog = SingletonForScripts<ChatManager>.Instance.gameObject.GetComponent<Dialouges>().Game_Dialouges;
        Count = dialog.Help_Replies[Constants.selectedLevel].help_String.Count;
        index = Random.Range(0, Count);
        // The reply is taken at helpIndex from the selected level's help strings.
        helpReply = dialog.Help_Replies[Constants.selectedLevel].help_String[helpIndex];
        GetComponent<LookBehaviour>().LookTowardsPlayer();
        SingletonForScripts<ChatManager>.Instance.ShowDialog(transform.gameObject, helpReply,PositionSet.left,5);
        SetIdel();
        isBusy = true;
        Invoke("ResetBusy", 5);
    }
    void ResetBusy()
    {
        isBusy = false;
    }
    public void Talk()
    {
        point1 = transform.position;
    }
    Vector3 FindPoint()
    {
        // The integer range gives a radius of 5 to 39 units around the character before the point
        // is snapped to the NavMesh.
        Vector3 randomDirection = Random.insideUnitSphere * Random.Range(5,40);

        randomDirection += transform.position;
        NavMeshHit hit;
        // The search for a NavMesh point reaches up to 10 units from the random point and is
        // limited to the agent's area mask.
        NavMesh.SamplePosition(randomDirection, out hit, 10, _agent.areaMask);
        return hit.position;
    }
}
