using System.Collections;
using System.Collections.Generic;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine;
using UnityEngine.UI;

/// <summary> 
/// This script is used for the guitar hero mini game to controll what happens each level
/// </summary>
public class GuitarHeroGame : MonoBehaviour
{
    /// <summary>
    /// Runs the three-lane strum game. Cords spawn on a repeating timer, and a cord scores when it
    /// reaches a raised blocker. WinLoseCheck counts 30 or more hits as a win.
    /// </summary>
    [Header("This script is used for the guitar hero mini game to\ncontroll what happens each level")]

    // sets the interval between spawning the cords
    public float cordSpawnDelay = 1f;

    [Header("Fill in all fields Below")]
    public GameObject cord;
    public GameObject cordDestroyEffect;

    // number of cords the player has hit
    private int guitarScore;

    public GameObject guitarBase;

    public Transform leftBlocker;
    public Transform midBlocker;
    public Transform rightBlocker;

    public GameObject completeGame;
    public GameObject tutorial;

    public Text scoreText;
    public CanvasGroup canvasGroup;

    private bool callOnce = true;

    private GameObject Player;

    private void Start() 
    {
        // delay the start of the game so the player can watch the rabbit intro video
        this.Invoke("StartGame", 4f);

        // close the menu bar if it is open and disable the click able arrow on the player
        GameObject.FindGameObjectWithTag("MenuBar").transform.GetChild(0).gameObject.SetActive(false);

        Player = GameObject.FindGameObjectWithTag("Player");
        Player.GetComponent<PlayerController>().arrowMesh.SetActive(false);

        // The sound manager volume drops to 0.3 for the game and is set back to 0.8 in WinLose.
        SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>().volume = 0.3f;
    }

    // start the countdown timer and start the spawning cords 
    private void StartGame()
    {
        // turn the complete game object on
        completeGame.SetActive(true);

        // start the timer and the cord spawning
        GetComponent<Timer>().startTimer(70);
        // InvokeRepeating reads cordSpawnDelay only once, here, so changing it later does not
        // alter the running spawn rate. The first cord appears 1 second after the game starts.
        InvokeRepeating("SpawnCord", 1f, cordSpawnDelay);

    }

    /// <summary>
    /// Only one blocker is raised at a time. If several strings are held, left wins over middle and
    /// middle wins over right.
    /// </summary>
    private void Update() 
    {
        // depending on which note is required, set the blocker accordingly
        if (CrossPlatformInputManager.GetButton("LeftString") == true)
        {
            // activate the colour blockers to hit the cords
            SetBlockers(true, false, false);
        }
        else if (CrossPlatformInputManager.GetButton("MiddleString") == true)
        {
            // activate the colour blockers to hit the cords
            SetBlockers(false, true, false);
        }
        else if (CrossPlatformInputManager.GetButton("RightString") == true)
        {
            // activate the colour blockers to hit the cords
            SetBlockers(false, false, true);
        }
        else
        {
            SetBlockers(false, false, false);
        }
    }

    // swtches the correct blocker on and off
    private void SetBlockers(bool left, bool mid, bool right)
    {
        // A lane is switched by its Y scale: 7 raises the blocker and 0.1 flattens it. X and Z
        // scale stay fixed.
        if(left == true)
        {
            leftBlocker.localScale = new Vector3(1.5f, 7f, 0.05f);
            midBlocker.localScale = new Vector3(1.5f, 0.1f, 0.05f);
            rightBlocker.localScale = new Vector3(1.5f, 0.1f, 0.05f);
        }
        else if(mid == true)
        {
            leftBlocker.localScale = new Vector3(1.5f, 0.1f, 0.05f);
            midBlocker.localScale = new Vector3(1.5f, 7f, 0.05f);
            rightBlocker.localScale = new Vector3(1.5f, 0.1f, 0.05f);
        }
        else if(right == true)
        {
            leftBlocker.localScale = new Vector3(1.5f, 0.1f, 0.05f);
            midBlocker.localScale = new Vector3(1.5f, 0.1f, 0.05f);
            rightBlocker.localScale = new Vector3(1.5f, 7f, 0.05f);
        }
        else
        {
            leftBlocker.localScale = new Vector3(1.5f, 0.1f, 0.05f);
            midBlocker.localScale = new Vector3(1.5f, 0.1f, 0.05f);
            rightBlocker.localScale = new Vector3(1.5f, 0.1f, 0.05f);
        }

        // Positions are rewritten on every call, and so every frame, so a moved blocker snaps back
        // into its lane.
        leftBlocker.localPosition = new Vector3(2.5f, 0f, 4.3f);
        midBlocker.localPosition = new Vector3(0.07f, 0f, 4.3f);
        rightBlocker.localPosition = new Vector3(-2.3f, 0f, 4.3f);
    }

    // spawn a cord that is a random colour
    private void SpawnCord()
    {
        // depending on the random num picked set the spawn position of the cord
        float cordPos = 0f;
        // The int overload excludes the upper bound, giving 0, 1 or 2.
        int cordNum = Random.Range(0, 3);

        if (cordNum == 0)
        {
            // Lane 0 uses the middle blocker's X, lane 1 the left (2.5) and lane 2 the right side.
            cordPos = 0.07f;
        }
        else if (cordNum == 1)
        {
            cordPos = 2.5f;
        }
        else if (cordNum == 2)
        {
            cordPos = -2.2f ;
        }

        // set the spawn position of the cord and instantiate it
        Vector3 spawnPos = new Vector3(cordPos, 0, -4f);

        // spawn the cords
        GameObject newCord = Instantiate(cord, spawnPos, Quaternion.identity);
        // After parenting, spawnPos is applied again as a local position. The cord therefore sits
        // relative to guitarBase, not at the world position used by Instantiate.
        newCord.transform.parent = guitarBase.transform;

        newCord.transform.localPosition = spawnPos;
        newCord.transform.localRotation = Quaternion.identity;
        // The scale is set after parenting so it is relative to guitarBase.
        newCord.transform.localScale = new Vector3(1, 3, 0.2f);

        // turn one of the cord visuals on
        newCord.transform.GetChild(Random.Range(0, newCord.transform.childCount)).gameObject.SetActive(true);
    }

    // adds one to the score and destory the cord
    public void AddScore(Collider other)
    {
        // remove the cords collider to stop it being hit again while it is destroying
        other.GetComponent<BoxCollider>().enabled = false;
        // The collider is switched off before scoring because Destroy only takes effect at the end
        // of the frame, and the same cord could otherwise score twice.
        guitarScore += 1;

        // The first hit hides the tutorial for good.
        tutorial.SetActive(false);

        PlayCordSound();

        // update the score text
        scoreText.text = string.Format("Score: {0:00}", guitarScore);

        // The effect is spawned at the cord's position before the cord is destroyed, tilted 270
        // degrees around X.
        Instantiate(cordDestroyEffect, other.transform.position, Quaternion.Euler(270f, 0f, 0f));
        Destroy(other.gameObject);

    }

    // play a random cord sound
    private void PlayCordSound()
    {
        // pick a numb
        int numb = Random.Range(0, 7);
        // depeding on the numb run the function
        if (numb == 0)
        {
            // Random.Range(0, 7) gives 0 to 6, one value for each of GUITAR1 to GUITAR7.
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.GUITAR1);
        }
        else if (numb == 1)
        {
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.GUITAR2);
        }
        else if(numb == 2)
        {
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.GUITAR3);
        }
        else if (numb == 3)
        {
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.GUITAR4);
        }
        else if(numb == 4)
        {
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.GUITAR5);
        }
        else if (numb == 5)
        {
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.GUITAR6);
        }
        else if (numb == 6)
        {
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.GUITAR7);
        }
    }

    // checks if they have played well enough to complete the task
    private IEnumerator WinLose(bool win, float time = 2f)
    {
        // wait for the given time
        yield return new WaitForSeconds(time);

        // The back button and WinLoseCheck can both start this coroutine. Whichever finishes its
        // wait first reports to the quest, and later calls do nothing. The back button waits 0
        // seconds, so it beats a pending 1 second check.
        if (callOnce == true)
        {
            // tell the code that it will only ever be called once
            callOnce = false;

            SingeltonBase<SoundManager>.Instance.StopSoundLoop();

            canvasGroup.alpha = 0;
            canvasGroup.interactable = false;

            // adjust the volumes
            SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>().volume = 0.8f;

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

            // set the complete game game object off
            completeGame.SetActive(false);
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
        // 30 hits are needed to win.
        if (guitarScore >= 30)
        {
            StartCoroutine(WinLose(true, 1f));
        }
        else
        {
            StartCoroutine(WinLose(false, 1f));
        }
    }
}
