/*
 * Runs a sit-and-watch-TV task. Sit works only when TvTask's TvImage is active; otherwise it shows
 * a "Switch on Tv" hint for 3 seconds. When sitting works, the player is locked and moved to
 * finalposition, Stand runs 6 seconds later, and EndTask follows 2 seconds after that. EndTask
 * restores the CharacterController and completes the quest.
 */
using UnityEngine;

public class WatchTask : MonoBehaviour {
	bool dialog,isWatching;
	// Use this for initialization
	public Transform finalposition;
	void Start () 
	{
		isWatching = false;
	}


	public void Sit()
	{
		if (!isWatching && FindObjectOfType<TvTask>().TvImage.activeInHierarchy)
		{
			// The CharacterController is disabled before the player is moved, since an active one
			// can override a direct transform change.
			GameObject.FindWithTag ("Player").GetComponent<CharacterController> ().enabled = false;
			GameObject.FindWithTag ("Player").GetComponent<PlayerController>().isBusy=true;
			GameObject.FindWithTag ("Player").transform.position = finalposition.position;
			GameObject.FindWithTag ("Player").transform.localEulerAngles = finalposition.localEulerAngles;

			GameObject.FindWithTag ("Player").GetComponent<Animator> ().SetTrigger ("sit");
			// isWatching is never reset, so the player can sit only once.
			isWatching = true;
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
			Invoke ("Stand", 6);
		}
		else
		{
			// The dialog flag keeps repeated Sit calls from restarting the hint while it is
			// showing.
			if (!dialog) {
				SingletonForScripts<TutorialManager>.Instance.DialogBox(true,"Switch on Tv");
				dialog = true;
				Invoke ("resetDialog",3f);
			}
		}
	}
	public void Stand()
	{
		SingletonForScripts<ObjectiveManager>.Instance.NextObjective ();
        GameObject.FindWithTag ("Player").GetComponent<PlayerController>().isBusy=false;
        GameObject.FindWithTag ("Player").GetComponent<Animator> ().SetTrigger ("stand");
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, true);
        Invoke("EndTask", 2);
	}
	void resetDialog()
	{
		dialog = false;
		SingletonForScripts<TutorialManager>.Instance.DialogBox(false,"Switch on Tv");
	}
	public void EndTask()
	{
		// The CharacterController is enabled again only here, 2 seconds after the player stands
		// up.
		GameObject.FindWithTag ("Player").GetComponent<CharacterController> ().enabled = true;
		FindObjectOfType<QuestSystem>().TaskComplete();
	}
}
