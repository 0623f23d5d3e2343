// Stand-in for UnityEngine.Screen, ScreenOrientation, QualitySettings, RenderSettings, Canvas and CanvasGroup: stored settings.
namespace UnityEngine
{
    public enum ScreenOrientation { LandscapeLeft = 3 }

    /// <summary>
    /// Width and height are fixed at 1920 by 1080 in this stub, while Unity reports the actual
    /// screen or window size.
    /// </summary>
    public static class Screen
    {
        // The game's window, in pixels.
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }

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
