/*
 * Drives a wheel-collider car from cross-platform buttons, counts laps, runs a countdown and
 * reports the result to the quest system. Start hides the player and points the main camera's
 * follow script at camFollow. After four seconds it shows the control canvas group, and one second
 * later it starts a timer that reschedules itself. Update turns button states into rear-wheel
 * torque and front steering and moves the wheel meshes to match. The third lap-line crossing, a
 * fall trigger or the timer reaching zero ends the run, and the shared callOnce and win flags stop
 * the other paths from reporting again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class RcCarControll : MonoBehaviour
{
    public GameObject carContCanvas;
    public Transform camFollow;
    public WheelCollider[] wheels;
    public Transform[] wheelMeshes;
    public float acceleration = 1;
    public float handling = 1;
    public float frwdTorque = 3;
    public float steerAngle = 35;
    /// <summary>
    /// Motor torque carried over between frames so Update can ease it toward the target instead of
    /// jumping.
    /// </summary>
    float torqueValue;
    float steerValue;

    public Text lapText;

    Rigidbody rb;

    int lap;
    /// <summary>
    /// Lap counting is blocked until LapWait runs five seconds later, so one crossing that fires
    /// several trigger entries counts only once.
    /// </summary>
    bool lapW8 = true;

    SmoothFollow smoothFollow;
    GameObject Player;

    public CanvasGroup cg;
    /// <summary>
    /// Seconds left on the countdown. startTimer decrements before displaying, so the first value
    /// shown is 88, which is "01:28".
    /// </summary>
    int time = 89;
    /// <summary>
    /// Set when a trigger ends the run. startTimer then stops updating and stops rescheduling
    /// itself.
    /// </summary>
    bool win;
    float minutes;
    float seconds;
    public Text timerText;

    // Start is called before the first frame update
    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        Player.SetActive(false);

        SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>().volume = 0.3f;

        GameObject.FindGameObjectWithTag("MenuBar").transform.GetChild(0).gameObject.SetActive(false);
        smoothFollow = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SmoothFollow>();

        smoothFollow.gameObject.GetComponent<ProtectFromWall>().enabled = false;
        smoothFollow.GetComponent<Camera>().fieldOfView = 60;
        smoothFollow.GetComponent<Camera>().nearClipPlane = 0.1f;
        smoothFollow.target = camFollow;
        smoothFollow.LerpDistance = 0.2f;
        smoothFollow.TargetDistance = 0.2f;
        smoothFollow.height = 0.1f;
        rb = GetComponent<Rigidbody>();
        // Controls stay hidden and the timer stays stopped for these four seconds; Delay then
        // waits one more second before the first tick.
        Invoke("Delay", 4f);
    }

    void Delay()
    {
        cg.alpha = 1;
        cg.interactable = true;
        Invoke("startTimer", 1f);
    }

    // Update is called once per frame
    void Update()
    {
        float accInput;
        if (CrossPlatformInputManager.GetButton("Race"))
        {
            accInput = 1;
        }
        else if (CrossPlatformInputManager.GetButton("Break"))
        {
            accInput = -1;
        }
        else
        {
            accInput = 0;
        }


        float steerInput;
        if (CrossPlatformInputManager.GetButton("Right"))
        {
            steerInput = 1;

        }
        else if (CrossPlatformInputManager.GetButton("Left"))
        {
            steerInput = -1;

        }
        else
        {
            steerInput = 0;
        }

        if (accInput != 0)
        {
            // Mathf.Lerp clamps t to 0..1. For example, with torque 0, frwdTorque 3, acceleration
            // 1 and deltaTime 0.02, torque becomes 0.06 this frame.
            torqueValue = Mathf.Lerp(torqueValue, accInput * frwdTorque, Time.deltaTime * acceleration);
            // Only wheels 2 and 3 are driven, while wheels 0 and 1 do the steering.
            wheels[2].motorTorque = torqueValue;
            wheels[3].motorTorque = torqueValue;
        }
        else
        {
            // Only torque above 1 decays smoothly. Anything at or below 1, including negative
            // braking torque such as -2, snaps straight to 0.
            if (torqueValue > 1)
            {
                torqueValue = Mathf.Lerp(torqueValue, 0f, Time.deltaTime * 2);
            }
            else
            {
                torqueValue = 0;
            }
            wheels[2].motorTorque = torqueValue;
            wheels[3].motorTorque = torqueValue;
        }

        // The spin rate follows the applied torque rather than the collider's real wheel speed.
        wheelMeshes[0].Rotate(Vector3.forward * torqueValue * -80 * Time.deltaTime);
        wheelMeshes[1].Rotate(Vector3.forward * torqueValue * -80 * Time.deltaTime);
        wheelMeshes[2].Rotate(Vector3.forward * torqueValue * -80 * Time.deltaTime);
        wheelMeshes[3].Rotate(Vector3.forward * torqueValue * -80 * Time.deltaTime);
        if (steerInput != 0)
        {
            wheels[0].steerAngle = steerAngle * steerInput;
            wheels[1].steerAngle = steerAngle * steerInput;
            if (steerInput < 0)
            {
                // The mesh yaw is fixed at 30 degrees either side of the neutral 270, whatever
                // steerAngle is set to.
                wheelMeshes[0].localEulerAngles = new Vector3(0, 240, wheelMeshes[0].localEulerAngles.z);
                wheelMeshes[1].localEulerAngles = new Vector3(0, 240, wheelMeshes[1].localEulerAngles.z);
            }
            else if (steerInput > 0)
            {
                wheelMeshes[0].localEulerAngles = new Vector3(0, 300, wheelMeshes[0].localEulerAngles.z);
                wheelMeshes[1].localEulerAngles = new Vector3(0, 300, wheelMeshes[1].localEulerAngles.z);
            }
        }
        else
        {
            steerValue = 0;
            wheels[0].steerAngle = 0;
            wheels[1].steerAngle = 0;
            wheelMeshes[0].localEulerAngles = new Vector3(0, 270, wheelMeshes[0].localEulerAngles.z);
            wheelMeshes[1].localEulerAngles = new Vector3(0, 270, wheelMeshes[1].localEulerAngles.z);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // The collider's object name must match exactly.
        if (other.transform.name == "LapTrack" && lapW8)
        {
            lapW8 = false;
            lap++;
            Invoke("LapWait", 5f);
            // The finish is the third crossing. Crossing 1 leaves the label unchanged, crossing 2
            // shows "Lap: 2/2", and crossing 3 wins.
            if (lap > 2 && callOnce)
            {
                callOnce = false;
                carContCanvas.SetActive(false);
                smoothFollow.enabled = false;
                SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>().volume = 0.8f;
                // true marks success here, while the fall and timeout paths pass false.
                FindObjectOfType<QuestSystem>().TaskComplete(true);
                win = true;
            }
            if (lap == 2)
            {
                lapText.text = "Lap: 2/2";
            }
        }
        else if (other.transform.name == "FallDown" && callOnce)
        {
            callOnce = false;
            carContCanvas.SetActive(false);
            smoothFollow.enabled = false;
            SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>().volume = 0.8f;
            FindObjectOfType<QuestSystem>().TaskComplete(false);
            win = true;
        }
    }
    /// <summary>
    /// Cleared by whichever ending comes first, so only one TaskComplete call is made per run.
    /// </summary>
    bool callOnce = true;
    void LapWait()
    {
        lapW8 = true;
    }

    void startTimer()
    {
        if (!win)
        {
            time--;
            // Integer division gives whole minutes; for example, time 65 gives 1 and 5, shown as
            // "Timer: 01:05".
            minutes = Mathf.Floor(time / 60);
            seconds = time % 60;

            //if seconds is greater than 59, set it to 59
            if (seconds > 59)
            {
                seconds = 59;
            }

            //if minutes is less than 0, set both minutes and seconds to 0
            if (minutes < 0)
            {
                minutes = 0;
                seconds = 0;
            }

            timerText.text = string.Format("Timer: {0:00}:{1:00}", minutes, seconds);

            // Each tick schedules the next one, so the chain stops once time reaches 0 or win is
            // set.
            if (time > 0)
            {
                Invoke("startTimer", 1f);
            }
            else
            {
                //make sure it is 0:00
                timerText.text = string.Format("Timer: {0:00}:{1:00}", 0, 0);
                // This path leaves win unset and also stops the sound loop, which the trigger
                // endings do not.
                callOnce = false;
                SingeltonBase<SoundManager>.Instance.StopSoundLoop();
                carContCanvas.SetActive(false);
                smoothFollow.enabled = false;
                SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>().volume = 0.8f;
                FindObjectOfType<QuestSystem>().TaskComplete(false);
            }
        }


    }
}
