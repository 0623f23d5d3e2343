// Stand-in for UnityEngine.Screen, Resolution, ScreenOrientation, QualitySettings, RenderSettings, Canvas and CanvasGroup: stored settings.
namespace UnityEngine
{
    public struct Resolution
    {
        public int width { get; internal set; }
        public int height { get; internal set; }
    }

    public enum ScreenOrientation { LandscapeLeft = 3 }

    public static class Screen
    {
        internal const int width = 1920, height = 1080;

        public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }

        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
    }

    public static class QualitySettings
    {
        public static float lodBias { get; set; } = 1f;
        public static int masterTextureLimit { get; set; }
    }

    public static class RenderSettings
    {
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
    }

    public class Canvas : Behaviour { }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }
}
