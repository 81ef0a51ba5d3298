/*
 * Runs a sequence of golf holes described by data, with index as the current hole. The player is
 * placed at the hole, and a power bar in filler sweeps up and down until Chip freezes it.
 * AddForceToBall then launches the ball with an impulse scaled by that frozen value. OnBallPot
 * moves on to the next hole, and ResetPlayerPosition declares a win after the last one. Otherwise
 * PotFailCheck, started by Chip, counts a miss after six seconds and either resets the ball or
 * ends the task as lost once the tries run out.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MiniGolf : MonoBehaviour
{
    /// <summary>
    /// Describes one hole: launch forces, player and ball rest poses, camera targets, whether it
    /// was potted and how many tries remain.
    /// </summary>
    [System.Serializable]
    public class GolfData
    {
        public float forwardForceValue, upwardForceValue;
        public Transform playerPosition, ballPosition;
        public GameObject golfBall;
        public bool isPot;
        public Transform camTarget, ballTarget;
        public int triesRemaining = 3;
    }

    public GameObject golfBall, golfStick, tutorial;
    public GolfData[] data;
    public int index;
    public Image filler;
    public GameObject potTextOverlay;
    public Text potText;
    private bool startFiller, fillControl;
    /// <summary>
    /// Indexed by hole number in OnBallPot, so at most four holes have a message.
    /// </summary>
    private string[] onPotText = new string[] { "GREAT SHOT!", "YOU ARE INVINCIBLE!", "AMAZING SHOT!", "YOU PLAY LIKE A PRO!" };
    /// <summary>
    /// The last entry is kept for the final failed try, and ordinary misses pick from the first
    /// four.
    /// </summary>
    private string[] onMissText = new string[] { "OOPS! YOU MISSED.", "TRY AGAIN!", "ONE MORE TIME!", "I KNOW YOU'LL DO IT.", "Better luck next time!" };
    public GameObject canvas;
    public Text triesRemainingText;
    public AudioClip golfBgMusic;
    

    /// <summary>
    /// Player setup is delayed 0.4 seconds, and the canvas appears after 5 seconds.
    /// </summary>
    private void Start()
    {
        SingletonForScripts<References>.Instance.GamePlayUI.SetActive(false);
        if (FindObjectOfType<LevelTargets>())
        {
            FindObjectOfType<LevelTargets>().dontEnableTarget = true;
        }
        Invoke("SetupPlayer", 0.4f);
        Invoke("ShowCanvas", 5f);
    }

    void ShowCanvas()
    {
        canvas.SetActive(true);
    }

    /// <summary>
    /// Moves the bar by 0.005 per physics step, so one sweep between empty and full takes 200
    /// steps. fillControl holds the direction and flips once either end is reached.
    /// </summary>
    private void FixedUpdate()
    {
        if (startFiller)
        {
            if (!fillControl)
            {
                filler.fillAmount += 0.005f;
            }
            else
            {
                filler.fillAmount -= 0.005f;
            }

            if (filler.fillAmount >= 1)
            {
                fillControl = true;
            }
            else if (filler.fillAmount <= 0)
            {
                fillControl = false;
            }
        }
    }

    void SetupPlayer()
    {
        // Gives the player the stick, poses them at the current hole and makes the ball the Use
        // target before the bar starts.
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        player.GetComponent<Animator>().SetBool("GolfPose", true);
        player.GetComponent<InteractionManager>().ToPickUp = golfStick;
        player.GetComponent<HandPosition>().PickInHand();
        player.transform.position = data[index].playerPosition.position;
        player.transform.eulerAngles = data[index].playerPosition.eulerAngles;
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, true);
        player.GetComponent<InteractionManager>().ToUse = data[index].golfBall;
        startFiller = true;

        if (Camera.main)
        {
            // These camera settings apply only when a main camera exists.
            Camera.main.GetComponent<ProtectFromWall>().enabled = false;
            Camera.main.GetComponent<SmoothFollow>().target = data[index].camTarget;
            Camera.main.GetComponent<SmoothFollow>().LerpDistance = 2f;
            Camera.main.GetComponent<SmoothFollow>().distance = 2f;
            Camera.main.GetComponent<SmoothFollow>().height = 1f;
            Camera.main.GetComponent<SmoothFollow>().heightDamping = 8f;
            StartCoroutine(EnableAndDisableDamping(2f));
        }

        SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>().clip = golfBgMusic;
        SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>().mute = false;
        SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>().Play();
        if (GameObject.Find("TrafficCarsContainer"))
        {
            GameObject.Find("TrafficCarsContainer").SetActive(false);
        }
    }

    /// <summary>
    /// Rotation damping stays on for the given time so the camera swings to its new target, then
    /// drops to 0.
    /// </summary>
    IEnumerator EnableAndDisableDamping(float time)
    {
        Camera.main.GetComponent<SmoothFollow>().rotationDamping = 5;
        yield return new WaitForSeconds(time);
        Camera.main.GetComponent<SmoothFollow>().rotationDamping = 0f;
    }

    public void Chip()
    {
        if (tutorial.activeInHierarchy)
        {
            tutorial.SetActive(false);
        }
        if (Camera.main)
            Camera.main.GetComponent<SmoothFollow>().target = data[index].ballTarget;
        GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetTrigger("GolfChip");
        // Freezing the bar here fixes the power that AddForceToBall reads.
        startFiller = false;
        // Started by name so that OnBallPot can stop it with StopCoroutine using the same name.
        StartCoroutine("PotFailCheck");
    }

    float fillerForceOffset = 0.1f;

    [ContextMenu("Add Force")]
    public void AddForceToBall()
    {
        // Below 0.3 the multiplier is 0.5, from 0.3 to 0.65 it is 1, and above 0.65 it is 1.2. For
        // example, with forwardForceValue 10, upwardForceValue 2 and a frozen fill of 0.8, the
        // impulse is forward times 12 plus up times 2.4.
        if (filler.fillAmount >= 0.3f && filler.fillAmount <= 0.65f)
        {
            fillerForceOffset = 1f;
        }
        else if (filler.fillAmount > 0.65f)
        {
            // maximum offset is 1.2
            fillerForceOffset = 1.2f;
        }
        else
        {
            fillerForceOffset = 0.5f;
        }

        data[index].golfBall.GetComponent<Rigidbody>().AddForce((data[index].golfBall.transform.forward * data[index].forwardForceValue + data[index].golfBall.transform.up * data[index].upwardForceValue) * fillerForceOffset, ForceMode.Impulse);
        // The camera then follows the CamTarget child found under the ball's parent.
        Camera.main.GetComponent<SmoothFollow>().target = data[index].golfBall.transform.parent.Find("CamTarget");
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.GOLFHITSOUND);
    }

    public void OnBallPot()
    {
        StopCoroutine("PotFailCheck");
        data[index].isPot = true;
        potText.text = onPotText[index];
        potTextOverlay.SetActive(true);
        Invoke("Disabletext", 2.5f);
        // index is incremented before the reset coroutine runs, so ResetPlayerPosition sees either
        // the next hole or the end of data.
        index++;
        StartCoroutine("ResetPlayerPosition");
    }

    IEnumerator ResetPlayerPosition()
    {
        yield return new WaitForSeconds(2.5f);
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        // After the last hole, the task completes as won and the coroutine stops before reading
        // data[index], which would be out of range.
        if (index >= data.Length)
        {
            player.GetComponent<Animator>().SetTrigger("GolfVictory");
            player.GetComponent<Animator>().SetBool("GolfPose", false);
            FindObjectOfType<QuestSystem>().TaskComplete(true);
            canvas.SetActive(false);
            yield break;
        }
        player.transform.position = data[index].playerPosition.position;
        player.transform.eulerAngles = data[index].playerPosition.eulerAngles;
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, true);
        filler.fillAmount = 0;
        startFiller = true;
        triesRemainingText.text = "Tries Remaining : " + data[index].triesRemaining;
        if (Camera.main)
        {
            Camera.main.GetComponent<SmoothFollow>().target = data[index].camTarget;
            StartCoroutine(EnableAndDisableDamping(2f));
        }
    }

    void Disabletext()
    {
        potTextOverlay.SetActive(false);
    }

    IEnumerator PotFailCheck()
    {
        yield return new WaitForSeconds(6);
        // A miss counts only if the hole was not potted within six seconds of the chip. The check
        // on index below 4 limits this to the first four holes.
        if (index < 4 && !data[index].isPot)
        {
            data[index].triesRemaining--;
            triesRemainingText.text = "Tries Remaining : " + data[index].triesRemaining;
            // At zero tries the task ends as lost and the ball is not reset.
            if (data[index].triesRemaining <= 0)
            {
                potText.text = onMissText[4];
                potTextOverlay.SetActive(true);
                Invoke("Disabletext", 2.5f);
                GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetBool("GolfPose", false);
                canvas.SetActive(false);
                FindObjectOfType<QuestSystem>().TaskComplete(false);
            }
            else
            {
                // Random.Range with ints excludes the upper bound, so this draws 0 to 3.
                int i = Random.Range(0, 4);
                potText.text = onMissText[i];
                potTextOverlay.SetActive(true);
                Invoke("Disabletext", 2.5f);
                yield return new WaitForSeconds(2.5f);
                // Clears the ball's velocity and restores its local pose from ballPosition before
                // the bar restarts.
                data[index].golfBall.GetComponent<Rigidbody>().velocity = Vector3.zero;
                data[index].golfBall.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                data[index].golfBall.transform.localPosition = data[index].ballPosition.transform.localPosition;
                data[index].golfBall.transform.localEulerAngles = data[index].ballPosition.transform.localEulerAngles;
                Camera.main.GetComponent<SmoothFollow>().target = data[index].camTarget;
                filler.fillAmount = 0;
                startFiller = true;
                SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, true);
            }
        }
    }
}
