/*
 * Plays piano key sounds. Keys 1–8 play clips 0–7 through Source, which Start mutes or unmutes
 * from the music setting. Every key press is also forwarded to a PlaySequence on the object named
 * Piano. BackButton stops the music through InteractionManager unless a PlaySequence exists whose
 * played count is not 4.
 */
using UnityEngine;

public class PianoManager : MonoBehaviour {

    // Use this for initialization
    public AudioSource Source;
    public AudioClip[] PianoNodes;
    void Start () {
        if (UserPrefs.isMusic)
        {
            Source.mute = false;

        }
        else
        {
            Source.mute = true;

        }
	}
	public void PlayPiano(int i)
    {
        // Key numbers are 1-based, so key 3 plays PianoNodes[2]; other values play nothing but are
        // still forwarded below.
        switch (i)
        {
            case 1:

                Source.PlayOneShot(PianoNodes[0]);
                break;
            case 2:

                Source.PlayOneShot(PianoNodes[1]);
                break;
            case 3:

                Source.PlayOneShot(PianoNodes[2]);
                break;
            case 4:

                Source.PlayOneShot(PianoNodes[3]);
                break;
            case 5:

                Source.PlayOneShot(PianoNodes[4]);
                break;
            case 6:

                Source.PlayOneShot(PianoNodes[5]);
                break;
            case 7:

                Source.PlayOneShot(PianoNodes[6]);
                break;
            case 8:

                Source.PlayOneShot(PianoNodes[7]);
                break;

        }
        // GameObject.Find runs on every call and needs an active object named Piano; when none
        // exists, Find returns null and the GetComponent call throws.
        if(GameObject.Find("Piano").GetComponent<PlaySequence>()!=null)
        {
                GameObject.Find("Piano").GetComponent<PlaySequence>().OnPianoKeyPlayed(i);
        }
    }

    public void BackButton()
    {
        if (GameObject.Find("Piano").GetComponent<PlaySequence>() != null)
        {
            // With a PlaySequence present, the music stops only when played equals exactly 4.
            if(GameObject.Find("Piano").GetComponent<PlaySequence>().played==4)
            {
                FindObjectOfType<InteractionManager>().StopMusic();
            }
        }
        else
        {
            // Without a PlaySequence, the back button always stops the music.
            FindObjectOfType<InteractionManager>().StopMusic();
        }
    }
}
