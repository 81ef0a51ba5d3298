// Stand-in for Unity's engine (AudioClip, AudioSource): not Unity's code, written from the game's calls.
// No sound is made: a source keeps its state, and a clip that is not looped stops after its length
// in game time (scaled by pitch).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        readonly float lengthValue;
        internal AudioClip(string name, float length) { this.name = name; lengthValue = length; }
        /// <summary>Seconds.</summary>
        public float length { get { return lengthValue; } }
    }

    public class AudioSource : Behaviour
    {
        float volumeValue = 1f;
        bool playing, awakePending;
        float position;
        internal readonly List<(AudioClip clip, float left)> oneShots = new List<(AudioClip, float)>();

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public float pitch { get; set; } = 1f;
        public bool playOnAwake { get; set; } = true;
        public float volume { get { return volumeValue; } set { volumeValue = Mathf.Clamp01(value); } }
        /// <summary>True from Play until Stop, until a clip that is not looped has played to its end,
        /// or until the source is disabled.</summary>
        public bool isPlaying { get { return playing; } }

        public void Play()
        {
            awakePending = false;
            if (!isActiveAndEnabled) { Debug.LogWarning("Can not play a disabled audio source"); return; }
            if (clip == null) return;
            playing = true; position = 0f;
        }
        public void Stop() { awakePending = false; playing = false; position = 0f; oneShots.Clear(); }
        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (!isActiveAndEnabled) { Debug.LogWarning("Can not play a disabled audio source"); return; }
            if (clip != null) oneShots.Add((clip, clip.length));
        }

        internal override void OnEnableInternal() { awakePending = playOnAwake; }
        internal override void OnDisableInternal() { awakePending = false; playing = false; position = 0f; oneShots.Clear(); }

        internal override void EngineUpdate(float dt)
        {
            if (awakePending) { awakePending = false; if (playOnAwake && clip != null) Play(); }
            float step = dt * Mathf.Abs(pitch);
            for (int i = oneShots.Count - 1; i >= 0; i--)
            {
                float left = oneShots[i].left - step;
                if (left <= 0f) oneShots.RemoveAt(i); else oneShots[i] = (oneShots[i].clip, left);
            }
            if (!playing) return;
            if (clip == null) { playing = false; position = 0f; return; }
            position += step;
            if (position < clip.length) return;
            if (loop && clip.length > 0f) position %= clip.length;
            else { playing = false; position = 0f; }
        }
    }
}
