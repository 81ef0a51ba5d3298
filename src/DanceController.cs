using System.Collections;
using System.Collections.Generic;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine;
using UnityEngine.UI;

/// <summary> 
/// This script is used for the play with baby stage to controll what happens during the play with baby stage
/// </summary>
public class DanceController : MonoBehaviour
{
    /// <summary>
    /// Runs the dance game. Five moves are shown one after another, and the first press after each
    /// is scored against it. 3 right answers win.
    /// </summary>
    [Header("This script is used for the play with baby stage to\ncontroll what happens during the play with baby stage")]

    [Header("Fill in all fields Below")]
    public Transform babySitter;
    public Animator kidBoy;
    public Animator kidGirl;
    public GameObject danceInstructionDailog;
    public Text danceInstructionText;
    public GameObject danceCam;

    public CanvasGroup canvasGroup;

    public GameObject rightWrongDailog;
    public Text rightWrongText;

    private GameObject Player;

    private int danceScore;

    // used to trigger animations on the playwithbaby model
    private Animator babySitterAnime;

    // true from the player's dance until the next move is shown, and before the first
    private bool isDancing = true;

    // stores what dance the player should do
    private int danceNumb;
    private int totalNumberOfMoves;

    private bool callOnce = true;

    private void Start() 
    {
        // disable the player and main cam
        Player = GameObject.FindGameObjectWithTag("Player");
        Player.GetComponent<PlayerController>().arrowMesh.SetActive(false);
        // The player object is hidden while the scene starts and is shown again by ReActivePlayer
        // after 10 seconds.
        Player.SetActive(false);

        // close the menu bar if it is open
        GameObject.FindGameObjectWithTag("MenuBar").transform.GetChild(0).gameObject.SetActive(false);

        if (SingletonForScripts<References>.Instance != null)
        {
            SingletonForScripts<References>.Instance.mainCam.GetComponent<Camera>().enabled = false;
        }

        babySitterAnime = babySitter.GetComponent<Animator>();

        // delay the start of the game so the player can watch the rabbit intro video
        this.Invoke("StartLevel", 4f);
        this.Invoke("ReActivePlayer", 10f);
    }

    // reactivates the player after 10 seconds to allow them to sit still
    private void ReActivePlayer()
    {
        Player.SetActive(true);
    }

    /// <summary>
    /// Dance input is ignored while isDancing is true, and only StartDance clears it.
    /// </summary>
    private void Update() 
    {
        // if the player is not currently dancing
        if (isDancing == false)
        {
            // depending on the button click that animations will play
            if (CrossPlatformInputManager.GetButtonDown("Flip"))
            {
                // These numbers must match danceNumb in SetDanceMove: 0 is Flip, 1 is Spin and 2
                // is Jump.
                DoTheDance("Flip", 0);
            }
            else if (CrossPlatformInputManager.GetButtonDown("Spin"))
            {
                DoTheDance("Spin", 1);
            }
            else if (CrossPlatformInputManager.GetButtonDown("Jump"))
            {
                DoTheDance("Jump", 2);
            }
        }
    }

    // used to make the player dance and play music
    private void DoTheDance(string animeString, int inputNumb)
    {
        // The trigger names must match the babysitter's animator parameters.
        babySitterAnime.SetTrigger(animeString);

        // set the indicator
        SetRightWrong(inputNumb);

        // set the the player is currently dancing
        isDancing = true;

        // play the music
        SingeltonBase<SoundManager>.Instance.PlayLoopedSound(GameManager.SoundState.DANCEMUSIC);
    }

    // add a delay before starting the game
    private void StartLevel()
    {
        // set the ui and trigger the dance sequence
        canvasGroup.alpha = 1;
        canvasGroup.interactable = true;
        canvasGroup.blocksRaycasts = true;

        // start the dance after 2 seconds
        Invoke("StartDance", 2f);
    }
    
    // set the dance indicator ui
    private void StartDance()
    {
        // start the dance
        SetDanceMove();
        isDancing = false;

        // count the total number of moves that has happened
        totalNumberOfMoves++;
    }

    // set the kids animation and ui to alert the player if they were wrong or right
    private void SetRightWrong(int inputNumb)
    {
        // A right answer makes both kids clap and adds one point. A wrong answer makes both cry.
        if(danceNumb == inputNumb)
        {
            rightWrongText.text = "Right";

            // set the kids anime to clap hands
            kidBoy.SetTrigger("Clap");
            kidGirl.SetTrigger("Clap");

            // add to dance score 
            danceScore++;
        }
        else
        {
            rightWrongText.text = "Wrong";

            // set the kids anime to cry
            kidBoy.SetTrigger("Cry");
            kidGirl.SetTrigger("Cry");
        }

        // turn the right wrong dailog on
        rightWrongDailog.SetActive(true);

        // turn off dailog after 3 seconds
        Invoke("DiableRightWrongDailog", 3f);
    }
    
    // turn rightwrong dailog off
    private void DiableRightWrongDailog()
    {
        rightWrongDailog.SetActive(false);
    }

    /// <summary>
    /// Random.Range(0, 3) picks 0, 1 or 2. The instruction text is hidden again after 3 seconds.
    /// </summary>
    private void SetDanceMove()
    {
        // pick a number between 0 and 2 and depending on that number set the correct instruction move
        danceNumb = Random.Range(0, 3);

        if(danceNumb == 0)
        {
            danceInstructionText.text = "Flip";
        }
        else if (danceNumb == 1)
        {
            danceInstructionText.text = "Spin";
        }
        else if(danceNumb == 2)
        {
            danceInstructionText.text = "Jump"; 
        }

        // turn the instructions panellete
        danceInstructionDailog.SetActive(true);

        // turn off dailog after 3 seconds
        Invoke("DiableDanceDailog", 3f);
    }

    // turn the dance instructions dailog off
    private void DiableDanceDailog()
    {
        danceInstructionDailog.SetActive(false);
    }

    // stops the music and shows the next move, which lets the player dance again
    public void EndDance()
    {
        SingeltonBase<SoundManager>.Instance.StopLoopedSound();

        // check if the babysitter has danced less than the number of moves
        if (totalNumberOfMoves < 5)
        {
            // delay dance by 2 seconds
            Invoke("StartDance", 2f);
        }
        else
        {
            // totalNumberOfMoves is counted in StartDance, so the result is checked once the fifth
            // shown move has been danced.
            WinLoseCheck();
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

            // callOnce lets only the first of the back button and WinLoseCheck report to the
            // quest.
            SingeltonBase<SoundManager>.Instance.StopSoundLoop();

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

            // move the babysitter's child to layer 19
            babySitter.GetChild(1).gameObject.layer = 19;

            // enable the main cam again
            if (SingletonForScripts<References>.Instance != null)
            {
                // This undoes the camera switch made in Start, skipped when References is absent.
                SingletonForScripts<References>.Instance.mainCam.GetComponent<Camera>().enabled = true;
            }

            // disable gameobject
            danceCam.SetActive(false);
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
        // At least 3 of the 5 moves must be copied correctly to win.
        if(danceScore >= 3)
        {
            StartCoroutine(WinLose(true, 1f));
        }
        else
        {
            StartCoroutine(WinLose(false, 1f));
        }
    }
}
