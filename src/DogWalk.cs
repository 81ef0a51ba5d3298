/*
 * Makes a dog follow the player once SetBehavior starts the walk. Start hides an object named
 * DadCar if there is one and caches the player and the NavMeshAgent. After SetBehavior, each frame
 * Update sends the agent to the player's DogFollowPoint child and picks the idle, walk or run
 * animation and speed from the agent's velocity and the player's isRun flag. SetBehavior hides the
 * glow, untags the dog, disables its box collider and advances the objective; when an end trigger
 * is set, that trigger and the level targets are enabled fifteen seconds later.
 */
using UnityEngine.AI;
using UnityEngine;

/// <summary>
/// Handles the logic if dog with player behavior.
/// </summary>
public class DogWalk : MonoBehaviour
{
    public GameObject leash;
    public GameObject glow;
    public GameObject endTrigger;
    public bool disableTargets;
    bool startWalking;
    GameObject player;
    NavMeshAgent dogAgent;

    // Use this for initialization
    void Start()
    {
        if (GameObject.Find("DadCar"))
        {
            GameObject car = GameObject.Find("DadCar");
            if (car)
            {
                car.SetActive(false);
            }
        }
        player = GameObject.FindWithTag("Player");
        dogAgent = gameObject.GetComponent<NavMeshAgent>();
    }

    // Update is called once per frame
    void Update()
    {
        if (startWalking)
        {
            // Idle is chosen only when the agent's velocity is exactly zero; the run speed of 3.5
            // and the walk speed of 1.5 are applied before the destination is refreshed.
            if (dogAgent.velocity.magnitude == 0)
            {
                gameObject.GetComponent<Animator>().SetBool("dogRun", false);
                gameObject.GetComponent<Animator>().SetBool("dogWalk", false);
            }
            else if (player.GetComponent<PlayerController>().isRun)
            {
                gameObject.GetComponent<Animator>().SetBool("dogRun", true);
                gameObject.GetComponent<Animator>().SetBool("dogWalk", false);
                dogAgent.speed = 3.5f;
            }
            else
            {
                gameObject.GetComponent<Animator>().SetBool("dogRun", false);
                gameObject.GetComponent<Animator>().SetBool("dogWalk", true);
                dogAgent.speed = 1.5f;
            }
            dogAgent.SetDestination(player.transform.Find("DogFollowPoint").position);
        }
    }
    /// <summary>
    /// Upon Task complete it sets the dog behavior to end walking.
    /// </summary>
    public void SetBehavior()
    {
        if (glow)
        {
            glow.SetActive(false);
        }
        // Enable the End Task trigger.
        if (endTrigger)
        {
            Invoke("EnableEnd", 15f);
        }

        gameObject.GetComponent<BoxCollider>().enabled = false;
        gameObject.tag = "Untagged";
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        if (disableTargets)
        {
            FindObjectOfType<LevelTargets>().DisableTarget();
        }
        startWalking = true;
        // Clearing isStopped lets the agent follow the destinations that Update sets.
        dogAgent.isStopped = false;
    }
    // End this task and lead to next objective.
    void EnableEnd()
    {
        if (endTrigger)
        {
            endTrigger.SetActive(true);
        }
        // LevelTargets is enabled here whether or not SetBehavior disabled it.
        FindObjectOfType<LevelTargets>().EnableTarget();
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
    }

    // Activate Leash on dog.
    void ActiveLeash()
    {
        leash.SetActive(true);
    }
}
