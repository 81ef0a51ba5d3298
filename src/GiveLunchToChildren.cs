/*
 * Runs the give-lunch task. Start opens the Main_Door doors, shows the gameplay UI, clears traffic
 * and hides DadCar. It also caches the Player. GiveLunch then inspects the item the player holds:
 * the SchoolBag is parked at bagPosition and ends the task at once, and a WaterBottle handed over
 * after the bag goes into it and ends it too. Ending here means starting NPCFollow's behaviour,
 * not reporting to QuestSystem.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GiveLunchToChildren : MonoBehaviour
{
    public Transform momStartPos;
    public GameObject bag, bagPosition;
    public GameObject lunchBox;
    public GameObject waterBottle;
    InteractionManager interactionManager;
    GameObject player;
    public GameObject glow, endGlow;
    bool lunchBoxCheck;
    bool waterBottleCheck;
    bool schoolBagCheck;
    void Start()
    {
        //trigger Door open Animation
        DoorOpener[] doors = FindObjectsOfType<DoorOpener>();
        // Every DoorOpener whose targetName is "Main_Door" is opened; other doors stay as they
        // are.
        foreach (var door in doors)
        {
            if (door.targetName == "Main_Door")
            {
                door.Open();
            }
        }

        SingletonForScripts<References>.Instance.GamePlayUI.SetActive(true);
        if (momStartPos)
        {
            Extentions.CopyTransform(GameObject.FindGameObjectWithTag("Player"), momStartPos);
        }
        // Removes all spawned cars immediately, with a zero delay.
        ITSCarSpawnerController.Instance.RemoveAllCars(0.0f);

        if (GameObject.Find("DadCar"))
        {
            GameObject.Find("DadCar").SetActive(false);
        }

        interactionManager = GameObject.FindWithTag("Player").GetComponent<InteractionManager>();
        player = GameObject.FindWithTag("Player");
    }
    public void GiveLunch()
    {
        // Assumes the player holds something; a held SchoolBag is detached from the hand, set to a
        // zero pose under bagPosition, and the hand and ToPickUp are cleared.
        if (player.GetComponent<InteractionManager>().ToPickUp.name == "SchoolBag")
        {
            player.GetComponent<Animator>().SetBool("holdBag", false);
            bag.transform.SetParent(bagPosition.transform);
            bag.transform.localPosition = Vector3.zero;
            bag.transform.localEulerAngles = Vector3.zero;
            schoolBagCheck = true;
            player.GetComponent<HandPosition>().Grabed = false;
            FindObjectOfType<InteractionManager>().ToPickUp = null;
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, false);
            waterBottleCheck = true;
            endGlow.SetActive(true);

            SingletonForScripts<TutorialManager>.Instance
                .DialogBox(true, "Thanks Mom!\nYou are the best.");
            StartCoroutine(SingletonForScripts<TutorialManager>.Instance.HideDialogueBox(3.0f));
            GetComponent<BoxCollider>().enabled = false;
            EndTask();
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            return;
        }
        else if (!schoolBagCheck)
        {
            return;
        }
        else if (player.GetComponent<InteractionManager>().ToPickUp.name == "LunchBox")
        {

        }
        else if (player.GetComponent<InteractionManager>().ToPickUp.name == "WaterBottle")
        {
            // The bottle's collider is turned off and it is set to a zero pose inside the bag, so
            // it cannot be picked up again.
            waterBottle.GetComponent<BoxCollider>().enabled = false;
            waterBottle.transform.SetParent(bag.transform);
            waterBottle.transform.localPosition = Vector3.zero;
            waterBottle.transform.localEulerAngles = Vector3.zero;
            waterBottleCheck = true;
            endGlow.SetActive(true);
            player.GetComponent<HandPosition>().Grabed = false;
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        }

        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, false);

        // The shared thank-you, a dialog hidden after three seconds, and the collider shutdown run
        // only once waterBottleCheck is set.
        if (waterBottleCheck)
        {
            SingletonForScripts<TutorialManager>.Instance
                .DialogBox(true, "Thanks Mom!\nYou are the best.");
            StartCoroutine(SingletonForScripts<TutorialManager>.Instance.HideDialogueBox(3.0f));
            GetComponent<BoxCollider>().enabled = false;
            EndTask();
        }

    }
    void EndTask()
    {
        FindObjectOfType<NPCFollow>().StartBehavior();
    }
}
