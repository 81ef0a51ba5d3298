/*
 * Runs a fire-fighting task. Start opens the sliding door. RemoveFire snaps the player to
 * finalposition, shows the first child of the held item and plays the fire animation. Six seconds
 * later Unfire advances the objective and hides the fire, and three seconds after that EndTask
 * frees the player and completes the task.
 */
using UnityEngine;

public class FireTask : MonoBehaviour
{
    public Transform finalposition;
    public GameObject slidingDoor;
    public GameObject fire;
    bool isFireRemoved;
    void Start()
    {
        slidingDoor.GetComponent<OpenBehaviour>().open = true;
    }

    public void RemoveFire()
    {
        // isFireRemoved makes this sequence start only once, so repeated calls cannot queue extra
        // Unfire calls.
        if(!isFireRemoved)
        {
            GameObject.FindWithTag("Player").transform.position = finalposition.position;
            GameObject.FindWithTag("Player").transform.localEulerAngles = finalposition.localEulerAngles;
            GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToPickUp.transform.GetChild(0).gameObject.SetActive(true);
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("fire");
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            isFireRemoved = true;
            Invoke(nameof(Unfire), 6);
        }
    }
    void Unfire()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        fire.SetActive(false);
        GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToPickUp.transform.GetChild(0).gameObject.SetActive(false);
        Invoke(nameof(EndTask), 3);
    }

    void EndTask()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
