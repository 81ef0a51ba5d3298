/*
 * Moves a tennis character, either the human player or the NPC depending on PlayerControl.
 * LateUpdate first walks it to targetStartPosition, and from then on pins y and z and clamps x.
 * Update turns held left or right input into the Walk animator value. With no input, MoveNPC
 * steers toward targetX. A ball touching the trigger is returned through BallLauncher: by the
 * player only inside the hit window, and by the NPC on every touch.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class TennisPlayController : MonoBehaviour
{
    public Transform targetStartPosition;

    /// <summary>
    /// Stays false until MoveTowardTarget reaches the start. Until then, input is ignored.
    /// </summary>
    private bool isReached;
    public float moveSpeed = 1;
    public float targetX;
    public BallLauncher ballLauncher;
    public bool PlayerControl;
    /// <summary>
    /// x is the lowest allowed x position and y the highest.
    /// </summary>
    public Vector2 ClampRange;
    private Animator animator;
    public bool startHitDetect;
    public float ZPosition;
    public float YPosition;
    public TennisPlayController OtherPlayer;

    public Transform BallStartPosition;
    // Start is called before the first frame update
    void Start()
    {
        targetX = targetStartPosition.position.x;
        // z is captured once here, and ClampPosition holds the character at that depth.
        ZPosition = targetStartPosition.position.z;
        animator = GetComponent<Animator>();
        animator.applyRootMotion = false;
    }
    // Update is called once per frame
    void Update()
    {

        //Control from player
        if (isReached && PlayerControl)
        {

            // Right is checked before Left, so holding both walks right.
            int dir = 0;
            if (CrossPlatformInputManager.GetButton("Right") || Input.GetKey(KeyCode.D))
            {
                dir = 1;
            }
            else if (CrossPlatformInputManager.GetButton("Left") || Input.GetKey(KeyCode.A))
            {
                dir = -1;
            }
            else
            {
                dir = 0;
            }
            SetWalkState(dir);

            // Attack opens the hit window. It stays open until UpdateScore or DetectHitEnd clears
            // it.
            if (CrossPlatformInputManager.GetButtonDown("Attack") || Input.GetKeyDown(KeyCode.Space))
            {
                startHitDetect = true;
            }
            // A held direction keeps its walk state; MoveNPC would overwrite it.
            if (dir != 0)
            {
                return;
            }
        }

        // Runs for the human player as well while no direction is held, steering toward targetX
        // whenever targetX differs from the current x.
        MoveNPC();
    }

    /// <summary>
    /// Serves: the ball is placed at BallStartPosition and shown, the swing animation plays, and
    /// Launch gets an empty name with TowardMom set to false.
    /// </summary>
    public void RestartGame()
    {
        ballLauncher.TowardMom = false;
        ballLauncher.ball.transform.position = BallStartPosition.position;
        ballLauncher.ball.gameObject.SetActive(true);
        Attack();
        ballLauncher.Launch(string.Empty);
    }
    /// <summary>
    /// Opens the hit window and turns the character to face the same way as targetStartPosition.
    /// DetectHitEnd closes the window.
    /// </summary>
    void DetectHitStart()
    {
        transform.rotation = targetStartPosition.rotation;
        startHitDetect = true;
    }

    void DetectHitEnd()
    {
        startHitDetect = false;
    }

    void MoveNPC()
    {
        //playerControl is false for NPC

        if (Mathf.Abs(transform.position.x - targetX) > 0.4f)
        {
            if (transform.position.x < targetX)
            {
                // The walk value is mirrored: moving toward larger x uses 1 for the player and -1
                // for the NPC.
                SetWalkState(PlayerControl == true ? 1 : -1);
            }
            else
            {
                SetWalkState(PlayerControl == true ? -1 : 1);
            }
        }
        else
        {
            SetWalkState(0);
        }
    }

    private void NPCAttack()
    {
        if (PlayerControl == false)
        {
        }
    }

    private void LateUpdate()
    {
        if (!isReached)
        {
            MoveTowardTarget();
        }
        ClampPosition();
    }

    /// <summary>
    /// x is clamped to ClampRange, and y and z are forced to YPosition and ZPosition. For example,
    /// with range (-3, 3), x at 4 becomes 3.
    /// </summary>
    void ClampPosition()
    {
        Vector3 d = transform.position;
        d.y = YPosition;
        d.x = Mathf.Clamp(d.x, ClampRange.x, ClampRange.y);
        d.z = ZPosition;
        transform.position = d;
    }
    void MoveTowardTarget()
    {
        transform.position = Vector3.MoveTowards(transform.position, targetStartPosition.position, moveSpeed * Time.deltaTime);
        // A squared distance below 0.15 means within about 0.39 units. Root motion is turned on
        // only then, so before that only MoveTowards moves the character.
        if (Vector3.SqrMagnitude(transform.position - targetStartPosition.position) < 0.15f)
        {
            isReached = true;
            animator.applyRootMotion = true;
            StartWalkDone();
        }
    }

    private void OnTriggerEnter(Collider other)
    {

        // The player hits only while the hit window is open. The NPC returns every touch and
        // clears the opponent's window, so the player must press Attack again. The NPC's collider
        // is then off for one second so the same ball cannot trigger it twice.
        if (other.gameObject.name == "TennisBall" && PlayerControl == true && startHitDetect)
        {
            ballLauncher.Launch(gameObject.name);
            Attack();
        }
        else if (other.gameObject.name == "TennisBall" && PlayerControl == false)
        {
            Attack();
            ballLauncher.Launch(gameObject.name);
            OtherPlayer.startHitDetect = false;
            GetComponent<BoxCollider>().enabled = false;
            Invoke("EnableCollider", 1);
        }
    }

    void EnableCollider()
    {
        GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// AttackRight plays only for the player with the ball at a larger x. Every NPC swing uses
    /// AttackLeft.
    /// </summary>
    void Attack()
    {
        if (transform.position.x < ballLauncher.ball.position.x && PlayerControl)
        {
            AttackRight();
        }
        else
        {
            AttackLeft();
        }
    }
    void StartWalkDone()
    {
        // Snaps exactly onto the start pose before the DoneStartWalk bool is set.
        transform.CopyTransform(targetStartPosition);
        animator.SetBool(TennisAnimatorState.DoneStartWalk.ToString(), true);

    }

    void AttackRight()
    {
        animator.SetTrigger(TennisAnimatorState.AttackRight.ToString());
    }
    void AttackLeft()
    {
        animator.SetTrigger(TennisAnimatorState.AttackLeft.ToString());
    }

    /// <summary>
    /// Walk takes -1, 0 or 1 as set by Update and MoveNPC.
    /// </summary>
    void SetWalkState(int value)
    {
        animator.SetInteger(TennisAnimatorState.Walk.ToString(), value);
    }
}
