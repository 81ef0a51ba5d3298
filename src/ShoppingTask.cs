/*
 * Scripts Dad's walk during the shopping scene. StartBehavior sends his NavMeshAgent to pos1 and
 * enables the TV switch. TvSwitch later runs StartSecondBehavior, which sends him to pos2. Update
 * detects his arrival there, runs the closing dialog and hands over to NPCFollow through
 * FollowMom, while Dad keeps heading for the player's position each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class ShoppingTask : MonoBehaviour
{
    GameObject player;

    public GameObject Dad;
    NavMeshAgent dadNavMeshAgent;
    public GameObject pos1;
    public GameObject pos2;
    public GameObject tvSwitch;
    bool followMan;

    /// <summary>
    /// Arrival radius in world units: Dad counts as at pos2 once he is within 0.3 of it.
    /// </summary>
    float checkingDistance = 0.3f;

    void Start()
    {
        // Toggles the TV state at scene start, before any other step.
        FindObjectOfType<TvTask>().SwitchOnOrOff();
        player = GameObject.FindWithTag("Player");
        // Dad must have a NavMeshAgent. Otherwise dadNavMeshAgent stays null and every later use
        // of it throws.
        if(Dad.GetComponent<NavMeshAgent>())
        {
            dadNavMeshAgent = Dad.GetComponent<NavMeshAgent>();
        }
    }

    void Update()
    {
        // Dad reaching pos2 ends his walk: the last lines play, and from then on he follows.
        if (!followMan && pos2.activeSelf && Vector3.Distance(Dad.transform.position, pos2.transform.position) < checkingDistance)
        {
            // Set before the coroutine starts, so the arrival branch fires only once.
            followMan = true;
            StartCoroutine(StartFinalBehavior());
        }
        if (followMan)
        {
            // The walking animation follows whether the agent is moving, so Dad idles once he
            // reaches the player.
            if (dadNavMeshAgent.velocity.magnitude != 0)
            {
                Dad.GetComponent<Animator>().SetBool("ToWalking", true);
            }
            else
            {
                Dad.GetComponent<Animator>().SetBool("ToWalking", false);
            }
            dadNavMeshAgent.destination = player.transform.position;
        }
    }

    public void StartBehavior()
    {
        Invoke("playFireAlarmSound", 1f);
        tvSwitch.GetComponent<BoxCollider>().enabled = true;
        pos1.SetActive(true);
        gameObject.GetComponent<BoxCollider>().enabled = false;
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        Dad.GetComponent<Animator>().SetBool("ToWalking", true);
        // The agent is enabled before its destination is set.
        Dad.GetComponent<NavMeshAgent>().enabled = true;
        dadNavMeshAgent.SetDestination(pos1.transform.position);
        dadNavMeshAgent.Resume();
    }

    void playFireAlarmSound() {
    }

    public IEnumerator StartSecondBehavior()
    {
        yield return new WaitForSeconds(2f);
        Dad.GetComponent<Animator>().SetBool("ToWalking", true);
        pos2.SetActive(true);
        dadNavMeshAgent.SetDestination(pos2.transform.position);
        dadNavMeshAgent.Resume();
    }

    public IEnumerator StartFinalBehavior()
    {
        yield return new WaitForSeconds(2f);
        // Two seconds after arrival a dialog opens, and FollowMom runs three seconds later.
        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, string.Empty);
        Invoke("FollowMom", 3f);
    }

    void FollowMom()
    {
        // Advances the objective, opens a dialog for two seconds and starts NPCFollow's behaviour.
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();

        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, string.Empty);
        Invoke("stopDialogue", 2f);
        FindObjectOfType<NPCFollow>().StartBehavior();
    }

    void stopDialogue()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, string.Empty);
    }
}
