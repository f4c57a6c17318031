// Part of the plain stand-in for the Unity engine (Unity is not rebuilt): audio, with only the members the game
// calls (Province: AudioSource.Play). No sound is made; a source plays for its clip's length.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>Length in seconds.</summary>
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        DateTime m_Until;

        public AudioClip clip { get; set; }

        public bool isPlaying { get { return DateTime.UtcNow < m_Until; } }

        public void Play()
        {
            if (!isActiveAndEnabled || clip == null) return;
            m_Until = DateTime.UtcNow.AddSeconds(clip.length);
        }

        public void Stop() { m_Until = DateTime.MinValue; }
    }
}
