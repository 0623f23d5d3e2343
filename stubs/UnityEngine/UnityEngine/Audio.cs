// Stand-in for UnityEngine.AudioSource, AudioClip and AudioListener: volumes and playing state, no sound.
namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }

    public class AudioSource : Behaviour
    {
        internal bool playing;
        internal AudioClip lastOneShot;

        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        public void Play() { playing = clip != null; }

        public void Stop() { playing = false; }

        public void PlayOneShot(AudioClip clip, float volumeScale) { lastOneShot = clip; }
    }
}
