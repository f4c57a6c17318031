// Part of the plain stand-in for the Unity engine (Unity is not rebuilt): audio, with only the members the game
// calls (Province: AudioSource.Play). No sound is made (the art and sounds are not here).
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Plays nothing, unlike Unity, which plays the source's clip.
        /// </summary>
        public void Play() { }
    }
}
