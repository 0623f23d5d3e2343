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

        // Runs the game half a second at a time until the screen shows `text` (15 s at most).
        public static string Poll(string text)
        {
            string screen = "";
            for (int i = 0; i < 30 && !screen.Contains(text); i++) screen = Do("wait 0.5", "screen");
            Assert.Contains(text, screen);
            return screen;
        }

        // From the menu into the summer scene, past the loading window.
        public static void ToSummer(bool keepData = false)
        {
            ToMenu(keepData);
            Do("click WindowMenu.BackClose", "wait 1", "click WindowLoading.BackClose");
        }

        // From the summer start: turns right to house A at (10, 0, 0) (turn "-1": left to house B at
        // (-10, 0, 0)), walks into its entry and enters it. Inside, the squirrel faces +z.
        public static void EnterHouse(string turn = "1")
        {
            Do("axis Horizontal " + turn, "wait 0.25", "axis Horizontal 0", "axis Vertical 1", "wait 1.7", "axis Vertical 0",
                "wait 0.2", "click WindowGame.SpecialButton", "wait 0.2");
            Assert.True(Managers.playerManager.insideHouse);
        }

        // Inside a house, from its entry: 3 m ahead onto the nest's place, where the special button offers sleep.
        public static void ToNest()
        {
            Do("axis Vertical 1", "wait 0.6", "axis Vertical 0", "wait 0.5");
        }
    }
}
