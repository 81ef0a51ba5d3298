/*
 * Moves the player with a CharacterController: Update reads input into x (turning) and y
 * (forward), Move applies forward speed, jump and gravity, and Rotate turns by x. isActive and
 * isBusy gate all input, and InteractionManager.StopMusic clears isBusy. In level 0 the joystick,
 * swipe and walk/run-toggle tutorials follow in that order, each ended by its input. Start also
 * hands this transform to the follow camera and map canvas.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.AI;
using UnityStandardAssets.ImageEffects;
using UnityStandardAssets._2D;
public class PlayerController : MonoBehaviour
{
    public bool isActive;
    public bool isBusy;
    public bool isRun;
    /// <summary>
    /// Walkspeed and Runspeed scale both forward speed and turn rate through RunToggle.
    /// </summary>
    public float Walkspeed = 1.5f;
    public float Runspeed = 3.5f;
    public float jumpSpeed = 8.0f;
    public float gravity = 20.0f;
    [HideInInspector]
    public Animator ani;
    public Transform CamFollow;
    private Vector3 moveDirection = Vector3.zero;
    private CharacterController CharController;
    /// <summary>
    /// x is the turn input and y the forward value; both are reset at the start of every Update.
    /// </summary>
    private float x;
    private float y;
    /// <summary>
    /// Smoothed value for the animator's motion parameter, eased toward y by MoveAnimation.
    /// </summary>
    private float final;
    private bool walk_tutorial;
    private bool toggle_tutorial;
    private bool swipe_tutorial;
    public GameObject target;
    public GameObject arrowMesh;

    /// <summary>
    /// Editor context action that enables the NavMeshAgent and sends it to target's position.
    /// </summary>
    [ContextMenu("MoveToTarget")]
    public void StartNagAgent()
    {
        NavMeshAgent agent = transform.GetComponent<NavMeshAgent>();
        agent.enabled = true;
        agent.destination = target.transform.position;
    }
    // Use this for initialization
    void Start()
    {
        SmoothFollow camfollow = FindObjectOfType<SmoothFollow>();
        // Fills the camera target only if none is set yet.
        if (camfollow && camfollow.target == null)
        {
            camfollow.target = CamFollow;
        }

        if (MapCanvasController.Instance)
        {
            MapCanvasController.Instance.Initialize(transform);
            PauseMapCanvas.Player = transform;
        }

        CharController = GetComponent<CharacterController>();
        ani = GetComponent<Animator>();
        isActive = true;
        isBusy = false;
        if (Constants.selectedLevel == 0)
        {
            if (!walk_tutorial)
            {
                SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.Joystick, true);
                {
                    // Flips isRun once at start in level 0, so with the default false the tutorial
                    // level begins running, with the walk icon on the button.
                    isRun = !isRun;
                    if (isRun)
                    {
                        SingletonForScripts<References>.Instance.runButton.GetComponent<Image>().sprite = SingletonForScripts<References>.Instance.walkSprite;
                    }
                    else
                    {
                        SingletonForScripts<References>.Instance.runButton.GetComponent<Image>().sprite = SingletonForScripts<References>.Instance.runSprite;
                    }
                }

                SingletonForScripts<References>.Instance.st.ResetTutorial();
                // Hides the swipe control group until WalkTutorialEnd shows it.
                SingletonForScripts<References>.Instance.CT2.transform.GetChild(0).GetComponent<CanvasGroup>().alpha = 0f;
                SingletonForScripts<References>.Instance.CT2.transform.GetChild(0).GetComponent<CanvasGroup>().interactable = false;
                SingletonForScripts<References>.Instance.CT2.transform.GetChild(0).GetComponent<CanvasGroup>().blocksRaycasts = false;
                SingletonForScripts<References>.Instance.st.UpdateTutorial();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

        x = y = 0;

        // Falling below -1 puts the player back at height 0 at the same x and z.
        if (transform.position.y < -1f)
        {
            transform.position = new Vector3(transform.position.x, 0, transform.position.z);
        }

        if (isActive && !isBusy)
        {

            if (x == 0 && y == 0)
            {
                // With Ct1 present, turning mixes the horizontal axis with a fifth of the touch
                // axis and y comes from the vertical axis; otherwise turning is a fifth of the
                // horizontal axis and y comes from the Up button.
                if (GameObject.Find("Ct1"))
                {
                    x = ETCInput.GetAxis("Horizontal") + (ETCInput.GetAxis("HorizontalTouch") / 5);
                    y = ETCInput.GetAxis("Vertical");
                }
                else
                {
                    x = ETCInput.GetAxis("Horizontal");
                    x = x / 5;
                    Button();
                }
            }
            // Any positive forward input becomes 1 walking or 2 running; negative input is left
            // unchanged.
            if (y > 0)
            {
                if (isRun)
                {
                    y = 2;
                }
                else
                {
                    y = 1;
                }
            }

            if (GetComponent<InteractionManager>().ToUse != null &&
                GetComponent<InteractionManager>().ToUse.GetComponent<LawnMowerTask>() &&
                GetComponent<InteractionManager>().ToUse.GetComponent<LawnMowerTask>().isActiveAndEnabled)
            {
                // Turning is a sixth as fast while ToUse has an active LawnMowerTask.
                x /= 6f;
            }

            

            Move();
            Rotate();

        }
    }

    void Button()
    {
        if (ETCInput.GetButton("Up"))
        {
            if (isRun)
            {
                y = 2;
            }
            else
            {
                y = 1;
            }
        }
        else
        {
            y = 0;
        }
    }

    void Move()
    {
        // Input changes moveDirection only while grounded; in the air the last horizontal velocity
        // is kept and gravity keeps adding up.
        if (CharController.isGrounded)
        {
            moveDirection = new Vector3(0, 0, y);
            moveDirection = transform.TransformDirection(moveDirection);
            if(!walk_tutorial)
            {
                if(y != 0)
                {
                    WalkTutorialEnd();
                }
            }
            // Forward speed is y times RunToggle: y of 1 walking gives 1 × 1.5 = 1.5 units per
            // second, y of 2 running gives 2 × 3.5 = 7.
            if (y > 0)
            {
                SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.PLAYERRUNSOUND);
                moveDirection *= RunToggle();
            }
            else
            {
                // Zero or backward input moves at 30 percent: y of -1 while walking gives -1 × 1.5
                // × 0.3 = -0.45 units per second.
                moveDirection *= RunToggle() * 0.3f;
            }
            if (Input.GetButton("Jump"))
            {
                moveDirection.y = jumpSpeed;
            }

        }

        MoveAnimation(y);
        // Gravity is subtracted even on grounded frames, so those frames still move slightly
        // downward.
        moveDirection.y -= gravity * Time.deltaTime;
        CharController.Move(moveDirection * Time.deltaTime);



    }

    void Rotate()
    {
        SwipTutorialEnd();
        // Turns x times the current speed in degrees each frame: x of 0.2 while running turns 0.2
        // × 3.5 = 0.7 degrees per frame.
        CharController.transform.localEulerAngles =
                 new Vector3(0f, CharController.transform.localEulerAngles.y + x * RunToggle(), 0f);
    }

    public void MoveAnimation(float value)
    {
        // Lerp with factor deltaTime × 4 eases motion toward y; at 60 frames per second about 6.7
        // percent of the gap closes each frame.
        final = Mathf.Lerp(final, value, Time.deltaTime * 4);
        ani.SetFloat("motion", final);
    }

    float RunToggle()
    {
        if (isRun)
        {
            return Runspeed;
        }
        else
        {
            return Walkspeed;
        }
    }

    /// <summary>
    /// The button shows the mode a press switches to: the walk icon while running, the run icon
    /// while walking.
    /// </summary>
    public void ToggleRun()
    {
        isRun = !isRun;
        if (isRun)
        {
            SingletonForScripts<References>.Instance.runButton.GetComponent<Image>().sprite = SingletonForScripts<References>.Instance.walkSprite;
        }
        else
        {
            SingletonForScripts<References>.Instance.runButton.GetComponent<Image>().sprite = SingletonForScripts<References>.Instance.runSprite;
        }

        // In level 0, the first toggle hides the walk/run tutorial, the last step of the chain.
        if (Constants.selectedLevel == 0)
        {
            if (!toggle_tutorial)
            {
                toggle_tutorial = true;
                if (Constants.selectedLevel == 0)
                {                    
                    SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.toggleWalkRunTutorial, false);
                }
            }
        }
    }

    /// <summary>
    /// Called on grounded frames with nonzero y while walk_tutorial is false; outside level 0
    /// walk_tutorial never becomes true, so it keeps being called and does nothing.
    /// </summary>
    void WalkTutorialEnd()
    {
        if(Constants.selectedLevel == 0)
        {
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.Joystick, false);
            walk_tutorial = true;
            SingletonForScripts<References>.Instance.st.UpdateTutorial();
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.swipe, true);
            SingletonForScripts<References>.Instance.CT2.transform.GetChild(0).GetComponent<CanvasGroup>().alpha = 1;
            SingletonForScripts<References>.Instance.CT2.transform.GetChild(0).GetComponent<CanvasGroup>().interactable = true;
            SingletonForScripts<References>.Instance.CT2.transform.GetChild(0).GetComponent<CanvasGroup>().blocksRaycasts = true;

        }
    }

    /// <summary>
    /// Called from Rotate every active frame; in level 0 the swipe step ends the first time x is
    /// beyond ±0.5, and then the walk/run toggle tutorial appears.
    /// </summary>
    void SwipTutorialEnd()
    {
        if (Constants.selectedLevel == 0)
        {
            if (x > .5f || x < -0.5f)
            {
                if (!swipe_tutorial)
                {
                    swipe_tutorial = true;
                    SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.swipe, false);
                    SingletonForScripts<References>.Instance.st.UpdateTutorial();
                    SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.toggleWalkRunTutorial, true);
                }
            }
        }

    }

}
