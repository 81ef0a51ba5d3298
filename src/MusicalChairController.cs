/*
 * Runs a musical-chairs minigame as a cycle of Invoke calls. Start records the two characters'
 * local positions, hides the player and the main camera, mutes the SoundManager source, starts a
 * 65-second Timer and schedules the first round after 4 seconds. StartRound plays music until
 * StopRound, which shows the sit button for one second. Sit inside that second scores and
 * schedules the next round after 6 seconds; otherwise DisableSitBtn seats the kid and schedules it
 * after 4. WinLoseCheck and OnBackBtnClick cancel every pending Invoke and run WinLose, which
 * reports the result to QuestSystem and restores the main camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Utility;
using UnityEngine.UI;

public class MusicalChairController : MonoBehaviour
{
	public AutoMoveAndRotate movingCharacters;
	public Transform babySitter;
	public Transform kidGirl;
	public GameObject sitBtn;
	public Text scoreText;
	public float moveSmoothing = 1f;
	public GameObject musicalChairCam;

	/// <summary>
	/// Starting local positions, restored by ResetCharacters at the start of every round.
	/// </summary>
	private Vector3 initailBabySitterTrans;
	private Vector3 initailkidGirlTrans;
	private bool moveBabySitter, moveKidGirl;
	private Animator babySitterAnimator;
	private Animator kidGirlAnimator;
	/// <summary>
	/// Lets the body of WinLose run once, even if both exit paths start it.
	/// </summary>
	bool callOnce = true;
	public CanvasGroup canvasGroup;
	int musicalChairScore = 0;
	GameObject Player;
	// Use this for initialization
	void Start ()
	{
		initailBabySitterTrans = babySitter.localPosition;
		initailkidGirlTrans = kidGirl.localPosition;
		babySitterAnimator = babySitter.GetComponent<Animator> ();
		kidGirlAnimator = kidGirl.GetComponent<Animator> ();
		Invoke ("StartRound", 4f);
		GetComponent<Timer>().startTimer(65);
		GameObject.FindGameObjectWithTag("MenuBar").transform.GetChild(0).gameObject.SetActive(false);
		Player = GameObject.FindGameObjectWithTag("Player");
		Player.GetComponent<PlayerController>().arrowMesh.SetActive(false);
		Player.SetActive(false);
		
		if (References.Instance != null)
			References.Instance.mainCam.GetComponent<Camera>().enabled = false;

		// Volume is set back to 1 only in OnBackBtnClick and WinLoseCheck.
		SoundManager.Instance.GetComponent<AudioSource>().volume = 0f;

		Invoke("ReActivePlayer", 20);
	}
	void ReActivePlayer()
	{
		Player.SetActive(true);
	}
	// Update is called once per frame
	void Update ()
	{
		if (moveBabySitter) {
			// Lerp with Time.deltaTime * moveSmoothing eases toward the local origin; at 60 fps
			// with moveSmoothing 1, each frame covers about 1/60 of the remaining distance.
			babySitter.localPosition = Vector3.Lerp (babySitter.localPosition, Vector3.zero, Time.deltaTime * moveSmoothing);
		}
		if (moveKidGirl) {
			kidGirl.localPosition = Vector3.Lerp (kidGirl.localPosition, Vector3.zero, Time.deltaTime * moveSmoothing);
		}
	}

	void StartRound ()
	{
		ResetCharacters ();
		StopOrMoveCharacters (true);

        SoundManager.Instance.PlayLoopedSound(GameManager.SoundState.DANCEMUSIC);
		// Both arguments are ints, so the integer Random.Range is used and the music lasts 5 to 11
		// whole seconds.
		Invoke ("StopRound", Random.Range (5, 12));
        canvasGroup.alpha = 1;
        canvasGroup.interactable = true;
        canvasGroup.blocksRaycasts = true;

    }

    void StopRound ()
    {
        SoundManager.Instance.StopLoopedSound();
		sitBtn.SetActive (true);
		// The player has one second to press the sit button before the kid takes the chair.
		Invoke ("DisableSitBtn", 1);

    }

	void DisableSitBtn ()
	{
		moveKidGirl = true;
		sitBtn.SetActive (false);
		StopOrMoveCharacters (false);
		kidGirlAnimator.SetBool ("Sit", true);
		kidGirl.GetChild(0).localPosition = new Vector3(0,0.15f,0.5f);
		Invoke ("StartRound", 4f);
	}

	void ResetCharacters ()
	{
		moveBabySitter = false;
		moveKidGirl = false;
		babySitter.localPosition = initailBabySitterTrans;
		kidGirl.localPosition = initailkidGirlTrans;
		babySitterAnimator.SetBool ("Walk", false);
		kidGirlAnimator.SetBool ("Walk", false);
		babySitterAnimator.SetBool ("Sit", false);
		kidGirlAnimator.SetBool ("Sit", false);
		babySitter.GetChild(0).localPosition = Vector3.zero;
		kidGirl.GetChild(0).localPosition = Vector3.zero;
	}

	void StopOrMoveCharacters (bool value)
	{
		movingCharacters.enabled = value;
		babySitterAnimator.SetBool ("Walk", value);
		kidGirlAnimator.SetBool ("Walk", value);
	}

	public void Sit ()
	{
		// Cancelling DisableSitBtn stops the kid from sitting in this round, and the StartRound it
		// would have queued is replaced by this 6-second one.
		CancelInvoke ("DisableSitBtn");
		Invoke ("StartRound", 6f);
		moveBabySitter = true;
		sitBtn.SetActive (false);
		StopOrMoveCharacters (false);
		babySitterAnimator.SetBool ("Sit", true);
		babySitter.GetChild(0).localPosition = new Vector3(0,0,0.5f);
		// One point per successful sit, shown with two digits, for example "Score: 03".
		musicalChairScore++;
		scoreText.text = string.Format ("Score: {0:00}", musicalChairScore);
	}
	IEnumerator WinLose(bool win, float time = 2)
	{
		yield return new WaitForSeconds(time);
        // This stop runs on every call, even when callOnce is already false.
        SoundManager.Instance.StopLoopedSound();
        if (callOnce)
        {
            callOnce = false;
            SoundManager.Instance.StopSoundLoop();
            canvasGroup.alpha = 0f;
            canvasGroup.interactable = false;
            if (win)
            {     
                    FindObjectOfType<QuestSystem>().TaskComplete(true);     
            }
            else
            {            
                    FindObjectOfType<QuestSystem>().TaskComplete(false);   
            }
            canvasGroup.alpha = 0f;
            canvasGroup.interactable = false;
            canvasGroup.blocksRaycasts = false;
            // Moves the babysitter's nested child object to layer 19.
            babySitter.GetChild(0).GetChild(1).gameObject.layer = 19;
            if (References.Instance != null)
                References.Instance.mainCam.GetComponent<Camera>().enabled = true;
            musicalChairCam.SetActive(false);
        }
    }
	public void OnBackBtnClick()
	{
		// CancelInvoke drops any pending StartRound, StopRound or DisableSitBtn so no round
		// restarts after exit; it drops ReActivePlayer too, so the player is shown here.
		CancelInvoke();
		ReActivePlayer();
		ResetCharacters();
		StopOrMoveCharacters(false);
		SoundManager.Instance.GetComponent<AudioSource>().volume = 1f;
		StartCoroutine(WinLose(false,0));
	}
	public void WinLoseCheck()
	{
		CancelInvoke();
		ResetCharacters();
		StopOrMoveCharacters(false);
		SoundManager.Instance.GetComponent<AudioSource>().volume = 1f;
		// Three or more successful sits count as a win.
		if (musicalChairScore >= 3)
		{
			StartCoroutine(WinLose(true, 1));
		}
		else
		{
			StartCoroutine(WinLose(false, 1));
		}
	}
}
