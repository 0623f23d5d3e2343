using System;
using System.Globalization;
using UnityEngine;
using Xunit;

namespace Tests
{
    // The squirrel's own jobs in the summer scene, from the player's commands: move, jump, climb,
    // glide; gather; eat; drink; houses and nests; sleep; needs and death; level up.
    // No interstitial is due in these tests: AdScript marks one due only after spawnInterval (15 s)
    // of play since the level loaded, and shows it after a sleep (or a death from level 2 on), so
    // every sleep here starts within the first few seconds of play, and deaths happen at level 1.
    public class PlayerJobsTests
    {
        static PlayerManager Pm { get { return Managers.playerManager; } }
        static WindowGame Game { get { return Managers.windowManager.windowGame; } }
        static Transform Squirrel { get { return Pm.playerScript.transform; } }
        static Vector3 At { get { return Squirrel.position; } }

        static string F(float v) { return v.ToString("0.###", CultureInfo.InvariantCulture); }

        // Turns with the stick (hard, then gently) until the squirrel faces the point.
        static void Face(float x, float z)
        {
            for (int i = 0; i < 80; i++)
            {
                Vector3 p = At;
                float want = (float)(Math.Atan2(x - p.x, z - p.z) * 180 / Math.PI);
                float d = ((want - Squirrel.eulerAngles.y) % 360 + 540) % 360 - 180;
                if (Math.Abs(d) < 2) return;
                Play.Do("axis Horizontal " + F(Math.Abs(d) > 12 ? Math.Sign(d) : Math.Sign(d) * 0.25f), "axis Horizontal 0");
            }
        }

        // Walks there in legs of at most 5 m, aiming again before each.
        static void GoTo(float x, float z)
        {
            for (int i = 0; i < 20; i++)
            {
                Vector3 p = At;
                float d = (float)Math.Sqrt((x - p.x) * (x - p.x) + (z - p.z) * (z - p.z));
                if (d < 0.3f) return;
                Face(x, z);
                Play.Do("axis Vertical 1", "wait " + F(Math.Min(d, 5f) / 5f - 1f / 30f), "axis Vertical 0");
            }
        }

        static void WaitFor(Func<bool> done, int seconds)
        {
            for (int i = 0; i < seconds * 5 && !done(); i++) Play.Do("wait 0.2");
            Assert.True(done());
        }

        // From the start, into house A's entry trigger at (10, 0, 0); the special button offers Enter.
        static void ToHouseDoor()
        {
            GoTo(7.2f, 0.5f);
            Assert.Contains("specialButton: button", Play.Do("screen"));
        }

        static void Enter()
        {
            Assert.Equal(WindowManager.SpecialButtonState.DISABLE, Managers.windowManager.specialButtonState);
            Play.Do("click WindowGame.SpecialButton");
            Assert.True(Pm.insideHouse);
        }

        static void PickAcorn()
        {
            GoTo(0, 2.3f);
            WaitFor(() => Pm.playerScript.items.Count > 0, 2); // items show about 1.5 s after the load
            Assert.Contains("pickButton: button\n", Play.Do("screen"));
            Play.Do("click WindowGame.PickButton");
            Assert.True(Pm.playerScript.picked);
            Assert.Equal(ItemScript.ItemResource.CORN, Pm.playerScript.pickedItem.itemId);
            Assert.Contains("pickButton: button\n", Play.Do("screen")); // carrying, it puts the acorn down
        }

        [Fact]
        public void WalksTurnsJumpsAndGlides()
        {
            Play.ToSummer();
            Play.Do("axis Vertical 1", "wait 0.5", "axis Vertical 0");
            Assert.InRange(At.z, 2.5f, 3.5f);
            Assert.Equal(0f, At.x, 2);
            Play.Do("axis Horizontal -1", "wait 0.25", "axis Horizontal 0");
            Assert.InRange(Squirrel.eulerAngles.y, 258f, 282f);
            Play.Do("axis Vertical 1", "wait 0.4", "axis Vertical 0");
            Assert.True(At.x < -1.5f);

            Play.Do("click WindowGame.JumpButton", "wait 0.2");
            Assert.True(At.y > 2f);
            Assert.False(Pm.playerMove.hitGround);
            Play.Do("wait 1");
            Assert.Equal(0f, At.y, 0);
            Assert.True(Pm.playerMove.hitGround);

            // A glide: jump while running, open the wings at the top, land a good way on.
            Play.Do("axis Vertical 1", "click WindowGame.JumpButton", "wait 0.2", "click PlayerMove.OpenWings");
            Assert.True(Pm.playerMove.wingsObj.activeSelf);
            Assert.True(Pm.achieveScript.flyTimeStarted); // FLY_START
            float x = At.x;
            Play.Do("wait 0.3");
            Assert.True(At.y > 0.5f);
            Play.Do("wait 0.6", "axis Vertical 0");
            Assert.True(Pm.playerMove.hitGround);
            Assert.False(Pm.playerMove.wingsObj.activeSelf);
            Assert.False(Pm.achieveScript.flyTimeStarted); // FLY_END
            Assert.Equal(100f, Pm.achieveScript.achieves["CgkImMuKmtgNEAIQAQ"].percentCompleted); // glided 5 m or more
            Assert.True(x - At.x > 5f);
        }

        [Fact]
        public void WingsOpenOnlyInTheAir()
        {
            Play.ToSummer();
            Play.Do("click PlayerMove.OpenWings", "wait 0.2");
            Assert.False(Pm.playerMove.wingsObj.activeSelf);
            Assert.False(Pm.achieveScript.flyTimeStarted);
        }

        [Fact]
        public void TheTrunkStopsTheSquirrelAndAJumpAtItClimbs()
        {
            Play.ToSummer();
            GoTo(0, 8.2f);
            Face(5, 8.2f);
            // The trunk (layer 14, 1 m thick at (5, 0, 8)) stops a walk at its face, on the ground.
            Play.Do("axis Vertical 1", "wait 1");
            Assert.InRange(At.x, 3.95f, 4.25f);
            Assert.Equal(0f, At.y, 0);
            Assert.False(Pm.playerMove.treeClimbEnabled);

            // Jumping at it, the probes turn the squirrel onto the bark; holding forward climbs.
            Play.Do("click WindowGame.JumpButton", "wait 0.8");
            Assert.True(Pm.playerMove.treeClimbEnabled);
            Assert.True(Squirrel.up.x < -0.9f);
            float y = At.y;
            Play.Do("wait 0.4");
            Assert.True(At.y > y + 1.5f);
            Play.Do("axis Vertical 0", "wait 0.5");
            y = At.y;
            Play.Do("wait 1");
            Assert.Equal(y, At.y, 1);
            Assert.True(Pm.playerMove.treeClimbEnabled);
        }

        [Fact]
        public void CarriesAnAcornIntoTheHouseHeap()
        {
            Play.ToSummer();
            PickAcorn();
            GameObject acorn = Pm.playerScript.pickedItemObj;
            Assert.Equal("SlotToPick", acorn.transform.parent.name);
            // Outside, a second press drops it on the ground where the squirrel stands.
            Play.Do("click WindowGame.PickButton");
            Assert.False(Pm.playerScript.picked);
            Assert.Equal("SlotToDrop", acorn.transform.parent.name);
            Assert.True(Vector3.Distance(acorn.transform.position, At) < 0.2f);
            Play.Do("click WindowGame.PickButton");
            Assert.True(Pm.playerScript.picked);

            ToHouseDoor();
            Enter();
            Assert.Contains("pickButton: button\n", Play.Do("screen"));
            // The quest after Find Home is drawn at random: cancel others with the game's own
            // button until Collect food comes, to see the drop counted.
            for (int i = 0; i < 400 && Game.questName.text != "Collect food"; i++)
            {
                Play.Do("wait 0.5");
                if (Managers.windowManager.questCancelButton.interactable && Game.questName.text != "Collect food")
                    Play.Do("click WindowGame.QuestCancelButton");
            }
            Assert.Equal("Collect food", Game.questName.text);
            Assert.StartsWith("0/", Game.questProgress.text);
            int exp = Pm.curExp;
            Play.Do("click WindowGame.PickButton");
            Assert.False(Pm.playerScript.picked);
            Assert.Contains("food heap 10/20", Play.Do("screen"));
            Assert.Equal(exp + Pm.expForCollect, Pm.curExp);
            Assert.StartsWith("1/", Game.questProgress.text);
        }

        [Fact]
        public void EatsCarriedAndGroundFoodAndIsPoisonedByAToadstool()
        {
            Play.ToSummer();
            // The carried acorn is eaten: hunger and XP rise.
            PickAcorn();
            int hungry = Pm.curHungry, exp = Pm.curExp;
            Play.Do("click WindowGame.EatButton");
            Assert.False(Pm.playerScript.picked);
            Assert.Equal(hungry + Pm.playerScript.pickedItem.quality, Pm.curHungry);
            Assert.Equal(exp + Pm.expForEat, Pm.curExp);
            Play.Do("wait 2.2");

            GoTo(0, 11.6f);
            hungry = Pm.curHungry;
            Play.Do("click WindowGame.EatButton");
            Assert.Equal(90, Pm.curHealth);
            Assert.Equal(hungry - 10, Pm.curHungry);
            Assert.True(Pm.playerScript.poisonParticle.isPlaying);
            string screen = Play.Do("wait 0.5", "screen");
            Assert.Contains("actionProgressText: Eating", screen);
            Assert.Contains("hungryBar: 0." + (hungry - 10), screen);
            Play.Do("wait 1.6");
            Assert.DoesNotContain("actionProgress", Play.Do("screen"));

            // Back to the mushroom (quality 15): hunger and health rise, health up to its maximum.
            Play.Do("axis Vertical -1", "wait 1", "axis Vertical 0");
            Assert.Contains("Mushroom", Pm.playerScript.foods[0].name);
            hungry = Pm.curHungry;
            Play.Do("click WindowGame.EatButton");
            Assert.Equal(100, Pm.curHealth);
            Assert.Equal(hungry + 15, Pm.curHungry);
            string after = Play.Do("wait 2.2", "screen");
            Assert.Contains("hungryBar: 0." + Pm.curHungry, after);

            // Carrying the branch, the acorn on the ground is eaten and the branch goes back to its spawn.
            GoTo(0.6f, 15f);
            WaitFor(() => Pm.playerScript.items.Count > 0, 15);
            Play.Do("click WindowGame.PickButton");
            ItemScript branch = Pm.playerScript.pickedItem;
            Assert.Equal(ItemScript.ItemResource.BRANCH, branch.itemId);
            GoTo(0, 2.3f);
            WaitFor(() => Pm.playerScript.foods.Count > 0, 15);
            Play.Do("click WindowGame.EatButton");
            Assert.False(Pm.playerScript.picked);
            Assert.Same(Pm.slotToDrop.transform, branch.transform.parent);
        }

        [Fact]
        public void EatsFromTheHeapInAHouse()
        {
            Play.ToSummer();
            PickAcorn();
            ToHouseDoor();
            Enter();
            Play.Do("click WindowGame.PickButton");
            Assert.Equal(10, Pm.house.curFood);
            int hungry = Pm.curHungry;
            // Nothing to eat on the floor: the button eats from the heap, 2 hunger per unit.
            Play.Do("click WindowGame.EatButton");
            Assert.Equal(0, Pm.house.curFood);
            Assert.Equal(hungry + 20, Pm.curHungry);
            Assert.DoesNotContain("food heap", Play.Do("screen"));
            Assert.Contains("actionProgressText: Eating", Play.Do("wait 0.3", "screen"));
        }

        [Fact]
        public void GetsThirstyAndDrinksAtTheWater()
        {
            Play.ToSummer();
            GoTo(0, -5.7f);
            Assert.False(Pm.thirsty);
            Assert.DoesNotContain("specialButton", Play.Do("screen"));
            Play.Do("wait " + F(Pm.drinkWaterInterval));
            Assert.True(Pm.thirsty);
            Assert.Equal(WindowManager.SpecialButtonState.DRINK, Managers.windowManager.specialButtonState);
            Assert.Contains("specialButton: button", Play.Do("screen"));
            int hungry = Pm.curHungry, exp = Pm.curExp;
            Play.Do("click WindowGame.SpecialButton");
            Assert.False(Pm.thirsty);
            Assert.Equal(hungry + 10, Pm.curHungry);
            Assert.Equal(exp + Pm.expForDrink, Pm.curExp);
            string screen = Play.Do("wait 0.5", "screen");
            Assert.Contains("actionProgressText: Drinking", screen);
            Assert.DoesNotContain("specialButton", screen);
        }

        [Fact]
        public void EntersAndLeavesAHouse()
        {
            Play.ToSummer();
            Assert.DoesNotContain("specialButton", Play.Do("screen"));
            ToHouseDoor();
            Enter();
            Assert.Equal(new Vector3(10, 20, 0), At);
            string inside = Play.Do("screen");
            Assert.Contains("houseNestText: 0/5", inside);
            Assert.Equal(WindowManager.SpecialButtonState.EXIT_HOME, Managers.windowManager.specialButtonState);
            Play.Do("click WindowGame.SpecialButton");
            Assert.False(Pm.insideHouse);
            Assert.Equal(new Vector3(6, 0, 0), At);
            Assert.DoesNotContain("houseNestText", Play.Do("screen"));
        }

        // Branch (0, 0, 15) comes back about 10 s after each use; the way round keeps off the trunk.
        static void FetchBranchHome()
        {
            GoTo(0.6f, 15f);
            WaitFor(() => Pm.playerScript.items.Count > 0, 15);
            Play.Do("click WindowGame.PickButton");
            Assert.Equal(ItemScript.ItemResource.BRANCH, Pm.playerScript.pickedItem.itemId);
            GoTo(2.5f, 5f);
            ToHouseDoor();
            Enter();
        }

        [Fact]
        public void BranchesBuildTheNestAndThenRepairIt()
        {
            Play.ToSummer();
            House house = null;
            for (int i = 1; i <= 5; i++)
            {
                FetchBranchHome();
                house = Pm.house;
                Play.Do("click WindowGame.PickButton");
                Assert.Equal(i < 5 ? i + "/5" : "100%", Game.houseNestText.text);
                Play.Do("click WindowGame.SpecialButton");
                Assert.False(Pm.insideHouse);
            }
            Assert.True(house.haveNest);
            // Every entry wears the nest by 1%; a branch (quality 10) mends it, up to 100%.
            FetchBranchHome();
            Assert.Equal("99%", Game.houseNestText.text);
            int exp = Pm.curExp;
            Play.Do("click WindowGame.PickButton");
            Assert.Equal("100%", Game.houseNestText.text);
            Assert.Equal(exp + Pm.expForCollect, Pm.curExp);
        }

        // In a house, 3 m ahead of the entry, the nest's place offers sleep.
        static void ToNestPlace()
        {
            ToHouseDoor();
            Enter();
            GoTo(10, 3);
            Assert.Equal(WindowManager.SpecialButtonState.SLEEP, Managers.windowManager.specialButtonState);
            Assert.Contains("specialButton: button", Play.Do("screen"));
        }

        static void SleepsAndWakes(string advice)
        {
            string screen = Play.Do("wait 2", "screen");
            Assert.True(Pm.sleeping);
            Assert.Contains("blockScreenText: Sleeping", screen);
            Assert.Equal(advice != null, screen.Contains("blockAdviceText"));
            Play.Do("wait 9");
            Assert.False(Pm.sleeping);
            Assert.False(Managers.windowManager.blockScreen.gameObject.activeSelf);
            string woke = Play.Do("screen");
            Assert.DoesNotContain("[WindowAd]", woke);
            Assert.Contains("[WindowGame]", woke);
        }

        [Fact]
        public void SleepsInAHouseAndWakes()
        {
            Play.ToSummer();
            ToNestPlace();
            Play.Do("click WindowGame.SpecialButton");
            Assert.Equal(50 + Pm.sleepInsideHouse, Pm.curSleep);
            SleepsAndWakes(null);
        }

        [Fact]
        public void SleepsOutsideWhenWornOut()
        {
            Play.ToSummer();
            // Sleep drains 1 every 6 s: from the start's 50 that is 5 minutes of play, arranged here.
            Pm.curSleep = 0;
            Play.Do("wait 6.5");
            Assert.Equal(Pm.sleepOutside, Pm.curSleep);
            SleepsAndWakes("advice");
        }

        [Fact]
        public void SleepsBestInANest()
        {
            Play.ToSummer();
            // A nest takes five branch trips (BranchesBuildTheNestAndThenRepairIt), longer than
            // the 15 s before an ad is due: arranged here.
            House house = Pm.houses[0];
            house.haveNest = true;
            house.nestDurability = 100;
            ToNestPlace();
            Assert.Equal("99%", Game.houseNestText.text);
            int exp = Pm.curExp;
            Play.Do("click WindowGame.SpecialButton");
            Assert.Equal(Pm.maxSleep, Pm.curSleep);
            Assert.Equal(exp + Pm.expForSleep, Pm.curExp);
            Assert.Equal(99 - Pm.houseDurabilityPerSleep, house.nestDurability);
            SleepsAndWakes(null);
        }

        [Fact]
        public void HungerAndSleepDrainOverTime()
        {
            Play.ToSummer();
            Play.Do("wait 6.5");
            Assert.Equal(48, Pm.curHungry);
            Assert.Equal(49, Pm.curSleep);
            string screen = Play.Do("screen");
            Assert.Contains("hungryBar: 0.48", screen);
            Assert.Contains("sleepBar: 0.49", screen);
        }

        [Fact]
        public void StarvingDrainsHealthToDeathAndRespawnsAtTheStart()
        {
            Play.ToSummer();
            GoTo(0, 2);
            // Hunger falls 1 every 3 s: from 50, 150 s of play; arranged, with health nearly gone.
            Pm.curHungry = 0;
            Pm.curHealth = 2;
            Play.Do("wait 3.2");
            Assert.Equal(1, Pm.curHealth);
            Play.Do("wait 3.2");
            Assert.True(Pm.isDead);
            Assert.Contains("blockScreenText: Dying", Play.Do("wait 1", "screen"));
            Play.Do("wait 10");
            Assert.False(Pm.isDead);
            Assert.False(Pm.sleeping);
            Assert.Equal(Vector3.zero, At);
            Assert.Equal(Pm.maxHealth / 2, Pm.curHealth);
            Assert.Equal(Pm.maxHungry / 3, Pm.curHungry);
            Assert.Contains("healthBar: 0.50", Play.Do("screen"));
        }

        [Fact]
        public void DeathAfterFindingAHouseRespawnsInIt()
        {
            Play.ToSummer();
            ToHouseDoor();
            Enter();
            Play.Do("click WindowGame.SpecialButton");
            Assert.False(Pm.insideHouse);
            Pm.curHungry = 0; // arranged, as in the test above
            Pm.curHealth = 1;
            Play.Do("wait 16");
            Assert.False(Pm.isDead);
            Assert.True(Pm.insideHouse);
            Assert.Equal(new Vector3(10, 20, 0), At);
        }

        [Fact]
        public void ExperiencePastTheMaximumRaisesTheLevel()
        {
            Play.ToSummer();
            Assert.Equal(100, Pm.maxExp);
            Play.Do("click WindowGame.ExpButton");
            Assert.Equal(2, Pm.level);
            Assert.Equal(0, Pm.curExp);
            Assert.Equal(115, Pm.maxExp);
            Assert.Equal(110, Pm.maxHealth);
            string screen = Play.Do("screen");
            Assert.Contains("levelText: 2", screen);
            Assert.Contains("levelUpPanel: You have reached Level 2!", screen);
            Assert.DoesNotContain("levelUpPanel", Play.Do("wait 1.5", "screen"));
            // 100 more is short of the new 115: no level.
            Play.Do("click WindowGame.ExpButton");
            Assert.Equal(2, Pm.level);
            Assert.Equal(100, Pm.curExp);
            // Three more reach level 5, which completes the newbie award.
            Play.Do("click WindowGame.ExpButton", "click WindowGame.ExpButton", "click WindowGame.ExpButton");
            Assert.Equal(5, Pm.level);
            Assert.Contains("newbie (CgkImMuKmtgNEAIQCA): completed", Play.Do("click WindowGame.MenuButton", "click WindowMenu.AchievementsButton"));
        }
    }
}
