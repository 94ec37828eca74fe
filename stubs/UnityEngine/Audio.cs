// Stands in for the Unity engine: AudioClip, AudioSource and AudioListener. No sound is made; they
// keep what they are told.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// Not Unity's API: the last clip played once, and the volume it was played at.
        /// </summary>
        public AudioClip lastOneShot { get; private set; }
        public float lastOneShotVolume { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            lastOneShot = clip;
            lastOneShotVolume = volumeScale;
        }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }
}
