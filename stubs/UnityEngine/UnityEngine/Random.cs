// Stand-in for UnityEngine.Random: rolls from System.Random.
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random rng = new System.Random();

        // A value in [0, 1], both ends included.
        static float value01 { get { return rng.Next(0, (1 << 24) + 1) / (float)(1 << 24); } }

        // Integer roll: max excluded (min when max <= min).
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }

        // Float roll: both ends included.
        public static float Range(float min, float max) { return min + (max - min) * value01; }

        public static Vector2 insideUnitCircle
        {
            get
            {
                while (true)
                {
                    Vector2 p = new Vector2(value01 * 2f - 1f, value01 * 2f - 1f);
                    if (p.x * p.x + p.y * p.y <= 1f) return p;
                }
            }
        }
    }
}
