/*
 * Runs a washing machine interaction. Without cloths, Wash shows a placement hint for 3 seconds,
 * and the show flag keeps it from being restarted while it is visible. With cloths and no wash
 * running, it plays the sound if enabled, triggers the player's animation, and after 3 seconds
 * advances the objective and completes the quest.
 */
using UnityEngine;

public class WashTask : MonoBehaviour {
	public bool hasCloths,Washing;
	bool show;
	public void Wash()
	{
		if (!hasCloths && !show) 
		{
			SingletonForScripts<TutorialManager>.Instance.DialogBox (true, "place Cloths in side Machine");
			show = true;
			Invoke ("HideShow", 3);
		}
		if (!Washing && hasCloths) 
		{
            if (UserPrefs.isSound)
            {
                GetComponent<AudioSource>().Play();
            }
            GameObject.FindWithTag ("Player").GetComponent<Animator> ().SetTrigger ("cooking");
			// Washing is never cleared in this class, so the wash can run only once.
			Washing = true;
			Invoke ("EndTask", 3);
		}
	}
    void HideShow()
	{
		show = false;
		SingletonForScripts<TutorialManager>.Instance.DialogBox (false, "place meat on bbq grill");
	}
	void EndTask()
	{
		SingletonForScripts<ObjectiveManager>.Instance.NextObjective ();
		FindObjectOfType<QuestSystem>().TaskComplete();
	}
}
