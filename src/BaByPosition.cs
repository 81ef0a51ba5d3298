/*
 * Moves a baby along its NavMeshAgent toward Target. After four seconds it sets the baby down at a
 * fixed local pose for a hiding game. When the baby is found, ActivityEnd makes it laugh and crawl
 * back to the player, then completes the quest task two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class BaByPosition : MonoBehaviour
{
    public Vector3 BabyPosition;
    public Quaternion BabyRotation;
    private Animator MyAnim;
    private NavMeshAgent MyAgent;
    public Vector3 Target;
    public Vector3 Target2;
    // Start is called before the first frame update
    void Start()
    {
        MyAnim = GetComponent<Animator>();
        // The coroutine only uses MyAnim after its four-second wait, so fetching the agent after
        // starting it is fine.
        StartCoroutine(SetBabyPosition());
        MyAgent = GetComponent<NavMeshAgent>();
        MyAgent.SetDestination(Target);
        SingletonForScripts<References>.Instance.SoundForBaby.SetActive(true);
    }
    IEnumerator SetBabyPosition()
    {
        yield return new WaitForSeconds(4);
        // Turning the agent off stops it from steering, so the fixed pose set next stays in place.
        GetComponent<NavMeshAgent>().enabled = false;
        gameObject.transform.localPosition = BabyPosition;
        gameObject.transform.localRotation = BabyRotation;
        MyAnim.SetBool("Crawling", false);
    }
    public void ActivityEnd()
    {
        SingeltonBase<SoundManager>.Instance.PlayLoopedSound(GameManager.SoundState.BABYLAUGH);
        // The player's position is read once here, so the baby crawls to where the player stood.
        Target2 = GameObject.FindWithTag("Player").transform.position;
        // The agent is turned back on first because SetDestination only works on an active agent.
        GetComponent<NavMeshAgent>().enabled = true;
        MyAgent.SetDestination(Target2);
        MyAnim.SetBool("Crawling", true);
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        StartCoroutine(EndTask());
        
    }
    IEnumerator EndTask()
    {
        // The looped laugh plays for two seconds before it stops and the task is reported done.
        yield return new WaitForSeconds(2);
        SingeltonBase<SoundManager>.Instance.StopLoopedSound();
        FindObjectOfType<QuestSystem>().TaskComplete();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
