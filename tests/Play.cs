using System;
using System.IO;
using System.Reflection;
using System.Text;
using Player;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // Starts the game as the player does (its scenes, Managers) on a data folder of the test's own,
    // and drives it with the player's commands.
    public static class Play
    {
        public static string dataPath;

        public static void Start(bool keepData = false)
        {
            if (!keepData || dataPath == null)
            {
                dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
                Directory.CreateDirectory(dataPath);
            }
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", dataPath);
            // The store's controller is static in the game: a new process would start without it.
            foreach (string field in new[] { "m_StoreController", "m_StoreExtensionProvider" })
                typeof(Purchaser).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Game.Boot();
        }

        public static string Do(params string[] commands)
        {
            StringBuilder output = new StringBuilder();
            foreach (string command in commands) output.Append(Game.Do(command));
            return output.ToString();
        }

        public static void ToMenu(bool keepData = false)
        {
            Start(keepData);
            Do("wait 2");
        }

        // From the menu into the summer scene, past the loading window.
        public static void ToSummer(bool keepData = false)
        {
            ToMenu(keepData);
            Do("click WindowMenu.BackClose", "wait 1", "click WindowLoading.BackClose");
        }
    }
}
