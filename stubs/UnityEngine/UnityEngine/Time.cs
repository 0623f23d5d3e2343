// Stand-in for UnityEngine.Time: simulated game time, frames of 1/30 s and fixed steps of 0.02 s.
namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        internal static float frameDelta = Host.FrameTime;
        internal static bool inFixed;
        static float _timeScale = 1f;

        // Scaled game time at the start of this frame.
        public static float time { get { return (float)now; } }

        // The frame's scaled time in Update; the fixed step in FixedUpdate.
        public static float deltaTime { get { return inFixed ? fixedDeltaTime : frameDelta; } }

        public static float fixedDeltaTime { get { return 0.02f; } }

        // 0 pauses game time, fixed steps and WaitForSeconds.
        public static float timeScale
        {
            get { return _timeScale; }
            set { _timeScale = value < 0 ? 0 : value; }
        }

        internal static void Clear()
        {
            now = 0;
            frameDelta = Host.FrameTime;
            inFixed = false;
            _timeScale = 1f;
        }
    }
}
