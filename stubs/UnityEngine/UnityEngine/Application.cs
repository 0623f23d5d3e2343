// Stand-in for UnityEngine.Application: data path, platform, language, quit and links.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, LinuxPlayer = 13 }

    public enum SystemLanguage { Belarusian = 2, English = 10, Russian = 30, Ukrainian = 38 }

    public static class Application
    {
        // GAME_DATA_PATH, else "save/" under the current directory; always ends with a separator.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Directory.GetCurrentDirectory(), "save");
                if (!path.EndsWith(Path.DirectorySeparatorChar.ToString())) path += Path.DirectorySeparatorChar;
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static bool isEditor { get { return false; } }

        /// <summary>
        /// Always LinuxPlayer in this stub; Unity reports the platform it actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentCulture.TwoLetterISOLanguageName)
                {
                    case "ru": return SystemLanguage.Russian;
                    case "uk": return SystemLanguage.Ukrainian;
                    case "be": return SystemLanguage.Belarusian;
                    default: return SystemLanguage.English;
                }
            }
        }

        // Sends OnApplicationQuit to the scripts and ends the host loop.
        public static void Quit()
        {
            if (Host.quitRequested) return;
            Host.Broadcast("OnApplicationQuit");
            Host.quitRequested = true;
        }

        /// <summary>
        /// Only prints the link; Unity opens it with the system's handler.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
    }
}
