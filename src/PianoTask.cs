/*
 * Seats the player at the piano: PlayPiano busies the player, starts the piano animation, moves
 * them to targetPosition, shows the chair and opens the piano UI. EndPianoPlay reverses this once,
 * stops the audio, advances the objective and completes the quest task, hiding the chair after 1.5
 * seconds.
 */
using UnityEngine;

public class PianoTask : MonoBehaviour
{
    public Transform targetPosition;
    public GameObject Chair;
    bool isPlayingPiano;
    AudioSource sc;
    void Start()
    {
        sc = gameObject.GetComponent<AudioSource>();
    }
    public void PlayPiano()
    {
        // isPlayingPiano makes repeated calls while seated do nothing.
        if (!isPlayingPiano)
        {
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("piano");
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
    }

    public void EndPianoPlay()
    {
        // Back during the wait after the last key ends the play first; the wait then ends nothing.
        if (!isPlayingPiano)
        {
            return;
        }
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<MenuItemInteraction>().PianoUi.SetActive(false);
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("stoppiano");
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        isPlayingPiano = false;
        // The chair is hidden 1.5 seconds later rather than at once, while the stoppiano animation
        // runs.
        Invoke("hideseat", 1.5f);
        sc.Stop();
        FindObjectOfType<QuestSystem>().TaskComplete();
    }

    void hideseat()
    {
        Chair.SetActive(false);
    }
}
