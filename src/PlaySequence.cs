/*
 * Runs a four-note piano quiz. Each call to OnPianoKeyPlayed scores the pressed key against the
 * expected one, then picks and shows a new random key. After the fourth press it shows the verdict
 * and ends the task two seconds later through PianoTask. Start sets the first expected key to 6.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlaySequence : MonoBehaviour {

	private int KeyToPlay;
	public int correct;
	public int played;
	public bool askedGrandpa;
	public Text Display;

	// Use this for initialization
	void Start () {
		correct = 0; played = 0;
		KeyToPlay = 6;
		askedGrandpa = false;
	}

	public void OnPianoKeyPlayed(int key)
    {
		// Presses are ignored while no object tagged KeyToPlay exists, and after four have been
		// played.
		if (GameObject.FindGameObjectWithTag("KeyToPlay"))
        {
			if (played < 4)
			{
				Display = GameObject.FindGameObjectWithTag("KeyToPlay").GetComponent<Text>();
				Display.text = string.Empty;

				if (key == KeyToPlay)
					correct++;
				played++;

				// int Random.Range excludes its upper bound, so the next key is 1 to 7.
				KeyToPlay = Random.Range(1, 8);
				DisplayKeyName(KeyToPlay);
				// On the fourth press the verdict overwrites the key name just shown. Only four
				// correct out of four gives Correct.
				if (played == 4)
				{
					if (correct == played)
						Display.text = "Correct";
					else
						Display.text = "Wrong";

					Invoke("EndTask", 2f);
				}
			}
		}
	}

	public void EndTask()
    {
		GetComponent<PianoTask>().EndPianoPlay();
    }

	// shows the name of the key to play
	private void DisplayKeyName(int key) {
		switch (key) {
		case 1:
			Display.text = ("C");
			break;

		case 2:
			Display.text = ("D");
			break;

		case 3:
			Display.text = ("E");
			break;

		case 4:
			Display.text = ("F");
			break;

		case 5:
			Display.text = ("G");
			break;

		case 6:
			Display.text = ("A");
			break;

		case 7:
			Display.text = ("B");
			break;

		case 8:
			Display.text = ("C'");
			break;
		}
	}
}
