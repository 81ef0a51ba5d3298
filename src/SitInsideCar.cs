/*
 * Runs the player's entry into and exit from a car, driven by the static DoorOpener events for the
 * task "SitInSideTheCar". When the door starts opening for this object and wantToSitInCar is set,
 * StartDoorIK parks the player at DoorOpenPosition with the left hand on handle_pos and saves the
 * pickup holder's animator state. When the door finishes opening, StartSitting swaps in
 * sitAnimator and has CUSTOMIK carry the player from carOutPos to carInPos, and OnEndSit then
 * parents the player to the car and hands over driving. OnExitFromCar runs the reverse path
 * through ExitFromCar and OnEndExit, which restore the saved controller, cameras, colliders, UI
 * and animator state.
 */
using DG.Tweening;
using EasyButtons;
using UnityEngine;

public class SitInsideCar : MonoBehaviour
{
    /// <summary>
    /// Static, so one flag is shared by every car with this component, and OnEnable on any of them
    /// clears it.
    /// </summary>
    public static bool wantToSitInCar = false;
    public Transform handle_pos;
    public Transform DoorOpenPosition;
    public Transform cam_follow;
    private CharacterIK characterIK;
    private GameObject Player;
    private Animator player_animator;
    public Transform carInPos, carOutPos;
    public RuntimeAnimatorController sitAnimator;
    RuntimeAnimatorController OldAnimator;
    Transform oldCamFollow;
    DoorOpener doorOpener;
    public GameObject ArrowObject;
    public bool wantToSittttt;
    /// <summary>
    /// Full path hashes of the InteractionManager animator's layers 1 and 0. They are saved in
    /// StartDoorIK and replayed in OnEndExit.
    /// </summary>
    int CurrentAnimationHashlayer1, CurrentAnimationHashlayer0;
    private InteractionManager manager;
    /// <summary>
    /// Names of bool animator parameters. PlayerStatesValue holds their values at entry, index for
    /// index, and OnEndExit writes them back.
    /// </summary>
    public string[] PlayerAnimatorStates;
    bool[] PlayerStatesValue;

    public Transform followerTargetPosition;
    private float height;
    private float hDamp;
    private float distance;
    private float dLerp;
    public bool canExt;
    public float radious;
    public Transform targetPos;
    public float maxDistance;
    public float characterScaleInCar = 1;

    /// <summary>
    /// Looks up the InteractionManager lazily and caches it in manager. It stays null if none
    /// exists, which callers check.
    /// </summary>
    InteractionManager ItManager
    {
        get
        {
            if (manager != null)
                return manager;
            manager = FindObjectOfType<InteractionManager>();
            return manager;
        }
    }

    /// <summary>
    /// The events are static, so subscribing here and unsubscribing in OnDisable keeps a disabled
    /// car from reacting to another car's door.
    /// </summary>
    private void OnEnable()
    {
        wantToSitInCar = false;
        DoorOpener.onDoorOpening += DoorOpener_onDoorOpening;
        DoorOpener.onDoorOpen += OnDoorOpened;
    }

    private void OnDisable()
    {
        DoorOpener.onDoorOpening -= DoorOpener_onDoorOpening;
        DoorOpener.onDoorOpen -= OnDoorOpened;
    }

    /// <summary>
    /// The door event fires for every listener, so the task name, the wantToSitInCar flag and the
    /// door (this car's own opener) must match before this car reacts.
    /// </summary>
    private void DoorOpener_onDoorOpening(string taskName, DoorOpener doorOpener)
    {
        if (taskName == "SitInSideTheCar")
            if (wantToSitInCar && doorOpener.gameObject == gameObject)
            {
                if (ArrowObject)
                    ArrowObject.SetActive(false);
                this.doorOpener = doorOpener;
                StartDoorIK(doorOpener);
            }
    }

    private void Start()
    {
        // Sized before any door event can call StartDoorIK, which writes one value per entry of
        // PlayerAnimatorStates.
        PlayerStatesValue = new bool[PlayerAnimatorStates.Length];
        manager = FindObjectOfType<InteractionManager>();
    }
    private void OnDoorOpened(bool isOpen, string taskName)
    {
        if (taskName == "SitInSideTheCar")
            // Only the car whose handle the hand was sent to (StartDoorIK) sits.
            if (wantToSitInCar && characterIK && characterIK.Hand_Target_L == handle_pos)
            {
                characterIK.isActiveIK = false;
                StartSitting();
                wantToSitInCar = false;
            }
    }
    /// <summary>
    /// Runs while the door is still opening. It first saves the held item's animator layers and
    /// bools, then hides the gameplay UI, places the player and sends the left hand to the handle.
    /// Finally it marks the player busy.
    /// </summary>
    public void StartDoorIK(DoorOpener doorOpener)
    {

        if (ItManager && ItManager.ToPickUp)
        {
            ItManager.ToPickUp.SetActive(false);
            Animator animator = ItManager.GetComponent<Animator>();

            CurrentAnimationHashlayer1 = animator.GetCurrentAnimatorStateInfo(1).fullPathHash;
            CurrentAnimationHashlayer0 = animator.GetCurrentAnimatorStateInfo(0).fullPathHash;
            for (int i = 0; i < PlayerAnimatorStates.Length; i++)
            {
                PlayerStatesValue[i] = animator.GetBool(PlayerAnimatorStates[i]);
            }
        }
        SingletonForScripts<References>.Instance.GamePlayUI.SetActive(false);
        Player = FindObjectOfType<PlayerController>().gameObject;

        // The player is snapped to DoorOpenPosition so that handle_pos is within reach of the left
        // hand.
        Player.transform.CopyTransform(DoorOpenPosition);
        characterIK = Player.GetComponent<CharacterIK>();

        // Turns off the door's collider so it cannot be used again while the player is inside.
        // OnEndExit turns this object's BoxCollider back on.
        doorOpener.GetComponent<Collider>().enabled = false;

        characterIK.Hand_Target_L = handle_pos;
        characterIK.isActiveIK = true;

        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
    }
    /// <summary>
    /// Saves the current controller in OldAnimator for OnEndExit. It then turns off the player's
    /// colliders and controller so CUSTOMIK can move the player into the seat. CUSTOMIK runs from
    /// carOutPos to carInPos, faces carInPos, scales to characterScaleInCar and calls OnEndSit when
    /// done.
    /// </summary>
    void StartSitting()
    {
        Player.transform.CopyTransform(DoorOpenPosition);
        OldAnimator = Player.GetComponent<Animator>().runtimeAnimatorController;
        Player.GetComponent<Animator>().runtimeAnimatorController = sitAnimator;
        DisableCharacterColliders(false);

        // Reuses a CUSTOMIK already on the player from an earlier ride, and adds one only on the
        // first entry.
        CUSTOMIK ik = Player.GetComponent<CUSTOMIK>();
        if (ik == null) ik = Player.AddComponent<CUSTOMIK>();
        ik.P1 = carOutPos;
        ik.P2 = carInPos;
        ik.useDirection = true;
        ik.targetScale = characterScaleInCar;
        ik.sitInCar = true;
        ik.LookDirection = carInPos;
        ik.enabled = true;

        SingletonForScripts<References>.Instance.mainCam.SetActive(false);
        SingletonForScripts<References>.Instance.carCam.SetActive(true);

        ik.SitInCar(OnEndSit);
    }
    /// <summary>
    /// The car's rigidbody becomes dynamic again for driving. The hand goes back on the handle
    /// while the door closes, and the player is parented so it moves with the car.
    /// </summary>
    private void OnEndSit()
    {
        GetComponentInParent<Rigidbody>().isKinematic = false;
        characterIK.Hand_Target_L = handle_pos;
        characterIK.isActiveIK = true;

        doorOpener.Close();
        UserPrefs.CurrentCarInPlayerUse = this;
        // Y is the parent car's, so the seat height comes from the parent car and not from carInPos.
        Player.transform.position = new Vector3(carInPos.position.x, transform.parent.position.y, carInPos.position.z);
        Player.transform.SetParent(transform.parent);
        SingletonForScripts<References>.Instance.CarUI.SetActive(true);
        if (GetComponentInParent<RCC_CarControllerV3>())
            GetComponentInParent<RCC_CarControllerV3>().canControl = true;
        // The engine loop's AudioSource is enabled 1.3 seconds after the start sound begins.
        Invoke("PlayEngineSound", 1.3f);
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.CARSTART);
        if (FindObjectOfType<TennisGameStart>())
        {
            FindObjectOfType<TennisGameStart>().OnEndSit();
        }
    }
    void PlayEngineSound()
    {
        GetComponentInParent<AudioSource>().enabled = true;
    }
    private void OnDrawGizmos()
    {
        // Shows the start sphere of the free-space check made by CanExitFromCar.
        Gizmos.DrawSphere(targetPos.position, radious);
    }
    [ContextMenu("Exit From Car")]
    public void OnExitFromCar()
    {
        if (CanExitFromCar())
        {
            doorOpener.Open();
            Invoke("ExitFromCar", 1.5f);
            SingletonForScripts<References>.Instance.CarUI.SetActive(false);
            GetComponentInParent<Rigidbody>().isKinematic = true;
        }
    }

    Transform shape;
    /// <summary>
    /// Builds the capsule once without a collider and reuses it. It is sized to the volume swept by
    /// a capsule from p1 to p2 moved distance along dir. For example, with radius 0.5, p1 and p2
    /// one unit apart and distance 2, the scale is (1, 2, 3).
    /// </summary>
    private void RenderVolume(Vector3 p1, Vector3 p2, float radius, Vector3 dir, float distance)
    {
        if (!shape)
        {
            shape = GameObject.CreatePrimitive(PrimitiveType.Capsule).transform;
            Destroy(shape.GetComponent<Collider>());
        }

        float d = radius * 2f;
        Vector3 scale = new Vector3();
        scale.x = d;
        scale.y = Vector3.Distance(p2, p1) + d;
        scale.z = distance + d;

        shape.localScale = scale;
        // The centre of the swept volume is the midpoint of the capsule axis, shifted half the
        // distance along dir.
        shape.position = (p1 + p2 + dir.normalized * distance) / 2f;
        shape.rotation = Quaternion.LookRotation(dir, p2 - p1);
        shape.GetComponent<MeshRenderer>().enabled = true;
    }

    /// <summary>
    /// Reverses the seating path from carInPos to carOutPos and restores scale 1. onComplete is
    /// cleared before SitInCar gets OnEndExit as the new callback. Car control and the engine
    /// AudioSource are switched off at the start of the exit.
    /// </summary>
    void ExitFromCar()
    {
        CUSTOMIK ik = Player.GetComponent<CUSTOMIK>();
        if (ik == null) ik = Player.AddComponent<CUSTOMIK>();
        ik.P1 = carInPos;
        ik.P2 = carOutPos;
        ik.targetScale = 1;
        ik.sitInCar = false;
        ik.onComplete = null;
        ik.useDirection = false;
        ik.LookDirection = carInPos;

        ik.enabled = true;
        ik.SitInCar(OnEndExit);
        if (GetComponentInParent<RCC_CarControllerV3>())
            GetComponentInParent<RCC_CarControllerV3>().canControl = false;
        GetComponentInParent<AudioSource>().enabled = false;
    }
    /// <summary>
    /// Closes the door and turns off both IK components. It then puts back the controller saved in
    /// StartSitting before unparenting the player and turning their colliders on again.
    /// </summary>
    private void OnEndExit()
    {
        doorOpener.Close();
        Player.GetComponent<CUSTOMIK>().enabled = false;
        Player.GetComponent<CharacterIK>().isActiveIK = false;
        Player.GetComponent<Animator>().runtimeAnimatorController = OldAnimator;

        SingletonForScripts<References>.Instance.carCam.SetActive(false);
        SingletonForScripts<References>.Instance.mainCam.SetActive(true);

        // Placed 1.3 units above the car at the door so the re-enabled CharacterController does not
        // start inside the ground.
        Player.transform.position = new Vector3(carOutPos.position.x, transform.parent.position.y + 1.3f, carOutPos.position.z);
        Player.transform.parent = null;
        DisableCharacterColliders(true);
        Player.GetComponent<PlayerController>().isBusy = false;
        GetComponent<BoxCollider>().enabled = true;
        // The bottom objective bar is hidden with alpha 0, and ReActiveBottomUIBar brings it back
        // after 5 seconds.
        SingletonForScripts<References>.Instance.bottomObjectiveBar.alpha = 0;
        SingletonForScripts<References>.Instance.GamePlayUI.SetActive(true);
        Invoke("ReActiveBottomUIBar", 5f);
        if (ArrowObject)
            ArrowObject.SetActive(true);
        // Shows the held item again and replays the layer states and bool values saved in
        // StartDoorIK.
        if (ItManager && ItManager.ToPickUp)
        {
            ItManager.ToPickUp.SetActive(true);
            Animator animator = ItManager.GetComponent<Animator>();

            animator.Play(CurrentAnimationHashlayer1, 1);
            animator.Play(CurrentAnimationHashlayer0, 0);
            for (int i = 0; i < PlayerAnimatorStates.Length; i++)
            {
                animator.SetBool(PlayerAnimatorStates[i], PlayerStatesValue[i]);
            }
        }
        //Handle follow for tennis game
        if (FindObjectOfType<TennisGameStart>())
        {
            FindObjectOfType<TennisGameStart>().targetExitPosition = followerTargetPosition.position;
            FindObjectOfType<TennisGameStart>().OnEndExit();
        }
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.EnterInCar, false);
        if (FindObjectOfType<InteractionManager>())
        {
            FindObjectOfType<InteractionManager>().ToUse = null;
        }
    }
    void ReActiveBottomUIBar()
    {
        SingletonForScripts<References>.Instance.bottomObjectiveBar.alpha = 1;
    }
    /// <summary>
    /// Despite the name, true enables. It switches the PlayerController, the CharacterController
    /// and every collider on the player and its children.
    /// </summary>
    void DisableCharacterColliders(bool isActive)
    {
        Player.GetComponent<PlayerController>().enabled = isActive;
        Player.GetComponent<CharacterController>().enabled = isActive;
        Collider[] c = Player.transform.GetComponentsInChildren<Collider>();
        for (int i = 0; i < c.Length; i++)
            c[i].enabled = isActive;
    }
    bool CanExitFromCar()
    {
        // The sphere of radius radious is cast from targetPos along the car's local right axis for
        // maxDistance, with 26 as the layer mask. The exit is allowed only when the cast hits
        // nothing.
        Ray ray = new Ray(targetPos.position, transform.right);
        Debug.DrawRay(targetPos.position, ray.direction);
        RaycastHit[] spere = Physics.SphereCastAll(ray, radious, maxDistance, 26);
        return spere.Length <= 0;
    }
}
