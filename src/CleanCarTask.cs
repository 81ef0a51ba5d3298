/*
 * Runs the car-washing task. When the player uses the car while holding an object whose name
 * contains Sponge, it snaps the player to finalposition, plays the carwash animation, turns on the
 * sponge's first child and keeps the player busy. Six seconds later CompleteTask turns that child
 * off, swaps the car's material for CleanMaterial, advances the objective and completes the quest
 * task.
 */
using UnityEngine;

/// <summary>
/// Logic to clean car with sponge.
/// </summary>
public class CleanCarTask : MonoBehaviour
{
    public GameObject Car;
    public Material CleanMaterial;
    public bool isCleanNow;
    public bool isSpongeInHand;
    public Transform finalposition;

    /// <summary>
    /// On placement of sponge in correct place with player holding sponge will enable more Sponges and activate sprays.
    /// </summary>
    public void CleanCar()
    {
        // With nothing held, only a hint is shown, and Hide removes it three seconds later.
        if (!GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToPickUp)
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Use Sponge to clean");
            Invoke("Hide", 3);
        }
        else
        {
            if (!isCleanNow && GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToPickUp.name.Contains("Sponge"))
            {
                // This is set before the delayed completion so that using the car again during the
                // six seconds does not restart the wash.
                isCleanNow = true;
                GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("carwash");
                GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToPickUp.transform.GetChild(0).gameObject.SetActive(true);
                GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
                GameObject.FindWithTag("Player").transform.position = finalposition.position;
                GameObject.FindWithTag("Player").transform.localEulerAngles = finalposition.localEulerAngles;
                Invoke("CompleteTask", 6f);
            }
        }

    }

    void Hide()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "Use Sponge to clean");
    }
    /// <summary>
    /// End the current task.
    /// </summary>
    public void CompleteTask()
    {
        // This reads ToPickUp again, so the player must still be holding the sponge when the delay
        // ends.
        GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToPickUp.transform.GetChild(0).gameObject.SetActive(false);
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        Car.GetComponent<MeshRenderer>().material = CleanMaterial;
        FindObjectOfType<QuestSystem>().TaskComplete();
    }

}
