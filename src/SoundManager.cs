using UnityEngine;

/// <summary>
/// Persistent sound player keyed by GameManager.SoundState. The AudioSource on its own object
/// plays the music; sounds and the looped channel have a source each.
/// </summary>
public class SoundManager : SingeltonBase<SoundManager>
{
    public AudioSource soundSource;
    public AudioSource loopSource;
    /// <summary>
    /// One clip for each SoundState, in the enum's order.
    /// </summary>
    public AudioClip[] clips;

    void Start()
    {
        GetComponent<AudioSource>().mute = !UserPrefs.isMusic;
    }

    AudioClip Clip(GameManager.SoundState state)
    {
        int index = (int)state;
        return clips != null && index < clips.Length ? clips[index] : null;
    }

    public void PlaySound(GameManager.SoundState state)
    {
        if (!UserPrefs.isSound)
        {
            return;
        }
        soundSource.clip = Clip(state);
        soundSource.Play();
    }

    public void PlayLoopedSound(GameManager.SoundState state)
    {
        if (!UserPrefs.isSound)
        {
            return;
        }
        loopSource.clip = Clip(state);
        loopSource.loop = true;
        loopSource.Play();
    }

    /// <summary>
    /// Stops the looped channel.
    /// </summary>
    public void StopLoopedSound()
    {
        loopSource.Stop();
    }

    /// <summary>
    /// Stops the looped channel and any sound still playing, such as an engine started with
    /// PlaySound.
    /// </summary>
    public void StopSoundLoop()
    {
        soundSource.Stop();
        loopSource.Stop();
    }
}
