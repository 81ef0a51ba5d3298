/*
 * Scripts a bus stop scene with the NPC mom. Start clears traffic, retargets the follow camera,
 * can call ReachedAtBusStop at once, and sets up a shared car-drive UI. When the bus raises
 * BusController.atStopPoint, the mom's MoveAtPath starts walking. When she arrives, MoveAtPath
 * calls NPCReachAtTarget, which either sends the bus off with her aboard or plays a two-line
 * dialog, then completes the task after a delay. CarUI is static, so one UI instance is shared by
 * every Level18Manager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

public class Level18Manager : MonoBehaviour {
    public Transform camFollow;
    public LookatTarget lookatCam;
    public GameObject NpcMom, bus;
    public bool isMomInBus;
    public bool enableBusAtStart;
	GameObject MainPlayer;
	public Transform HidePosition;
	public bool CompleteLevelonStart;
	public bool showCarUI;
	public GameObject CarUI_Prefab;
	public bool hideCarUI;
	static GameObject CarUI;
	public int startDriveDirection=1;
    public bool showDialog;
    public Transform playerCar;
    Vector3 dialogStartPosition;
	// Use this for initialization
	void Start () 
	{
		ITSCarSpawnerController.Instance.RemoveAllCars (0);
		if (CompleteLevelonStart) 
		{
			// This early return also skips the ShowTaskFailPanel flag set at the end of Start.
			Invoke ("TaskComplete", 4);
			return;
		}
        if (camFollow) 
		{
            FindObjectOfType<SmoothFollow>().target = camFollow;
        }

        if (enableBusAtStart) {
            ReachedAtBusStop();
        }

		if (showCarUI) {
			// Unity's overloaded null check treats a destroyed CarUI as null, so the prefab is
			// instantiated again only then.
			if (CarUI == null) 
			{
				CarUI = Instantiate (CarUI_Prefab);
			}
			// The UI is kept hidden and is shown 4 seconds later by ActiveUI. The drive direction
			// is applied while it is inactive.
			CarUI.SetActive(false);
			Invoke ("ActiveUI",4);
			CarUI.GetComponent<CarDriveUI> ().ToggleDrive (startDriveDirection);
			if (playerCar) {
				// FindObjectOfType finds only active objects, so the minimap is shown first so
				// that the next line can find its controller.
				if (!FindObjectOfType<MapCanvasController> ()) {
					SingletonForScripts<References>.Instance.ShoHideMiniMap (true);
				}
				FindObjectOfType<MapCanvasController> ().playerTransform = playerCar;
				PauseMapCanvas.Player = playerCar;
			}
		}
		if (hideCarUI && CarUI) {
			CarUI.SetActive (false);
		}
        FindObjectOfType<QuestSystem>().ShowTaskFailPanel = true;
    }

	void ActiveUI()
	{
		LevelTargets levelTargets=FindObjectOfType<LevelTargets> ();
		if (levelTargets) {
			// Setting dontEnableTarget makes later EnableTarget calls leave the direction arrow
			// hidden.
			levelTargets.dontEnableTarget = true;
			levelTargets.DisableTarget ();
		}
		CarUI.SetActive(true);
		SingletonForScripts<References> .Instance.ShowHideButton(ButtonType.ExitFromCar,false);
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.Horn, false);
        // GameObject.Find returns only active objects, so these checks hide Horn and Exit just
        // when they are still visible.
        if (GameObject.Find("Horn")) { GameObject.Find("Horn").SetActive(false); }
        if (GameObject.Find("Exit")) { GameObject.Find("Exit").SetActive(false); }
	}
    private void OnEnable()
    {
        // The static event is subscribed here and removed in OnDisable, so a disabled manager
        // stops receiving stop notifications.
        BusController.atStopPoint += BusController_atStopPoint;
    }

    private void OnDisable()
    {
        BusController.atStopPoint -= BusController_atStopPoint;
    }

    public void TaskComplete ()
	{
		if (CarUI) 
		{
			CarUI.SetActive(false);
		}
		SingletonForScripts<References>.Instance.ShoHideMiniMap (true);
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
	public void TaskFail()
	{
		if (CarUI) 
		{
			CarUI.SetActive (false);
		}
		FindObjectOfType<QuestSystem>().TaskComplete (false);
	}
    public void ReachedAtBusStop()
    {
        if (GameObject.FindWithTag("MenuBar")) {
            SingletonForScripts<References>.Instance.GamePlayUI.SetActive(false);
            SingletonForScripts<References>.Instance.ShoHideMiniMap(false);
        }
        bus.SetActive(true);
        if (!isMomInBus)
        {
            // The look-at camera object is turned on here, and NPCReachAtTarget later disables its
            // component.
            lookatCam.gameObject.SetActive(true);
        }
        if (FindObjectOfType<CharacterIK>()) {
            MainPlayer = FindObjectOfType<CharacterIK>().gameObject;
            if (HidePosition)
            {
                // The controller is disabled before the player is moved to HidePosition, and this
                // class never enables it again.
                MainPlayer.GetComponent<PlayerController>().enabled = false;
                MainPlayer.transform.position = HidePosition.position;
            }
        }
        NpcMom.SetActive(true);
    }
    void EnableBusMove()
    {
        FindObjectOfType<BusController>().enableMove = true;
    }
    
    private void BusController_atStopPoint()
    {
        NpcMom.GetComponent<MoveAtPath>().enableMove = true;
        if (isMomInBus) {
            // In this branch the mom is parented to this manager, and the bus starts moving 3
            // seconds after the stop.
            Invoke("EnableBusMove", 3f);
            NpcMom.transform.SetParent(transform);
            lookatCam.enabled = true;
        }
    }

    public void NPCReachAtTarget()
    {
        if (!isMomInBus)
        {
            FindObjectOfType<BusController>().enableMove = true;
            NpcMom.transform.SetParent(bus.transform);
            lookatCam.enabled = false;
            Invoke("TaskComplete", 3);
        }
        else {
            if (showDialog)
            {
                // The dialog panel's position is saved so HideDialog can undo the shift that
                // OfficerReplay applies.
                dialogStartPosition = SingletonForScripts<TutorialManager>.Instance.Dialog.transform.GetChild(0).localPosition;
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "How can I get driving licence?");
                Invoke("HideDialog", 3);
                Invoke("OfficerReplay",3.5f);
            }
                
            // Timeline: the mom's line appears at 0 seconds and hides at 3, the officer's reply
            // appears at 3.5, and the panel hides and the task completes at 6.5.
            Invoke("TaskComplete",5+1.5f);
        }
        
    }

    void OfficerReplay()
    {
        // The manager's world right vector is added to a local position, shifting the panel 200
        // units sideways for the second speaker.
        SingletonForScripts<TutorialManager>.Instance.Dialog.transform.GetChild(0).localPosition
            = SingletonForScripts<TutorialManager>.Instance.Dialog.transform.GetChild(0).localPosition + transform.right * 200;


        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "You need to prove your driving skills.");
        Invoke("HideDialog", 3);
    }
    void HideDialog()
    {
        SingletonForScripts<TutorialManager>.Instance.Dialog.transform.GetChild(0).localPosition = dialogStartPosition;
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, string.Empty);
    }
}
