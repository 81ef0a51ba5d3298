/*
 * Seats the player at the piano and opens the piano UI on Play_Piano, guarded by isPlayingPiano so
 * it starts once per sitting. EndPianoPlay closes the UI, triggers stoppiano, clears the flag and
 * hides the chair at once; it touches neither the objective nor the quest.
 */
using UnityEngine;

public class PlayPiano : MonoBehaviour {

    public Transform targetPosition;
    public GameObject Chair;
    bool isPlayingPiano;
	AudioSource sc;
	void Start ()
    {
        sc = gameObject.GetComponent<AudioSource>();
    }

    public void Play_Piano()
    {
        if (!isPlayingPiano)
        {
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("piano");
            // Position and rotation are copied so the player takes targetPosition's exact pose.
            GameObject.FindWithTag("Player").transform.position = targetPosition.position;
            GameObject.FindWithTag("Player").transform.localEulerAngles = targetPosition.localEulerAngles;
            Chair.SetActive(true);
            isPlayingPiano = true;
            PlayMusic();
        }
    }

    public void PlayMusic()
    {
        FindObjectOfType<MenuItemInteraction>().PianoUi.SetActive(true);
        Debug.Log("Active Piano UI");
    }

    public void EndPianoPlay()
    {
        FindObjectOfType<MenuItemInteraction>().PianoUi.SetActive(false);
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("stoppiano");
        isPlayingPiano = false;
        Chair.SetActive(false);
        Debug.Log("DeeActive Piano UI");
	}
}
