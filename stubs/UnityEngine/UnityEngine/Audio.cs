// Stand-in for UnityEngine.AudioSource, AudioClip and AudioListener: clip and volumes, no sound.
namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        // Nothing is heard, and nothing asks what is playing.
        public void Play() { }

        public void Stop() { }

        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }
}
