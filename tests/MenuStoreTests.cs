/*
 * Drives the running game through Play's text commands (clicks, axes, keys, waits, quits and
 * screen dumps) and checks both the returned screen text and the managers' fields. Each test
 * begins with Play.ToSummer or Play.ToMenu, and a "quit" followed by a start with keepData: true
 * restarts on the saved files, which is how persistence is checked. The static helpers bring the
 * game into a known state from a fresh start, because they rely on the squirrel's start position
 * and on counters that begin at zero. Screen lines are matched as exact substrings, so label
 * spacing such as "cornAmountText:  x 40" is part of the check.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Tests
{
    // Menu, skins, settings, ads, analytics, cameras and loading tips, driven by the player's commands.
    // Tested elsewhere: the cinematic camera's keys and an acorn price within the player's house
    // (MendTests), a purchase for money (ServiceTests), a sleep before the ad is due (PlayerJobsTests).
    public class MenuStoreTests
    {
        /// <summary>
        /// Reads Managers.playerManager on every access instead of caching it, so after a restart
        /// it follows whatever the new start put there.
        /// </summary>
        static PlayerManager Player { get { return Managers.playerManager; } }

        [Fact]
        public void MenuOpensOverThePausedGameShowsTheCountsAndResumes()
        {
            Play.ToSummer();
            Play.Do("wait 1");
            // The walk input given while the menu is open checks the pause: the squirrel must
            // still be at the origin, while the same input after BackClose moves it.
            string menu = Play.Do("click WindowGame.MenuButton", "axis Vertical 1", "wait 1", "axis Vertical 0", "screen");
            Assert.Contains("scene Main (paused)", menu);
            Assert.Contains("squirrel at (0.0, 0.0, 0.0)", menu);
            Assert.Contains("[WindowMenu]", menu);
            Assert.DoesNotContain("[WindowGame]", menu);
            // A fresh summer start shows zero acorns, 0 of 30 gold and 0 of 20 ice acorns, level 1
            // and an empty season bar.
            Assert.Contains("cornAmountText:  x 0", menu);
            Assert.Contains("goldCornAmountText:  0/30", menu);
            Assert.Contains("iceCornAmountText:  0/20", menu);
            Assert.Contains("levelText: 1", menu);
            Assert.Contains("seasonProgressBar: 0.00", menu);
            Assert.Contains("curSeasonImage: summer", menu);
            Assert.Contains("nextSeasonImage: winter", menu);
            // The OpenUrlButton command echoes its argument as an OpenURL line in the returned
            // text, so that text is checked rather than a screen dump.
            Assert.Contains("OpenURL: https://example.org/game", Play.Do("click WindowMenu.OpenUrlButton https://example.org/game"));

            string game = Play.Do("click WindowMenu.BackClose", "axis Vertical 1", "wait 1", "axis Vertical 0", "screen");
            Assert.DoesNotContain("(paused)", game);
            Assert.Contains("[WindowGame]", game);
            Assert.DoesNotContain("[WindowMenu]", game);
            Assert.DoesNotContain("squirrel at (0.0, 0.0, 0.0)", game);
        }

        [Fact]
        public void QuitButtonSavesAndEndsAndTheMenuShowsTheSavedAcornsAfterARestart()
        {
            Play.ToSummer();
            // The rewarded ad before quitting makes the saved acorn count non-zero, so the 40 seen
            // after the restart can only come from the save file.
            Play.Do("click WindowGame.MenuButton", "click AdScript.RewardedAdShow", "click WindowMenu.QuitButton");
            Assert.True(Host.quitRequested);
            Assert.True(File.Exists(Play.dataPath + "data.dat"));

            Play.ToMenu(keepData: true);
            Assert.Contains("cornAmountText:  x 40", Play.Do("screen"));
        }

        // Enters house A, earns 100 acorns by the rewarded ad (the two houses keep 20 each), and opens the store.
        static void ToStoreWithFortyAcorns()
        {
            Play.ToSummer();
            Play.EnterHouse();
            Play.Do("click WindowGame.MenuButton", "click AdScript.RewardedAdShow", "click WindowMenu.SkinsButton");
            // The later steps depend on this 40: the storm skin's price of 30 fits, leaving 10.
            Assert.Equal(40, Player.totalCornAmount);
        }

        [Fact]
        public void SkinBoughtForAcornsAndSelectedMakesTheSquirrelRunFaster()
        {
            ToStoreWithFortyAcorns();
            string first = Play.Do("screen");
            Assert.Contains("skinImage: skin_pilot", first);
            Assert.Contains("skinDescription: Always dreamed of becoming a great master of aerobatics?", first);
            Assert.Contains("skinCornBuyText: 10", first);
            Assert.Contains("skin_ice", Play.Do("click WindowStore.NextSkinButton true", "screen"));

            // Six more presses from the ice skin land on skin_storm, priced at 30 and not yet
            // owned, so the buy button shows and the stock text does not.
            string storm = Play.Do("click WindowStore.NextSkinButton", "click WindowStore.NextSkinButton", "click WindowStore.NextSkinButton",
                "click WindowStore.NextSkinButton", "click WindowStore.NextSkinButton", "click WindowStore.NextSkinButton", "screen");
            Assert.Contains("skinImage: skin_storm", storm);
            Assert.Contains("skinCornBuyText: 30", storm);
            Assert.Contains("skinCornBuyButton: button\n", storm);
            Assert.DoesNotContain("inStockText", storm);

            // Buying takes the price once, 40 to 10, marks skin_storm as owned in
            // purchaser.skinsState and brings up the stock text.
            string bought = Play.Do("click WindowStore.SkinCornBuyButton", "screen");
            Assert.Equal(10, Player.totalCornAmount);
            Assert.Contains("cornAmountText:  x 10", bought);
            Assert.Contains("inStockText: IN STOCK", bought);
            Assert.True(Managers.windowManager.windowStore.purchaser.skinsState["skin_storm"]);

            Play.Do("click WindowStore.SkinSelectButton skin_storm", "click WindowStore.BackClose", "click WindowMenu.BackClose",
                "click WindowGame.SpecialButton", "wait 0.5");
            Assert.Equal(5, Managers.windowManager.windowStore.curSkinSelected);
            float z = Player.playerScript.transform.position.z;
            Play.Do("axis Vertical 1", "wait 1", "axis Vertical 0");
            // Traced: one second at the plain 5 m/s plus the storm's 3 gives 8 m, and the range of
            // 7.5 to 8.5 leaves room for acceleration and step timing.
            Assert.InRange(Player.playerScript.transform.position.z - z, 7.5f, 8.5f); // 5 m/s + 3

            // Back to the plain skin: the storm's speed comes off.
            Play.Do("click WindowGame.MenuButton", "click WindowMenu.SkinsButton", "click WindowStore.NextSkinButton",
                "click WindowStore.NextSkinButton", "click WindowStore.SkinSelectButton skin_simple");
            // Choosing skin_simple by name must take the bonus off again, back to the plain 5.
            Assert.Equal(5f, Player.playerMove.moveSpeed);
        }

        [Fact]
        public void SettingsSwitchLanguageAndSetTheirValuesAndSurviveARestart()
        {
            Play.ToSummer();
            // Waits up to 30 s for a quest, so that the questName line checked after the language
            // switch exists.
            for (int i = 0; i < 30 && Managers.questManager.questSpawner.curQuest == null; i++) Play.Do("wait 1");
            Play.Do("click WindowGame.MenuButton", "click WindowMenu.SettingsButton", "click WindowSettings.ChangeLanguageButton 1",
                "click WindowSettings.ChangeGraphicButton 2", "slide viewDistanceSlider 0.8", "slide uiScaleSlider 1", "slide soundSlider 0.25");
            // Every window text must come from row 1 of LanguageScript.windowTexts, so a text the
            // switch missed fails here.
            for (int i = 0; i < Managers.windowManager.windowsText.Length; i++)
                Assert.Equal(LanguageScript.windowTexts[1, i], Managers.windowManager.windowsText[i].text);
            // Observed results of the chosen settings: graphic 2 gives a texture limit of 2, view
            // distance 0.8 gives a fog end of 184, UI scale 1 gives a 1600 by 900 reference
            // resolution and sound 0.25 sets the listener volume.
            Assert.Equal(2, QualitySettings.masterTextureLimit);
            Assert.Equal(184f, RenderSettings.fogEndDistance, 3);
            Vector2 resolution = Managers.windowManager.windowSettings.canvasScaler.referenceResolution;
            Assert.Equal((1600f, 900f), (resolution.x, resolution.y));
            Assert.Equal(0.25f, AudioListener.volume);
            // The quest name must switch as well, looked up by the current quest's helpImageId.
            Assert.Contains("questName: " + LanguageScript.questNames[1, Managers.questManager.questSpawner.curQuest.helpImageId], Play.Do("click WindowSettings.BackClose", "click WindowMenu.BackClose", "screen"));

            Play.Do("quit");
            Play.ToMenu(keepData: true);
            // After the restart the settings window must show the saved choices, read back from
            // the save file and not from this session.
            string settings = Play.Do("click WindowMenu.SettingsButton", "screen");
            Assert.Contains("languageRussian: button (chosen)", settings);
            Assert.Contains("graphicLow: button (chosen)", settings);
            Assert.Contains("uiScaleSlider: slider 1.00", settings);
            Assert.Contains("soundSlider: slider 0.25", settings);
            Assert.Contains("viewDistanceSlider: slider 0.80", settings);
            Assert.Equal(LanguageScript.windowTexts[1, 17], Managers.windowManager.windowsText[17].text);
            // Switching back to language 0 must update the texts again; index 17 serves as a
            // sample.
            Assert.Contains("languageEnglish: button (chosen)", Play.Do("click WindowSettings.ChangeLanguageButton 0", "screen"));
            Assert.Equal(LanguageScript.windowTexts[0, 17], Managers.windowManager.windowsText[17].text);
        }

        // From the summer start: enters house A, waits until the ad is due (spawnInterval after the
        // level load), sleeps on the nest place.
        static string SleepWithTheAdDue()
        {
            Play.EnterHouse();
            Play.ToNest();
            // The 13 s wait brings the clock past the ad's spawnInterval; the 7 s after the press
            // give the sleep time to end and the ad window time to open.
            return Play.Do("wait 13", "click WindowGame.SpecialButton", "wait 7", "screen");
        }

        [Fact]
        public void SleepWithTheAdDueOpensTheAdWindowAndTheShownAdGivesHalfTheReward()
        {
            Play.ToSummer();
            string ad = SleepWithTheAdDue();
            Assert.Contains("[WindowAd]", ad);
            Assert.DoesNotContain("[WindowGame]", ad);
            // The countdown runs on real time, so 2:0 matches before a second has passed and 1:5x
            // matches once up to ten seconds have gone.
            Assert.Matches("adTime: (2:0|1:5[0-9])\n", ad); // 2 minutes on the clock
            int exp = Player.curExp;

            string game = Play.Do("click WindowAd.AdShowButton", "wait 1", "screen");
            Assert.Contains("[WindowGame]", game);
            Assert.DoesNotContain("[WindowAd]", game);
            Assert.False(Player.sleeping);
            // Traced: the shown ad gives half the rewarded ad's 100 acorns and 30 XP, that is 50
            // acorns and 15 XP, and totalCornForGame keeps the full 50.
            Assert.Equal(40, Player.totalCornAmount); // 50, of which the two houses keep 20 each
            Assert.Equal(exp + 15, Player.curExp);
            Assert.Equal(50, Player.totalCornForGame);
        }

        [Fact]
        public void AdCountdownEndingBringsTheGameBackWithoutAReward()
        {
            Play.ToSummer();
            // The countdown runs on the device clock (real time, 2 minutes): shortened to 2 s.
            Player.adScript.blockInterval = 2000;
            string ad = SleepWithTheAdDue();
            // With the 2 s interval the window shows 0:2 or 0:1 once the screen is taken.
            Assert.Matches("adTime: 0:[12]\n", ad);
            DateTime end = DateTime.Now.AddSeconds(10);
            while (Managers.windowManager.windowAdObject.activeSelf && DateTime.Now < end) Play.Do("wait 1");
            Assert.Contains("[WindowGame]", Play.Do("wait 1", "screen"));
            // The countdown ending gives nothing: the acorn count stays at its start value of 0.
            Assert.Equal(0, Player.totalCornAmount);
        }

        // Walks to the toadstool 12 m ahead and eats it: 10 damage, death with 5 health left.
        static string DieEatingTheToadstool()
        {
            // A long starvation would take minutes: the squirrel starts nearly dead.
            Player.curHealth = 5;
            // Traced: 2.4 s at 5 m/s is the 12 m to the toadstool, and its 10 damage is more than
            // the 5 health left.
            Play.Do("axis Vertical 1", "wait 2.4", "axis Vertical 0", "click WindowGame.EatButton");
            Assert.True(Player.isDead);
            // Seven seconds cover the death and the respawn, or the opening of the ad window.
            return Play.Do("wait 7", "screen");
        }

        [Fact]
        public void DeathBelowLevelToDeathAdsRespawnsWithoutAnAd()
        {
            Play.ToSummer();
            string screen = DieEatingTheToadstool();
            Assert.DoesNotContain("[WindowAd]", screen);
            Assert.False(Player.isDead);
            // A death below levelToDeathAds respawns at the origin with half health, 50 of 100,
            // and no ad.
            Assert.Contains("squirrel at (0.0, 0.0, 0.0) health 50/100", screen);
        }

        [Fact]
        public void DeathPastLevelToDeathAdsOpensTheAdWindow()
        {
            Play.ToSummer();
            // Levelling up would take long; the start's roll of adsCount (1-3) may leave the death ad off.
            Player.level = Player.levelToDeathAds;
            Player.adScript.isDeadAdEnabled = true;
            Assert.Contains("[WindowAd]", DieEatingTheToadstool());
            // Showing the ad from the death window must revive the squirrel and return to the game
            // window.
            string back = Play.Do("click WindowAd.AdShowButton", "wait 1", "screen");
            Assert.False(Player.isDead);
            Assert.Contains("[WindowGame]", back);
        }

        [Fact]
        public void RewardedAdInTheMenuGivesAcornsAndXpOncePerIntervalOnlyWithAHouse()
        {
            Play.ToMenu();
            // A fresh start in the menu offers no rewarded ad, since no game has been loaded yet.
            Assert.DoesNotContain("rewardedAdsButton", Play.Do("screen"));

            // BackClose from the start menu loads the game, WindowLoading.BackClose closes the
            // loading window, and the menu button then opens the menu inside the game.
            Play.Do("click WindowMenu.BackClose", "wait 1", "click WindowLoading.BackClose", "click WindowGame.MenuButton");
            Assert.Contains("rewardedAdsButton: button", Play.Do("screen"));
            string after = Play.Do("click AdScript.RewardedAdShow", "screen");
            // One view gives 100 acorns for the game, 40 of them shown as the player's count, and
            // 30 XP.
            Assert.Equal(100, Player.totalCornForGame);
            Assert.Equal(40, Player.totalCornAmount);
            Assert.Equal(30, Player.curExp);
            Assert.Contains("scene Main (paused)", after);
            Assert.Contains("cornAmountText:  x 40", after);
            // After a view the button is replaced by the interval text, and it stays hidden when
            // the menu is reopened.
            Assert.DoesNotContain("rewardedAdsButton", after);
            Assert.Contains("rewardedAdsText: Award-per-view ads is avaible every half an hour", after);
            Assert.DoesNotContain("rewardedAdsButton", Play.Do("click WindowMenu.BackClose", "wait 1", "click WindowGame.MenuButton", "screen"));
        }

        [Fact]
        public void AnalyticsCountsAreKeptAcrossStartsAndSentAfterTheSession()
        {
            Play.ToSummer();
            // The 61 s wait gives one whole playing minute before the quit, so minsGame is saved
            // as 1.
            Play.Do("click WindowGame.MenuButton", "click AdScript.RewardedAdShow", "click WindowMenu.BackClose", "wait 61", "quit");
            string file = Play.dataPath + "analyticsData.dat";
            Assert.Contains("\"adViews\":1", File.ReadAllText(file));

            Play.ToMenu(keepData: true);
            // A start and quit in the menu alone must keep the saved counts and not send them.
            Play.Do("quit");
            string kept = File.ReadAllText(file);
            Assert.Contains("\"adViews\":1", kept);
            Assert.Contains("\"minsGame\":1", kept);

            // A day goes by before the next start.
            long start = long.Parse(Regex.Match(kept, "\"startTimerValue\":(\\d+)").Groups[1].Value);
            File.WriteAllText(file, kept.Replace(start.ToString(), (start - TimeSpan.TicksPerDay).ToString()));
            Play.Start(keepData: true);
            string sent = Play.Do("wait 1");
            Assert.Contains("Analytics event 'Game data': Game time (mins) = 1, FPS Average = 30", sent);
            Assert.Contains("Ad views/Game time (min.) = 1", sent);
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void FollowCameraEasesBehindTheSquirrelAndSnapsIntoTheHouse()
        {
            Play.ToSummer();
            Transform camera = Player.orbitCamera.transform, target = Player.orbitCamera.target;
            // While the squirrel turns, the camera trails behind its target and the gap exceeds
            // 0.5; half a second after the turn it has eased back within 0.1.
            Play.Do("axis Horizontal 1", "wait 0.3");
            Assert.True(Vector3.Distance(camera.position, target.position) > 0.5f);
            Play.Do("axis Horizontal 0", "wait 0.5");
            Assert.True(Vector3.Distance(camera.position, target.position) < 0.1f);
            // Traced with 0.25 s of stick giving 90 degrees: 0.3 s turns the squirrel from +z
            // towards +x, which puts the camera behind it on the negative x side.
            Assert.True(camera.position.x < -4f);

            // 1.8 s at 5 m/s is 9 m to house A's entry, and the special button takes the squirrel
            // inside.
            Play.Do("axis Vertical 1", "wait 1.8", "axis Vertical 0", "click WindowGame.SpecialButton", "wait 0.5");
            Assert.True(Player.insideHouse);
            Assert.True(Vector3.Distance(camera.position, target.position) < 0.1f);
            // The camera snaps at once to the target inside the house, whose interior sits above
            // 20 in y.
            Assert.True(camera.position.y > 20f);
        }

        [Fact]
        public void LoadingTipsFollowTheQueueInTheChosenLanguageAcrossARestart()
        {
            Play.ToMenu();
            WindowLoading.Advice[] queue = Managers.windowManager.windowLoading.adviceQueue;
            string first = Play.Do("click WindowMenu.BackClose", "wait 1", "screen");
            // The first load shows the first tip in the queue; only the first 20 characters of its
            // text are compared.
            Assert.Contains("curAdviceImage: " + queue[0], first);
            Assert.Contains("curAdviceText: " + LanguageScript.adviceTexts[0, (int)queue[0]].Substring(0, 20), first);
            Play.Do("quit");

            Play.ToMenu(keepData: true);
            string second = Play.Do("click WindowMenu.SettingsButton", "click WindowSettings.ChangeLanguageButton 1", "click WindowSettings.BackClose",
                "click WindowMenu.BackClose", "wait 1", "screen");
            // After the restart the next tip, queue[1], is shown, so the queue position is saved,
            // and its text is taken from row 1 for the language chosen before the load.
            Assert.Contains("curAdviceImage: " + queue[1], second);
            Assert.Contains("curAdviceText: " + LanguageScript.adviceTexts[1, (int)queue[1]].Substring(0, 20), second);
        }
    }
}
