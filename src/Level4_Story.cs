/*
 * Plays the TV story cutscene. Start disables the TV on/off feature, hides the minimap and HUD,
 * moves the camera to camera1 and plays the TV sound. At 4.5 s hideTargets runs. At 5 s init turns
 * the TV off, blocks the player and sets off the dad's Stand trigger. End, 5 s after init,
 * restores the camera, HUD and minimap, frees the player and completes the task.
 */
using UnityEngine;

public class Level4_Story : MonoBehaviour
{
	public GameObject dad;
	public GameObject tv;
	public Transform camera1;
	GameObject hud;
	void Start()
	{
		FindObjectOfType<TvTask>().DisableTurnOnOffFeature();
		SingletonForScripts<References>.Instance.ShoHideMiniMap(false);
		hud = GameObject.Find("GamePlayUI");
		hud.SetActive(false);
		
		FindObjectOfType<SmoothFollow>().protectFromWall.enableYaxis = false;
		FindObjectOfType<SmoothFollow>().target = camera1;
		Invoke("init",5f);
		Invoke("hideTargets",4.5f);
		SoundManager.Instance.PlaySound (GameManager.SoundState.TVPLAYING);
	}
	void hideTargets()
	{
		GetComponent<LevelTargets>().DisableTarget();
	}


	void init ()
	{

		SoundManager.Instance.StopSoundLoop ();
		FindObjectOfType<PlayerController>().isBusy = true;
		tv.SetActive(false);
		dad.GetComponent<Animator>().SetTrigger("Stand");
		SoundManager.Instance.PlaySound (GameManager.SoundState.TVOFF);
		Invoke("End",5);
	}

	void End()
	{		
		FindObjectOfType<SmoothFollow>().protectFromWall.enableYaxis = true;
		FindObjectOfType<SmoothFollow>().target = GameObject.Find("CameraFollow").transform;
		SingletonForScripts<References>.Instance.ShoHideMiniMap(true);
		hud.SetActive(true);
		// Fires the Stand trigger a second time, after the one set in init.
		dad.GetComponent<Animator>().SetTrigger("Stand");
		FindObjectOfType<PlayerController>().isBusy = false;
		FindObjectOfType<QuestSystem>().TaskComplete(true);
	}
}
