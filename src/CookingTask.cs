/*
 * Drives a two-step cooking task. PanPlaced swaps the drop collider for the cook collider.
 * UseCookingStove then, only once, plays sound if it is enabled, moves the player to
 * finalposition, plays the cooking animation and staggers the fire at one second and the smoke at
 * two. After five seconds CompleteTask either hands off to PlaceBreakfastOnTable on level 18, or
 * frees the player and completes the objective.
 */
using UnityEngine;


/// <summary>
/// Handles logic of cooking scenario.
/// </summary>
public class CookingTask : MonoBehaviour
{
    public Collider Drop;
    public Collider Cook;
    public bool placePan;
    public bool UseStove;
    public GameObject fire;
    public Transform finalposition;
    public GameObject Smoke;

    /// <summary>
    /// On successful placement of pan on stove, player can interact with stove.
    /// </summary>
    public void UseCookingStove()
    {
        // UseStove blocks a second start while the timed effects are pending; without a placed pan
        // the call does nothing.
        if (placePan && !UseStove)
        {
            if (UserPrefs.isSound)
            {
                GetComponent<AudioSource>().Play();
            }
            Invoke("startFire", 1);
            Invoke("startSmoke", 2);
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            GameObject.FindWithTag("Player").transform.position = finalposition.position;
            GameObject.FindWithTag("Player").transform.localEulerAngles = finalposition.localEulerAngles;
            UseStove = true;
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("cooking");
            Invoke("CompleteTask", 5);
        }
    }
    // Enable the pan placement task.
    public void PanPlaced()
    {
        placePan = true;
        Cook.enabled = true;
        Drop.enabled = false;
    }

    void startFire()
    {
        fire.SetActive(true);
    }

    void startSmoke()
    {
        Smoke.SetActive(true);
    }

    void CompleteTask()
    {
        // On level 18 the player is not freed and the objective is not advanced here.
        if (Constants.selectedLevel == 18)
        {
            FindObjectOfType<PlaceBreakfastOnTable>().StartBehavior();
        }
        else
        {
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
            FindObjectOfType<QuestSystem>().TaskComplete();
        }
    }
    void End()
    {

    }
}
