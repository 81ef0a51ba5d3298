using System.Collections;
using System.Collections.Generic;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine;
using UnityEngine.UI;

/// <summary> 
/// This script is used for the feeding the baby mini game to controll what happens each level
/// </summary>
public class FeedBabyController : MonoBehaviour
{
    /// <summary>
    /// Runs the feeding game. The hand swings left and right, and tapping feed while it is inside a
    /// narrow band counts a feed. WinLoseCheck needs 3 feeds to win.
    /// </summary>
    [Header("This script is used for the feeding the baby mini game to\ncontroll what happens each level")]

    [Header("Fill in all fields Below")]
    public Animator babyAnime;
    public Transform feedingHand;
    public GameObject feedingCam;

    public Text scoreText;
    public CanvasGroup canvasGroup;

    // true if the player is currently feeding the baby
    private bool isFeeding;
    private bool callOnce = true;

    private GameObject Player;

    private int feedingScore;

    private void Start() 
    {
        // delay the start of the game so the player can watch the rabbit intro video
        this.Invoke("StartRound", 4f);

        // close the menu bar if it is open
        GameObject.FindGameObjectWithTag("MenuBar").transform.GetChild(0).gameObject.SetActive(false);

        Player = GameObject.FindGameObjectWithTag("Player");
        Player.GetComponent<PlayerController>().arrowMesh.SetActive(false);

        // turn the main cam off while the feeding cam is on
        if(SingletonForScripts<References>.Instance != null)
        {
            // The main camera stays off while this game runs and is turned back on in WinLose.
            // Both places skip the step if References is absent.
            SingletonForScripts<References>.Instance.mainCam.GetComponent<Camera>().enabled = false;
        }
    }

    // starts the moving of the hand
    private void StartRound()
    {
        MoveHand(true);

        // start the countdown timer
        GetComponent<Timer>().startTimer(50);

        // enable the canvas group
        canvasGroup.alpha = 1;
        canvasGroup.interactable = true;
        canvasGroup.blocksRaycasts = true;
    }

    // move the hand to start moving
    private void MoveHand(bool moveHand)
    {
        // Only true does anything. Passing false leaves the hand and isFeeding unchanged.
        if(moveHand == true)
        {
            // position the hand correctly
            feedingHand.localPosition = new Vector3(-0.13f, -0.073f, 0.2f);

            // set the hand moving using iTween
            iTween.MoveFrom(feedingHand.gameObject, iTween.Hash("x",0.15f, "time", 5f, "islocal", true, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));

            // tells the code the player is not feeding
            isFeeding = false;
        }
    }

    // checks if the player is allowed to feed the baby
    public void FeedBaby()
    {
        // check if the player is not currently feeding, then start feeding and set that they are feeding
        if (isFeeding == false)
        {
            // isFeeding is set before the coroutine starts, so extra taps are ignored until
            // MoveHand(true) clears it. That takes about 3.5 seconds after a hit and 1.3 seconds
            // after a miss.
            isFeeding = true;
            StartCoroutine(Feeding());
            
        }
    }

    // check if the player has fed the baby successfully
    private IEnumerator Feeding()
    {
        // A hit needs local X between -0.0039 and 0.043. That band is about 0.047 wide, out of a
        // swing from -0.13 to 0.15 (0.28).
        MoveHand(false);

        // check if the hand if between the two barriers, if it is feed the baby
        if (feedingHand.localPosition.x >= -0.0039f && feedingHand.localPosition.x <= 0.043f)
        {
            // play baby talking
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.BABYTALK);

            // move the hand to its feeding position
            iTween.MoveTo(feedingHand.gameObject, iTween.Hash("x", 0.021f, "y",-0.04f, "z", 0.42f, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none));
            // The wait matches the 0.5 second tween, so the eat animation starts when the hand
            // arrives.
            yield return new WaitForSeconds(0.5f);

            // play the feeding run on the baby
            babyAnime.SetTrigger("Eat");

            // move the hand back down
            iTween.MoveTo(feedingHand.gameObject, iTween.Hash("x", 0.021f, "y",-0.086f, "z", 0.2f, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none));
            // This wait is the cooldown after a successful feed.
            yield return new WaitForSeconds(3f);

            // resume feeding
            MoveHand(true);

            // add to score and update ui
            feedingScore++;
            // The score only rises after the 3 second wait, so a feed still running when the game
            // ends is not counted.
            scoreText.text = string.Format("Score: {0:00}",feedingScore);
        }
        // if they are missing the barrier
        else
        {
            // play baby crying
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.BABYCRYING);

            // move the hand to its feeding position
            iTween.MoveTo(feedingHand.gameObject, iTween.Hash("x", feedingHand.localPosition.x, "y",-0.04f, "z", 0.42f, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none));
            // The miss path keeps the hand's current X and only lifts and lowers it.
            yield return new WaitForSeconds(0.5f);

            // move the hand back down
            iTween.MoveTo(feedingHand.gameObject, iTween.Hash("x", feedingHand.localPosition.x, "y",-0.073f, "z", 0.2f, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none));
            yield return new WaitForSeconds(0.8f);

            // resume feeding
            MoveHand(true);
        }        
    }

    // checks if they have played well enough to complete the task
    private IEnumerator WinLose(bool win, float time = 2f)
    {
        // wait for the given time
        yield return new WaitForSeconds(time);

        // check the function will only run once
        if (callOnce == true)
        {
            // tell the code that it will only ever be called once
            callOnce = false;

            SingeltonBase<SoundManager>.Instance.StopSoundLoop();

            canvasGroup.alpha = 0;
            canvasGroup.interactable = false;

            if (win == true)
            {
                // complete the task
                FindObjectOfType<QuestSystem>().TaskComplete(true);
            }
            else
            {
                // complete the task
                FindObjectOfType<QuestSystem>().TaskComplete(false);
            }

            canvasGroup.alpha = 0;
            canvasGroup.interactable = false;
            canvasGroup.blocksRaycasts = false;

            // enable the main cam again
            if (SingletonForScripts<References>.Instance != null)
            {
                SingletonForScripts<References>.Instance.mainCam.GetComponent<Camera>().enabled = true;
            }

            feedingCam.SetActive(false);
        }
    }

    // when back btn on canvas is clicked
    public void OnBackBtnClick()
    {
        StartCoroutine(WinLose(false, 0f));
    }

    // check if the player has won or lost
    public void WinLoseCheck()
    {
        // 3 successful feeds are needed to win.
        if(feedingScore >= 3)
        {
            StartCoroutine(WinLose(true, 1f));
        }
        else
        {
            StartCoroutine(WinLose(false, 1f));
        }
    }
}
