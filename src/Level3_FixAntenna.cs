/*
 * Runs the antenna-fixing task. Start places the player at startPos and points the SmoothFollow
 * camera at the CameraFollow object. PlayerReached is called twice: the first call starts the
 * climb, and the second ends it, opens the antenna UI and starts the idle signal wobble. The left
 * and right button handlers set flags that Update reads to turn the antenna and refresh the signal
 * bar. When the bar passes 0.96, End plays the climb-down, and EndTask, 8 seconds later, gives
 * control back and completes the quest task.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Level3_FixAntenna : MonoBehaviour
{
    /// <summary>
    /// Cached in Start. The second PlayerReached branch and EndTask use it to hand the camera back,
    /// so Start must have run before either of them.
    /// </summary>
    Transform Camfollow;
    public Transform AntennaCam;
    public Transform AntennaPos;
    public Transform Antenna;
    public Transform AntennaTarget;
    public Transform left;
    public Transform right;
    public Transform startPos; 
    
    public GameObject TVImage;

    /// <summary>
    /// Chooses which branch PlayerReached takes. It is set true on the first call and never reset,
    /// so the second call and any later call all run the second branch.
    /// </summary>
    bool reached;
    Text signals;
    bool rotatingLeft;
    bool rotatingRight;
    /// <summary>
    /// Centre of the idle wobble in SignalsMove. Update overwrites it with the live fill while a
    /// button is held, so the wobble re-centres wherever rotation stops.
    /// </summary>
    float valueFilled;

    void Start()
    {
        GameObject.FindGameObjectWithTag("Player").transform.CopyTransform(startPos);
        Camfollow = GameObject.Find("CameraFollow").transform;
        FindObjectOfType<SmoothFollow>().target = Camfollow;
    }

    /// <summary>
    /// Every 0.05 s, while AntennaUI is active and no button is held, moves the fill 0.005 one way.
    /// It reverses once the fill is 0.01 past valueFilled. For example, with valueFilled 0.40 the
    /// fill drops to about 0.39, climbs to about 0.41, and repeats. The loop ends when Update hides
    /// AntennaUI.
    /// </summary>
    IEnumerator SignalsMove()
    {
        bool fillLeft = true;
        float range = 0.01f;
        // Picks up the fill that PlayerReached sets just before starting this coroutine.
        valueFilled = SingletonForScripts<References>.Instance.SignalFillImage.fillAmount;
        while (SingletonForScripts<References>.Instance.AntennaUI.activeInHierarchy)
        {
            if(!rotatingRight && !rotatingLeft)
            {
                if (fillLeft)
                    SingletonForScripts<References>.Instance.SignalFillImage.fillAmount -= 0.005f;
                else
                    SingletonForScripts<References>.Instance.SignalFillImage.fillAmount += 0.005f;

                if (SingletonForScripts<References>.Instance.SignalFillImage.fillAmount <= valueFilled - range)
                    fillLeft = false;
                else if(SingletonForScripts<References>.Instance.SignalFillImage.fillAmount >= valueFilled + range)
                    fillLeft = true;
            }

            yield return new WaitForSeconds(0.05f);
        }
    }

    public void PlayerReached()
    {
        // First call: freezes the player's normal movement and starts the root-motion climb from
        // AntennaPos, with the camera on AntennaCam.
        if (!reached)
        {
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            GetComponent<LevelTargets>().DisableTarget();
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.walk, false);
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.run, false);

            SingletonForScripts<ObjectiveManager>.Instance.Objective.SetActive(false);
            reached = true;
            // The CharacterController is turned off so the teleport and the root-motion climb are
            // not undone by collision; EndTask turns it back on.
            GameObject.FindWithTag("Player").GetComponent<CharacterController>().enabled = false;
            // Zeroing motion stops the walk/run blend, so the climb starts from idle.
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            // Teleports the player onto the climb start, matching position and rotation.
            GameObject.FindWithTag("Player").transform.position = AntennaPos.position;
            GameObject.FindWithTag("Player").transform.localEulerAngles = AntennaPos.localEulerAngles;
            GameObject.FindWithTag("Player").GetComponent<Animator>().applyRootMotion = true;
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetBool("Climb", true);
            // Tilts the player 6 degrees on X for the climb pose; the second call puts it back to
            // 0, and after EndTask (as after End's tilt) PlayerController's turning does.
            GameObject.FindWithTag("Player").transform.eulerAngles = new Vector3(6, GameObject.FindWithTag("Player").transform.eulerAngles.y,
            GameObject.FindWithTag("Player").transform.eulerAngles.z);
            GameObject.FindWithTag("Player").transform.Find("CameraHit").gameObject.SetActive(false);
            FindObjectOfType<SmoothFollow>().protectFromWall.enableYaxis = false;
            // Moves the camera off the player follow point onto the fixed antenna view, with
            // LerpDistance 2.
            FindObjectOfType<SmoothFollow>().target = AntennaCam;
            FindObjectOfType<SmoothFollow>().LerpDistance = 2;
        }
        else
        {
            // Second call: stops the climb and root motion, clears the 6-degree tilt and returns
            // the camera to the player follow point at distance 5.
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetBool("Climb", false);
            GameObject.FindWithTag("Player").GetComponent<Animator>().applyRootMotion = false;
            GameObject.FindWithTag("Player").transform.eulerAngles = new Vector3(0, GameObject.FindWithTag("Player").transform.eulerAngles.y,
            GameObject.FindWithTag("Player").transform.eulerAngles.z);
            FindObjectOfType<SmoothFollow>().protectFromWall.enableYaxis = false;
            FindObjectOfType<SmoothFollow>().target = Camfollow;
            FindObjectOfType<SmoothFollow>().distance = 5;
            // Both hands are pointed at the antenna grips; weight starts at 0 with IK on, and End
            // turns IK off.
            FindObjectOfType<CharacterIK>().Hand_Target_L = left;
            FindObjectOfType<CharacterIK>().Hand_Target_R = right;
            FindObjectOfType<CharacterIK>().LevelNo = 3;
            FindObjectOfType<CharacterIK>().weight = 0;
            FindObjectOfType<CharacterIK>().isActiveIK = true;
            SingletonForScripts<References>.Instance.AntennaUI.SetActive(true);
            SingletonForScripts<References>.Instance.AntennaTutorial.SetActive(true);
            // Vector3.Angle returns 0 to 180 degrees, so the fill runs from 0 to 1. It is 1 when
            // Antenna.up points opposite AntennaTarget.forward. For example, 90 degrees gives 0.5,
            // and the 0.96 goal in Update needs more than 172.8 degrees.
            float angle = Vector3.Angle(Antenna.up, AntennaTarget.forward);
            float value = angle / 180;
            SingletonForScripts<References>.Instance.SignalFillImage.fillAmount = value;
            StartCoroutine(SignalsMove());
        }
    }

    /// <summary>
    /// val is true while the button is held and false on release. The first press also hides the
    /// tutorial and logs the analytics event; after that the tutorial is inactive, so the event is
    /// logged only once.
    /// </summary>
    public void OnLeftButtonClicked(bool val)
    {
        if(SingletonForScripts<References>.Instance.AntennaTutorial.activeInHierarchy)
        {
            SingletonForScripts<References>.Instance.AntennaTutorial.SetActive(false);
            Debug.Log("GamePlay:RotatingAntenna");
            GAManager.Instance.LogDesignEvent("GamePlay:RotatingAntenna");
        }         
        rotatingLeft = val;       
              
        if (val)
        {
            SoundManager.Instance.PlaySound(GameManager.SoundState.ROTATEANTENNA);
        }

        else
        {
            SoundManager.Instance.StopSoundLoop();
        }
    }

    public void OnRightButtonClicked(bool val)
    {
        if (SingletonForScripts<References>.Instance.AntennaTutorial.activeInHierarchy)
        {
            SingletonForScripts<References>.Instance.AntennaTutorial.SetActive(false);
            Debug.Log("GamePlay:RotatingAntenna");
            GAManager.Instance.LogDesignEvent("GamePlay:RotatingAntenna");
        }            
        // Mirrors OnLeftButtonClicked for the clockwise direction, including the one-time tutorial
        // dismissal.
        rotatingRight = val;

        if (val)
            SoundManager.Instance.PlaySound(GameManager.SoundState.ROTATEANTENNA);
        else
            SoundManager.Instance.StopSoundLoop();
    }

    /// <summary>
    /// A held button turns the antenna 60 degrees per second around world Y, left negative and
    /// right positive. If both flags are set, the two steps cancel out in that frame.
    /// </summary>
    void Update()
    {
        if (rotatingLeft)
        {
            Antenna.eulerAngles += new Vector3(0, Time.deltaTime * 60 * -1, 0);
            float angle = Vector3.Angle(Antenna.up, AntennaTarget.forward);
            float value = angle / 180;
            valueFilled = value;
            SingletonForScripts<References>.Instance.SignalFillImage.fillAmount = value;
            
            // Past 0.96 the task counts as done. Hiding AntennaUI also ends SignalsMove, and End
            // runs 2.5 s later.
            if (value > 0.96f)
            {
                SoundManager.Instance.StopSoundLoop();
                rotatingLeft = false;
                SingletonForScripts<References>.Instance.AntennaUI.SetActive(false);
                Invoke("End", 2.5f);
            }
        }

        if (rotatingRight)
        {
            Antenna.eulerAngles += new Vector3(0, Time.deltaTime * 60 , 0);
            float angle = Vector3.Angle(Antenna.up, AntennaTarget.forward);
            float value = angle/180;
            valueFilled = value;
            SingletonForScripts<References>.Instance.SignalFillImage.fillAmount = value;

            if(value > 0.96f)
            {
                SoundManager.Instance.StopSoundLoop();
                rotatingRight = false;
                SingletonForScripts<References>.Instance.AntennaUI.SetActive(false);
                Invoke("End", 2.5f);
            }
        }
    }

    /// <summary>
    /// Turns on the TV picture, drops the hand IK, and starts the root-motion ClimbDown with the
    /// same 6-degree tilt the climb used. EndTask runs 8 seconds later.
    /// </summary>
    void End()
    {
        TVImage.SetActive(true);
        FindObjectOfType<CharacterIK>().isActiveIK = false;
        FindObjectOfType<SmoothFollow>().target = AntennaCam;
        FindObjectOfType<SmoothFollow>().LerpDistance = 2;
        GameObject.FindWithTag("Player").transform.eulerAngles = new Vector3(6, GameObject.FindWithTag("Player").transform.eulerAngles.y,
        GameObject.FindWithTag("Player").transform.eulerAngles.z);
        GameObject.FindWithTag("Player").GetComponent<Animator>().applyRootMotion = true;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetBool("ClimbDown", true);
        Invoke("EndTask", 8);
    }

    /// <summary>
    /// Turns root motion off before re-enabling the CharacterController, then clears ClimbDown,
    /// frees the player and completes the task.
    /// </summary>
    void EndTask()
    {      
        FindObjectOfType<SmoothFollow>().protectFromWall.enableYaxis = true;
        FindObjectOfType<SmoothFollow>().target = Camfollow;
        SingletonForScripts<ObjectiveManager>.Instance.Objective.SetActive(true);
        GameObject.FindWithTag("Player").GetComponent<Animator>().applyRootMotion = false;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetBool("ClimbDown", false);
        GameObject.FindWithTag("Player").GetComponent<CharacterController>().enabled = true;
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
