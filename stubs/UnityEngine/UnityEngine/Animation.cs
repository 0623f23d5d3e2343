// Stand-in for UnityEngine.Animator, Animation, AnimationClip and ParticleSystem: playing state and parameters, nothing is shown.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; } = 1f;

        // Poses the object at time t: nothing to pose here.
        public void SampleAnimation(GameObject go, float time) { }
    }

    public class Animation : Behaviour
    {
        float startTime;
        bool playing;

        // The default clip: a blank one-second clip.
        public AnimationClip clip { get; } = new AnimationClip();

        // Plays the default clip once, for its length in game time.
        public bool Play()
        {
            startTime = Time.time;
            playing = true;
            return true;
        }

        public void Stop() { playing = false; }

        public bool isPlaying { get { return playing && Time.time - startTime < clip.length; } }
    }

    public class Animator : Behaviour
    {
        internal readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public float speed { get; set; } = 1f;

        public void SetBool(string name, bool value) { parameters[name] = value; }

        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }

        public void SetFloat(string name, float value) { parameters[name] = value; }

        // A trigger stays set: there is no state machine here to consume it.
        public void SetTrigger(string name) { parameters[name] = true; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }
    }
}
