/*
 * Runs the level 5 step where the player opens the car door and sits inside. While enabled, it
 * handles DoorOpener events for the task "level5_DRIVEtObANK". Door opening places the player at
 * nearCar_PosTransform, hides the UI and aims left-hand IK at the handle. Door open turns the IK
 * off, and one second later end swaps the animator and adds CUSTOMIK to seat the player. Two
 * seconds after that, next_scene hides the door and completes the quest task. The first Player
 * entry into the trigger hides the arrow and jump indicator.
 */
using UnityEngine;

public class trigger_drivescene_lvl5_1 : MonoBehaviour
{
    public GameObject arrow;
    public GameObject player;
    public Transform cam_follow;
    public bool onceTRigger = false;
    public Transform nearCar_PosTransform;
    private CharacterIK characterIK;
    private GameObject Player;
    public Transform car_door;
    public Transform handle_pos;
    public float yRotation = 0.31f;

    private void OnEnable()
    {
        // Subscriptions are paired with the removals in OnDisable, so an inactive trigger stops
        // reacting to door events.
        DoorOpener.onDoorOpening += DoorOpener_onDoorOpening;
        DoorOpener.onDoorOpen += OnDoorOpened;
    }

    private void OnDisable()
    {
        DoorOpener.onDoorOpening -= DoorOpener_onDoorOpening;
        DoorOpener.onDoorOpen -= OnDoorOpened;
    }

    void Awake()
    {
        // GameObject.Find only returns active objects, so each car is handled only if it is active
        // at load.
        if(GameObject.Find("DadCar"))
        {
            GameObject.Find("DadCar").SetActive(false);
        }
        if (GameObject.Find("BonusCar"))
        {
            GameObject.Find("BonusCar").tag = "Untagged";
        }
    }
    void Start()
    {
        characterIK = FindObjectOfType<CharacterIK>();
        characterIK.LevelNo = 0;
        Player = GameObject.FindGameObjectWithTag("Player");
    }

    private void DoorOpener_onDoorOpening(string taskName, DoorOpener doorOpener)
    {
        if(taskName == "level5_DRIVEtObANK")
        {
            // The event can arrive before Start has cached the player, so it is looked up here if
            // needed.
            if (Player == null)
            {
                Player = GameObject.FindGameObjectWithTag("Player");
            }
            SingletonForScripts<References>.Instance.GamePlayUI.SetActive(false);
            Player.transform.position = nearCar_PosTransform.position;
            Player.transform.forward = nearCar_PosTransform.transform.forward;
            OnStartTask(doorOpener);
        }
    }

    public void OnStartTask(DoorOpener doorOpener)
    {
        // The door's collider is turned off so the door cannot start the task again.
        doorOpener.GetComponent<Collider>().enabled = false;
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.walk, false);
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.run, false);
        // LevelNo is set to 3 during the door sequence, and Start set it to 0.
        characterIK.LevelNo = 3;
        characterIK.Hand_Target_L = handle_pos;
        characterIK.isActiveIK = true;
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
    }

    private void OnDoorOpened(bool isOpen,string taskName)
    {
        if (taskName == "level5_DRIVEtObANK")
        {
            characterIK.isActiveIK = false;
            // Invoke uses the method name as a string, so renaming end would silently stop the
            // sequence.
            Invoke("end", 1);
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (onceTRigger == false && other.CompareTag("Player"))
        {
            onceTRigger = true;
            arrow.SetActive(false);
            GameObject.Find("Jump Indicator").SetActive(false);
        }
    }

    void end()
    {
        Player.transform.position = nearCar_PosTransform.position;
        Player.transform.forward = nearCar_PosTransform.transform.forward;
        // Loads a controller from Resources; the as cast gives null if the asset is not a
        // RuntimeAnimatorController.
        GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().runtimeAnimatorController = Resources.Load("VDAD2/INTERACT_car") as RuntimeAnimatorController;
        GameObject.FindGameObjectWithTag("Player").AddComponent<CUSTOMIK>().SitInCar(OnDitDone);
        Invoke("next_scene", 2f);
    }

    void OnDitDone()
    {
        
    }

    void next_scene()
    {
        FindObjectOfType<CUSTOMIK>().enabled = false;
        // A local position, so it is relative to whatever the player is parented to at this point.
        GameObject.FindGameObjectWithTag("Player").transform.localPosition = new Vector3(0, 0.056f, -0.268f);
        GameObject.FindGameObjectWithTag("Player").transform.GetChild(0).gameObject.SetActive(false);
        car_door.gameObject.SetActive(false);
        Debug.Log("fine");
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
