/*
 * Runs the round of asking neighbours, in array order. Each NeighborAsked call handles
 * neighbors[reached]: it shows the request, locks the player and readies the next neighbour. After
 * the last one, ParkPos and the objective are shown. dialog runs at 2 s and Dialog2 at 4 s to
 * close the box and set that neighbour following.
 */
using UnityEngine;

public class Level5_ParkCleanStory : MonoBehaviour
{
    public GameObject ParkPos;
    public GameObject[] neighbors;
    public GameObject[] glows;
    public bool hideObjective;
    public bool kidsTask;
    int reached;

    public void NeighborAsked()
    {
        // Once every neighbour has been asked, further calls skip this block, but NextObjective
        // still runs on each call.
        if (reached < neighbors.Length)
        {
            // Only the first neighbour hides the objective, and only when hideObjective is off.
            if (reached == 0 && !hideObjective)
                SingletonForScripts<ObjectiveManager>.Instance.Objective.SetActive(false);

            neighbors[reached].tag = "TrafficPlayer";

            if (reached < glows.Length)
                glows[reached].SetActive(true);

            if (!kidsTask)
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Will you come with me to clean the park?");
            else
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Let's go to your school for open day.");

            GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
            Invoke("dialog", 2);

            // Incremented before dialog and Dialog2 run, which is why Dialog2 uses reached - 1 to
            // reach the neighbour just asked.
            reached++;

            if (reached < neighbors.Length)
            {
                // The next neighbour becomes usable only now: it is tagged "UseItem" and its
                // BoxCollider is enabled.
                neighbors[reached].tag = "UseItem";
                neighbors[reached].GetComponent<BoxCollider>().enabled = true;
            }
            else
            {
                ParkPos.SetActive(true);
                SingletonForScripts<ObjectiveManager>.Instance.Objective.SetActive(true);
            }
        }

        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
    }
    void Start()
    {
        if (GameObject.Find("DadCar"))
            GameObject.Find("DadCar").SetActive(false);

        ITSCarSpawnerController.Instance.RemoveAllCars(2f);

        if (kidsTask)
        {
            // On the kids' task, every DoorOpener whose targetName is "Main_Door" is opened.
            DoorOpener[] _opens = FindObjectsOfType<DoorOpener>();
            foreach (DoorOpener item in _opens)
            {
                if(item.targetName == "Main_Door")
                    item.Open();
            }
        }
    }

    void dialog()
    {
        if (kidsTask)
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Ok Mom! I'll be waiting for you outside.");
        else
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Sure, See you in the park!");

        Invoke("Dialog2", 2);
    }

    void Dialog2()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, string.Empty);
        neighbors[reached - 1].GetComponent<NPC_Follow_Level5>().follow = true;
        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().isBusy = false;
    }

    public void End()
    {
        FindObjectOfType<PlayerController>().isBusy = true;
        FindObjectOfType<Animator>().SetFloat("motion", 0);
        // EndTask frees the player and completes the task 3 seconds later.
        Invoke("EndTask", 3);
    }

    void EndTask()
    {
        FindObjectOfType<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
