// Stand-in for the Play Games plug-in's Logger: debug and error lines printed through the engine's log.
namespace GooglePlayGames.OurUtils
{
    public static class Logger
    {
        public static void d(string msg)
        {
            UnityEngine.Debug.Log(" [Play Games Plugin] DEBUG: " + msg);
        }

        internal static void e(string msg)
        {
            UnityEngine.Debug.Log(" [Play Games Plugin] ERROR: " + msg);
        }
    }
}
