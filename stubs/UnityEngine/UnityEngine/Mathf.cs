// Stand-in for UnityEngine.Mathf: the float helpers the scripts use.
namespace UnityEngine
{
    public static class Mathf
    {
        internal const float Deg2Rad = (float)(System.Math.PI / 180.0);
        internal const float Rad2Deg = (float)(180.0 / System.Math.PI);

        public static float Abs(float f) { return System.Math.Abs(f); }

        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public static int Clamp(int value, int min, int max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public static int Min(int a, int b) { return a < b ? a : b; }

        internal static float Clamp01(float value) { return Clamp(value, 0f, 1f); }

        // t is clamped to [0, 1] (an infinite t gives b).
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
    }
}
