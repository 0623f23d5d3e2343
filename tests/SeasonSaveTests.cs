/*
 * Drives the game through Play's text commands and checks the screen dumps and the Managers
 * objects for season change, winter freezing, buried and gold acorns, and saving. Turn and Walk
 * turn degrees and metres into timed stick holds, so each position in the tests is reached by dead
 * reckoning from a known start and heading. SleepInHouse and ToWinter chain entering a house,
 * sleeping and closing the loading window. Each test begins from Play.ToSummer, directly or
 * through ToWinter. Passing keepData: true reloads what the previous run saved, which is how the
 * save tests continue a game across a quit or pause.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
    // Seasons, winter, gold acorns, save and continue: from the player's commands.
    public class SeasonSaveTests
    {
        /// <summary>
        /// Formats with the invariant culture so numbers in commands always use a dot, for example
        /// 0.56 rather than 0,56 under a comma locale.
        /// </summary>
        static string N(float v) { return v.ToString(CultureInfo.InvariantCulture); }

        // Turns by degrees (right is positive) at a quarter of the stick: 75 degrees a second.
        static void Turn(float degrees)
        {
            // The sign of degrees only picks the stick direction. The hold is |degrees|/75 less
            // 0.04 s, so Turn(45) holds 0.56 s and Turn(-161.6) holds about 2.11 s to the left.
            Play.Do("axis Horizontal " + (degrees < 0 ? "-0.25" : "0.25"), "wait " + N(Math.Abs(degrees) / 75f - 0.04f), "axis Horizontal 0");
        }

        /// <summary>
        /// Holds full forward for metres/5 less 0.04 s, which is 5 m/s, then releases and waits 0.2
        /// s. Walk(4.47) holds about 0.85 s. The heading is left as it was, so each Walk continues
        /// along the last Turn.
        /// </summary>
        static void Walk(float metres)
        {
            Play.Do("axis Vertical 1", "wait " + N(metres / 5f - 0.04f), "axis Vertical 0", "wait 0.2");
        }

        // Sleeps on the nest; watches the ad if one is due; waits for the next scene's loading window.
        static void SleepInHouse()
        {
            Play.Do("click WindowGame.SpecialButton", "wait 7.5");
            // The ad window is not shown on every sleep, so the screen is read first and its
            // button is clicked only when it is there.
            if (Play.Do("screen").Contains("[WindowAd]")) Play.Do("click WindowAd.AdShowButton");
            Play.Do("wait 1");
        }

        /// <summary>
        /// From a fresh summer, 30 season minutes fill the summer bar, and sleeping on house A's
        /// nest then loads Winter. Closing the loading window resumes play inside house A.
        /// </summary>
        static void ToWinter()
        {
            Play.ToSummer();
            Play.Do("click WindowGame.SeasonProgressButton 30");
            Play.EnterHouse();
            Play.ToNest();
            SleepInHouse();
            Play.Do("click WindowLoading.BackClose", "wait 0.5");
        }

        /// <summary>
        /// Returns the menu's screen text followed by each clicked button's output, so callers can
        /// assert on both. With no buttons it is just the menu screen. The menu is always closed
        /// again, so the game window is back afterwards.
        /// </summary>
        static string Menu(params string[] buttons)
        {
            Play.Do("click WindowGame.MenuButton");
            string shown = Play.Do("screen");
            foreach (string b in buttons) shown += Play.Do("click WindowMenu." + b);
            Play.Do("click WindowMenu.BackClose");
            return shown;
        }

        static int Quests()
        {
            int count = 0;
            Transform t = Managers.questManager.transform;
            // Counts only the direct children of the quest manager's transform that carry an
            // IQuest. Nested objects are not searched.
            for (int i = 0; i < t.childCount; i++) if (t.GetChild(i).GetComponent<IQuest>() != null) count++;
            return count;
        }

        [Fact]
        public void SeasonBarFillsAndSleepingInAHouseWhenFullBringsTheOtherSeason()
        {
            Play.ToSummer();
            Play.Do("wait 31");
            float summer = Managers.seasonManager.curSeason_Cooldown_Mins;
            Assert.InRange(summer, 0.02f, 0.06f); // level 1 in summer: a twentieth of a minute per minute
            // 30 minutes fill the summer bar exactly, so the menu shows 1.00.
            Play.Do("click WindowGame.SeasonProgressButton 30");
            Assert.Contains("seasonProgressBar: 1.00", Menu());

            Play.EnterHouse();
            Play.ToNest();
            Play.Do("wait 3.5"); // the next quest after Find Home
            Assert.NotNull(Managers.questManager.questSpawner.curQuest);
            SleepInHouse();
            // Sleeping with a full bar loads Winter paused behind the loading tip. The summer
            // quest is dropped, and nextSeason already points back to summer.
            string loading = Play.Do("screen");
            Assert.Contains("scene Winter (paused)", loading);
            Assert.Contains("curAdviceText: In winter, under a pile of snow", loading);
            Assert.DoesNotContain("questName:", loading);
            Assert.Null(Managers.questManager.questSpawner.curQuest);
            Assert.Equal(SeasonManager.Season.SUMMER, Managers.seasonManager.nextSeason);

            // In winter at level 1 the bar runs nearly three times a minute per minute.
            Play.Do("click WindowLoading.BackClose", "wait 31");
            // After 31 s of winter, one quest has spawned.
            Assert.Equal(1, Quests());
            float winter = Managers.seasonManager.curSeason_Cooldown_Mins;
            Assert.InRange(winter, 1.4f, 3f);
            // The winter bar is the cooldown in minutes over 20, rounded to two places. A cooldown
            // of 2.0 shows 0.10.
            Assert.Contains("seasonProgressBar: " + N((float)Math.Round(winter / 20, 2)), Menu());

            // 20 more minutes fill the winter bar, so the next sleep loads the summer scene, Main.
            Play.Do("click WindowGame.SeasonProgressButton 20");
            Walk(3);
            SleepInHouse();
            Assert.Contains("scene Main (paused)", Play.Do("screen"));
            Play.Do("click WindowLoading.BackClose", "wait 0.5");
            // The return from winter completes this entry on the achievements list.
            Assert.Contains("siberian_squirrel (CgkImMuKmtgNEAIQIw): completed", Menu("AchievementsButton"));
        }

        [Fact]
        public void SleepingBeforeTheSeasonBarIsFullWakesInTheSameSeason()
        {
            Play.ToSummer();
            // 29 of the 30 summer minutes is one short of a full bar.
            Play.Do("click WindowGame.SeasonProgressButton 29");
            Play.EnterHouse();
            Play.ToNest();
            int sleep = Managers.playerManager.curSleep;
            SleepInHouse();
            Play.Do("wait 4");
            Assert.InRange(Managers.playerManager.curSleep, sleep + 25, sleep + 30); // slept in the house
            string woke = Play.Do("screen");
            // The trailing newline rules out "scene Main (paused)", so play resumed with no
            // loading window.
            Assert.Contains("scene Main\n", woke);
            Assert.DoesNotContain("[WindowLoading]", woke);
            Assert.Equal(SeasonManager.Season.SUMMER, Managers.seasonManager.curSeason);
        }

        [Fact]
        public void WinterColdWarmthSnowHeapsAndIceAcornsThatStayPicked()
        {
            ToWinter();
            Play.Do("click WindowGame.SpecialButton", "wait 0.2"); // out of house A at (6, 0, 0)
            FreezeStats freeze = Managers.playerManager.freezeStats;
            // Winter starts with full warmth, 100.
            Assert.Equal(100f, freeze.curFreeze);

            // The heap at (4, 0, -4) hides a berry.
            Turn(206.6f);
            // From (6, 0, 0), the heap at (4, 0, -4) is sqrt(2² + 4²) ≈ 4.47 m away.
            Walk(4.47f);
            Assert.Contains("specialButton: button", Play.Do("screen"));
            float before = freeze.curFreeze;
            Play.Do("click WindowGame.SpecialButton", "wait 0.5");
            Assert.Contains("actionProgressText: Digging", Play.Do("screen"));
            Assert.Equal(1, Managers.itemManager.curDigged);
            // Digging costs between 5 and 6 warmth.
            Assert.InRange(freeze.curFreeze, before - 6, before - 5);
            // Child 1 of the heap is the hidden item, made active by digging.
            Assert.True(GameObject.Find("SnowHeap1").transform.GetChild(1).gameObject.activeSelf);

            // The heap at (-8, 0, -8) hides an ice acorn: picked where it comes out.
            Play.Do("wait 2.5");
            Turn(45);
            // From (4, 0, -4) to (-8, 0, -8) is sqrt(12² + 4²) ≈ 12.65 m.
            Walk(12.65f);
            Play.Do("click WindowGame.SpecialButton", "wait 3");
            Assert.Equal(2, Managers.itemManager.curDigged);
            Assert.Equal(1, Managers.itemManager.curIceCorns);

            // Icy water at (0, 0, -8) once thirsty.
            Turn(-161.6f);
            Walk(7);
            // Waits up to 15 s for thirst to offer the drink button at the water.
            for (int i = 0; i < 15 && !Play.Do("screen").Contains("specialButton: button"); i++) Play.Do("wait 1");
            Assert.Contains("specialButton: button", Play.Do("screen"));
            before = freeze.curFreeze;
            Play.Do("click WindowGame.SpecialButton", "wait 0.1");
            Assert.Contains("actionProgressText: Drinking", Play.Do("screen"));
            // Drinking the icy water costs 10 to 11 warmth.
            Assert.InRange(freeze.curFreeze, before - 11, before - 10);
            Play.Do("wait 3");

            Assert.False(Managers.questManager.questHelpers[19].IsSatisfies()); // Get Warm
            // Waits at most 60 s for warmth to fall under 30, after which the Get Warm helper must
            // be satisfied.
            for (int i = 0; i < 60 && freeze.curFreeze >= 30; i++) Play.Do("wait 1");
            Assert.True(Managers.questManager.questHelpers[19].IsSatisfies());
            // Then waits up to 40 s more until warmth reaches 0. At 0 the bar reads 0.00 and
            // health lies between 1 and 95.
            for (int i = 0; i < 40 && freeze.curFreeze > 0; i++) Play.Do("wait 1");
            Play.Do("wait 2");
            Assert.Equal(0f, freeze.curFreeze);
            Assert.Contains("freezeBar: 0.00", Play.Do("screen"));
            Assert.InRange(Managers.playerManager.curHealth, 1, 95);

            // House B's entry at (-10, 0, 0): inside it warms.
            Turn(-138.4f);
            Walk(11);
            Play.Do("click WindowGame.SpecialButton", "wait 2");
            // Two seconds inside house B bring warmth back up into the 5 to 15 range.
            Assert.True(Managers.playerManager.insideHouse);
            Assert.InRange(freeze.curFreeze, 5f, 15f);
            Assert.Contains("iceCornAmountText:  1/20", Menu());

            // Quitting saves. ToMenu with keepData reloads the save, and play resumes in Winter
            // with the same dug count and ice acorns.
            Play.Do("quit");
            Play.ToMenu(keepData: true);
            Assert.Contains("iceCornAmountText:  1/20", Play.Do("screen"));
            Play.Do("click WindowMenu.BackClose", "wait 1", "click WindowLoading.BackClose", "wait 1");
            Assert.Equal("Winter", Managers.windowManager.levelName);
            // The third heap's item child stays inactive after the reload rather than showing
            // again.
            Assert.False(GameObject.Find("SnowHeap3").transform.GetChild(1).gameObject.activeSelf);
            Assert.Equal(2, Managers.itemManager.curDigged);
        }

        [Fact]
        public void GoldAcornsCountHideForGoodAndAllThirtyUnlockTheGoldSkin()
        {
            Play.ToSummer();
            Walk(19.5f); // to the first at (0, 0, 20)
            Assert.Equal(1, Managers.playerManager.curGoldCorns);
            // The picked acorn's object is deactivated.
            Assert.False(GameObject.Find("GoldCorns").transform.GetChild(0).gameObject.activeSelf);
            Assert.Contains("goldCornAmountText:  1/30", Menu());

            Play.Do("quit");
            Play.ToSummer(keepData: true);
            // After reloading the save, the first acorn is still hidden and the second is still in
            // place.
            Transform corns = GameObject.Find("GoldCorns").transform;
            Assert.False(corns.GetChild(0).gameObject.activeSelf);
            Assert.True(corns.GetChild(1).gameObject.activeSelf);

            // Round the 20 m ring, turning left at 5 m/s.
            Walk(19.5f);
            Turn(-90);
            // 25.2 s at 5 m/s covers 126 m, about the 2π × 20 ≈ 125.7 m circumference of the ring.
            // The small left stick bends the path into that circle.
            Play.Do("axis Horizontal -0.04775", "axis Vertical 1", "wait 25.2", "axis Vertical 0", "axis Horizontal 0");
            Assert.Equal(30, Managers.playerManager.curGoldCorns);
            // Holding all 30 gold acorns unlocks the gold skin in the purchaser's state.
            Assert.True(Managers.windowManager.windowStore.purchaser.skinsState["skin_gold"]);
            string menu = Menu("AchievementsButton");
            Assert.Contains("goldCornAmountText:  30/30", menu);
            Assert.Contains("gold_rush (CgkImMuKmtgNEAIQAg): completed", menu);

            // A save holding more gold acorns than the scene (as from another version of it) loads.
            Play.Do("quit");
            Play.ToMenu(keepData: true);
            // The loaded state array is given one more entry than GoldCorns has children. Loading
            // must still reach play, with acorn 29 hidden.
            Managers.playerManager.loadedData.goldCornsState = new bool[corns.childCount + 1];
            Play.Do("click WindowMenu.BackClose", "wait 1", "click WindowLoading.BackClose");
            Assert.False(GameObject.Find("GoldCorns").transform.GetChild(29).gameObject.activeSelf);
            // Returns once a quest name shows, which proves the scene runs after that load.
            Play.Poll("questName:");
        }

        // From the summer start: the acorn at (0, 0, 3) into house A's heap.
        static void AcornIntoHouseA()
        {
            Play.Do("wait 1.5");
            Walk(2.5f);
            Play.Do("click WindowGame.PickButton", "wait 0.5");
            Turn(104);
            Walk(8.6f);
            // SpecialButton enters house A, and PickButton then drops the carried acorn into its
            // heap.
            Play.Do("click WindowGame.SpecialButton", "wait 0.5", "click WindowGame.PickButton");
        }

        [Fact]
        public void QuitSavesAndANewStartContinuesTheSameGame()
        {
            Play.ToSummer();
            // 10 season minutes set the summer bar to 10/30 ≈ 0.33, which is checked again after
            // the reload.
            Play.Do("click WindowGame.SeasonProgressButton 10");
            AcornIntoHouseA();
            Play.Do("wait 4");
            // Language 1 is chosen so the reload can show the setting was kept.
            Play.Do("click WindowGame.MenuButton", "click WindowMenu.SettingsButton", "click WindowSettings.ChangeLanguageButton 1",
                "click WindowSettings.BackClose", "click WindowMenu.BackClose");
            PlayerManager player = Managers.playerManager;
            int quest = Managers.questManager.questSpawner.curQuestIndex, exp = player.curExp;
            // The one acorn filled house A's heap to 10.
            Assert.Equal(10, player.houses[0].curFood);

            Play.Do("quit");
            // Each save file must exist after the quit. The file name is the assert's message, so
            // a failure names the missing one.
            foreach (string file in new[] { "data.dat", "check.dat", "ManagersData.dat" }) Assert.True(File.Exists(Play.dataPath + file), file);
            Play.ToMenu(keepData: true);
            string menu = Play.Do("screen");
            Assert.Contains("cornAmountText:  x 10", menu);
            Assert.Contains("seasonProgressBar: 0.33", menu);
            Assert.Equal(1, Managers.windowManager.windowSettings.curLanguage);
            Assert.Contains("squirrel at (10.0, 20.0, 0.0)", Play.Do("click WindowMenu.BackClose", "wait 1", "screen")); // back in house A
            Assert.Equal(quest, Managers.questManager.questSpawner.curQuestIndex);
            Assert.Equal(exp, Managers.playerManager.curExp);
            Assert.True(Managers.playerManager.houses[0].playerVisited);
            Assert.Equal(7, Managers.windowManager.windowStore.curSkinSelected);
        }

        // On a phone the app in the background may be killed without a quit: its pause saves.
        [Fact]
        public void PauseSavesAndANewStartWithoutQuitContinues()
        {
            Play.ToSummer();
            AcornIntoHouseA();
            // "pause true" sends the game to the background with no quit, yet the next start still
            // has the 10 acorns.
            Play.Do("pause true");
            Play.ToMenu(keepData: true);
            Assert.Contains("cornAmountText:  x 10", Play.Do("screen"));
        }

        [Fact]
        public void ATamperedSaveIsRefusedAndTheGameStartsFresh()
        {
            Play.ToSummer();
            Play.Do("click WindowGame.SeasonProgressButton 10", "quit");
            byte[] data = File.ReadAllBytes(Play.dataPath + "data.dat");
            // Flipping the lowest bit of the second-to-last byte (0x41 becomes 0x40) changes
            // data.dat's content but not its length.
            data[data.Length - 2] ^= 1;
            File.WriteAllBytes(Play.dataPath + "data.dat", data);

            Play.Start(keepData: true);
            // The output of the first 2 s after the start carries the checksum log line.
            string start = Play.Do("wait 2");
            Assert.Contains("Check sum BAD", start);
            // A refused save is deleted and the player starts with no data, while ManagersData.dat
            // still restores the 0.33 season bar.
            Assert.False(File.Exists(Play.dataPath + "data.dat"));
            Assert.False(Managers.playerManager.haveData);
            Assert.Contains("seasonProgressBar: 0.33", Play.Do("screen")); // the managers' file is apart
        }
    }
}
