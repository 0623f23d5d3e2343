/*
 * Checks the first start and the path from the menu into play. A fresh ToMenu shows the menu at
 * level 1 with no loading window. Pressing play loads the summer scene paused behind a loading tip
 * until the tip is closed, after which the game window, its bars and the first quest, Find Home,
 * appear.
 */
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void StartsFromManagersToTheMenu()
        {
            Play.ToMenu();
            string screen = Play.Do("screen");
            Assert.Contains("scene Menu", screen);
            Assert.Contains("[WindowMenu]", screen);
            Assert.DoesNotContain("[WindowLoading]", screen);
            Assert.Contains("levelText: 1", screen);
            Assert.Contains("seasonProgressBar", screen);
            Assert.NotNull(Managers.playerManager);
            Assert.True(Managers.playerManager.gpScript.authEnd);
        }

        [Fact]
        public void PlayLoadsTheSummerSceneBehindTheLoadingTipThenResumes()
        {
            Play.ToMenu();
            Play.Do("click WindowMenu.BackClose", "wait 1");
            string loading = Play.Do("screen");
            // One second after play, the Main scene is loaded but paused under the loading window.
            Assert.Contains("scene Main (paused)", loading);
            Assert.Contains("[WindowLoading]", loading);
            Assert.Contains("curAdviceText: ", loading);

            // The quest is drawn at random frame by frame once 3 s have passed: it comes within seconds.
            Play.Do("click WindowLoading.BackClose", "wait 3");
            // Returns once a quest name is on screen.
            string game = Play.Poll("questName:");
            Assert.DoesNotContain("(paused)", game);
            Assert.Contains("[WindowGame]", game);
            Assert.Contains("healthBar", game);
            Assert.Contains("hungryBar", game);
            Assert.Contains("sleepBar", game);
            Assert.Contains("expBar", game);
            Assert.Contains("questName: Find Home", game);
        }
    }
}
