/*
 * Runs a fishing minigame. PlayerReachedLake takes control away from the world and starts a timer;
 * Update then reads clicks, casts the hook toward the point hit on the sea and reels it back. The
 * hook's Rigidbody moves in FixedUpdate along its own forward axis, so each leg is steered by
 * aiming the hook with LookAt and setting hookTargetPosition, and Update watches the distance to
 * that target to turn around or finish. Hook, the trigger on the hook, writes the same fields to
 * send the hook home early when it touches a fish. ResetInput counts catches, and WinLose restores
 * the world view whether the game ends by eight catches, the back button or the timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;


public class FishingController : MonoBehaviour {

    public Transform mainCam;
    public LayerMask lm;
    public Transform hookStartPoint;
    public Transform hookEndPoint;
    public float rayDistance = 20f;
    public float hookSpeed;
    public float hookToleranceDistance = 0.1f;
    public Transform hitPosition;
    public Vector3 hookTargetPosition;
    public Text fishCounterText;
    public int fishCaptured;
    public GameObject cg;
    public CanvasGroup canvasGroup;
    public GameObject tutFishing;

    Hook hook;
    RaycastHit hit;
    private LineRenderer lr;
    /// <summary>
    /// Cleared while a cast is in flight so only one cast runs at a time; ResetInput sets it again
    /// once the hook is home.
    /// </summary>
    private bool takeInput = true;
    /// <summary>
    /// Guards WinLose so the world is restored once, even if a win, the back button and the timer
    /// each start the coroutine.
    /// </summary>
    private bool callOnce = true;
    public bool moveHook;
    public bool startGame;
    private Rigidbody hookRb;
    public GameObject sea;
    private void Start() {

        lr = GetComponent<LineRenderer>();
        // Both the Hook script and the Rigidbody are read from the hook end point, so that object
        // must carry both components.
        hook = hookEndPoint.GetComponent<Hook>();
        hookRb = hookEndPoint.GetComponent<Rigidbody>();
    }

    public void PlayerReachedLake()
    {
        // Freezes the player and zeroes its motion parameter so it stands still while the minigame
        // has input; WinLose releases it.
        FindObjectOfType<PlayerController>().isBusy = true;
        FindObjectOfType<PlayerController>().GetComponent<Animator>().SetFloat("motion", 0);
        FindObjectOfType<LevelTargets>().DisableTarget();
        SingletonForScripts<References>.Instance.ShoHideMiniMap(false);
        SingletonForScripts<References>.Instance.GamePlayUI.SetActive(false);
        cg.SetActive(true);
        // The timer gets 90 seconds; when it runs out it calls WinLoseCheck, a loss.
        GetComponent<Timer>().startTimer(90);
        if(SingletonForScripts<References>.Instance != null)
            SingletonForScripts<References>.Instance.mainCam.GetComponent<Camera>().enabled = false;
        startGame = true;
    }
    private void Update()
    {
        if(startGame)
        {
            //positions the line renderer between the rod and the hook
            lr.SetPosition(0, hookStartPoint.position);
            lr.SetPosition(1, hookEndPoint.position);

            //casts the hook only if input is pressed and the ray hits the sea
            if (Input.GetMouseButtonDown(0) && takeInput)
            {
                // The ray goes from the camera through the cursor.
                Ray mouseRay = mainCam.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);

                // A cast starts only when the ray hits an object named exactly "Sea", within
                // rayDistance and on the layers in lm; other clicks are ignored and input stays
                // open.
                if (Physics.Raycast(mouseRay, out hit, rayDistance, lm) && hit.transform.name == "Sea")
                {
                    hitPosition.position = hit.point;
                    // The target is a copy of the marker's position, so moving hitPosition later
                    // does not change this cast.
                    hookTargetPosition = hitPosition.position;
                    hookEndPoint.LookAt(hitPosition);
                    takeInput = false;
                    moveHook = true;
                    // The hook sprite is flipped for the outward trip and flipped back when the
                    // hook turns home.
                    hookEndPoint.GetChild(0).GetComponent<SpriteRenderer>().flipY = true;
                    tutFishing.SetActive(false);

                    SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.FISHINGREELSOUND);
                    
                }
            }
            // Arrival test for either leg: the outward target is the sea point and the return
            // target is the rod's start point.
            if (Vector3.Distance(hookEndPoint.position, hookTargetPosition) < hookToleranceDistance)
            {
                // Equality tells which leg ended, because on the way back hookTargetPosition was
                // set from hookStartPoint.position.
                if (hookTargetPosition == hookStartPoint.position)
                {
                    ResetInput();
                }
                else
                {
                    hookTargetPosition = hookStartPoint.position;
                    hookEndPoint.LookAt(hookStartPoint);
                    hookEndPoint.GetChild(0).GetComponent<SpriteRenderer>().flipY = false;
                    // The collider is off on the way back so the hook cannot catch fish while
                    // reeling in; ResetInput turns it on again.
                    hookEndPoint.GetComponent<SphereCollider>().enabled = false;
                }
            }
        }
        
    }
    private void FixedUpdate()
    {
        if (moveHook)
        {
            // Advances hookSpeed units per physics step along the forward axis that LookAt aimed
            // at the current target.
            hookRb.MovePosition(hookEndPoint.position + hookEndPoint.forward * hookSpeed);
        }
    }
    private void ResetInput()
    {
        moveHook = false;
        takeInput = true;
        hook.hookOnce = true;
        // Snaps the hook onto the rod, since the arrival check leaves it up to
        // hookToleranceDistance away.
        hookEndPoint.position = hookStartPoint.position;
        hookEndPoint.rotation = hookStartPoint.rotation;
        // Child 0 is the hook sprite; a second child is the fish copy that FishMover.CaptureFish
        // parents to the hook, so its presence means this cast caught a fish.
        if (hookEndPoint.childCount > 1)
        {
            fishCaptured++;
            fishCounterText.text = string.Format("Fish Captured: {0}/8", fishCaptured);
            Destroy(hookEndPoint.GetChild(1).gameObject);
            // The eighth catch ends the game: Update stops, the timer is stopped and WinLose
            // reports a win after its default wait of 2 seconds.
            if(fishCaptured >= 8)
            {
                startGame = false;
                StartCoroutine(WinLose(true));
                GetComponent<Timer>().stop = true;
            }
        }
        hookEndPoint.GetComponent<SphereCollider>().enabled = true;
        SingeltonBase<SoundManager>.Instance.StopSoundLoop();
    }

    IEnumerator WinLose(bool win , float time = 2)
    {
        yield return new WaitForSeconds(time);
        if (callOnce)
        {
            callOnce = false;
            sea.SetActive(false);
            SingeltonBase<SoundManager>.Instance.StopSoundLoop();
            canvasGroup.alpha = 0;
            canvasGroup.interactable = false;
            if (win)
                FindObjectOfType<QuestSystem>().TaskComplete(true);
            else
                FindObjectOfType<QuestSystem>().TaskComplete(false);

            if (SingletonForScripts<References>.Instance != null)
                SingletonForScripts<References>.Instance.mainCam.GetComponent<Camera>().enabled = true;
            FindObjectOfType<PlayerController>().isBusy = false;
            SingletonForScripts<References>.Instance.ShoHideMiniMap(true);
            SingletonForScripts<References>.Instance.GamePlayUI.SetActive(true);
        }
    }

    public void OnBackBtnClick()
    {
        // A back press counts as a loss, with no delay before the world is restored.
        StartCoroutine(WinLose(false,0));
    }

    // called by the Timer when the time runs out before eight catches
    public void WinLoseCheck()
    {
        StartCoroutine(WinLose(false));
    }
}
