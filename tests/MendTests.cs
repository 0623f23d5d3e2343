using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Tests
{
    // The parts that nothing started and the slips mended in src (plan, section 7): one test each,
    // grouped by file. The loading window closed in the menu is checked by StartTests.
    public class MendTests
    {
        // AnalyticsScript
        [Fact]
        public void AnalyticsCountsPlayingMinutesAndFrameRate()
        {
            Play.ToSummer();
            AnalyticsScript analytics = Managers.playerManager.analyticsScript;
            Play.Do("wait 59");
            Assert.True(analytics.minsGame >= 1);
            Assert.True(analytics.fpsCount >= 1);
            Assert.InRange(analytics.fpsSummary / analytics.fpsCount, 29f, 31f);
        }

        // LerpCamera
        [Fact]
        public void CinematicCameraKeysPlayPauseReverseAndStop()
        {
            Play.ToSummer();
            LerpCamera cinematic = GameObject.Find("CinematicCamera").GetComponent<LerpCamera>();
            Camera follow = GameObject.Find("Main Camera").GetComponent<Camera>();
            CanvasGroup canvas = Managers.windowManager.canvas.GetComponent<CanvasGroup>();

            Play.Do("key C", "wait 1");
            Assert.True(cinematic.isActive);
            Assert.False(follow.enabled);
            Assert.Same(cinematic.GetComponent<Camera>(), Camera.main);
            Assert.Equal(0f, canvas.alpha);
            Assert.InRange(cinematic.curLerp, 0.2f, 0.5f);
            Assert.True(cinematic.transform.position.x > -20f);

            Play.Do("key M");
            float paused = cinematic.curLerp;
            Play.Do("wait 0.5");
            Assert.Equal(paused, cinematic.curLerp);
            Play.Do("key M", "key N", "wait 0.5");
            Assert.True(cinematic.curLerp < paused);
            float x = cinematic.transform.position.x;
            Play.Do("key B", "wait 0.5");
            Assert.True(cinematic.transform.position.x > x);

            Play.Do("key C");
            Assert.False(cinematic.isActive);
            Assert.True(follow.enabled);
            Assert.Same(follow, Camera.main);
            Assert.Equal(1f, canvas.alpha);
        }

        // PlayerManager: the PC keys
        [Fact]
        public void PcKeysPressTheGameWindowsButtonsOnlyWhileItIsOpen()
        {
            Play.ToSummer();
            Transform squirrel = GameObject.Find("Squirrel").transform;
            PlayerScript player = Managers.playerManager.playerScript;
            // No quest on offer, no special button: H and E do nothing.
            string none = Play.Do("key H", "key E", "screen");
            Assert.DoesNotContain("Exception", none);
            Assert.DoesNotContain("(paused)", none);

            string menu = Play.Do("key Escape", "key Space", "wait 0.1", "screen");
            Assert.Contains("[WindowMenu]", menu);
            Assert.DoesNotContain("[WindowGame]", menu);
            Assert.Equal(0f, squirrel.position.y);

            // Up to the acorn 3 m ahead: the pick key picks it, the jump key lifts the squirrel.
            Play.Do("click WindowMenu.BackClose", "wait 1", "axis Vertical 1", "wait 0.35", "axis Vertical 0", "key G");
            Assert.True(player.picked);
            Assert.Equal("Acorn", player.pickedItem.name);
            Play.Do("key Space", "wait 0.1");
            Assert.True(squirrel.position.y > 1f);
        }

        // House
        [Fact]
        public void EatingFromAHeapSmallerThanTheNeedTakesTheWholeHeap()
        {
            Play.ToSummer();
            Play.EnterHouse();
            PlayerManager player = Managers.playerManager;
            // Set directly: a heap of 3 (food comes in tens), a need of 5, and foodFromHeapMultiplier
            // 0. The heap feeds only a need above 10 units times that multiplier, so a need under 10
            // units (this branch) passes only when a unit is worth nothing.
            player.house.curFood = 3;
            player.foodFromHeapMultiplier = 0;
            player.curHungry = player.maxHungry - 5;
            player.curHealth = player.maxHealth;

            Play.Do("click WindowGame.EatButton");
            Assert.Equal(0, player.house.curFood);
        }

        [Fact]
        public void HouseStateUpdateSetsItsOwnWifesChildFlag()
        {
            Play.ToSummer();
            Play.EnterHouse();
            House a = Managers.playerManager.house, b = Managers.playerManager.houses[1];
            Assert.NotSame(a, b);
            // Every game path updates the player's own house, where "this house" and "the player's
            // house" are one. The rule shows when another house updates: the family in house B with a
            // full heap (set directly) while the player is in A, and B updated directly.
            Managers.playerManager.familyHouseId = b.houseId;
            b.curFood = b.maxFood;
            b.HouseStateUpdate();
            Assert.True(b.wifeObj.GetComponent<HouseWife>().enableChild);
            Assert.False(a.wifeObj.GetComponent<HouseWife>().enableChild);
        }

        // ItemScript
        [Fact]
        public void ChildPickPutsTheItemInTheChildsSlot()
        {
            Play.ToSummer();
            // The child's eating calls ChildPick and at once Respawn, which moves the item under
            // SlotToDrop, so no game path shows the slot; ChildPick is called directly.
            ItemScript acorn = GameObject.Find("Acorn").GetComponent<ItemScript>();
            acorn.ChildPick();
            Assert.Equal("ChildSlotToPick", acorn.transform.parent.name);
            Assert.Same(Managers.childManager.slotToPick.transform, acorn.transform.parent);
        }

        // OrbitCamera
        [Fact]
        public void CameraClipsOnTreesButNotOnThePlayersOwnCollider()
        {
            Play.ToSummer();
            GameObject squirrel = GameObject.Find("Squirrel");
            OrbitCamera orbit = Managers.playerManager.orbitCamera;
            // No scene puts the squirrel on a clipping layer, and the camera's ray starts inside its
            // collider, which rays do not meet. So the squirrel is put on the tree layer (14) and its
            // collider moved back onto the ray, between its centre and the camera's target.
            squirrel.layer = 14;
            squirrel.GetComponent<CharacterController>().center = new Vector3(0, 1.1f, -2);
            Play.Do("wait 1");
            Assert.True(Vector3.Distance(orbit.transform.position, orbit.target.position) < 0.1f);

            // A trunk moved onto the ray clips the camera in front of it.
            GameObject.Find("Tree").transform.position = new Vector3(0, 0, -2);
            Play.Do("wait 1");
            Assert.True(Vector3.Distance(orbit.transform.position, orbit.target.position) > 1f);
        }

        // PlayerManager: SpendCorn
        [Fact]
        public void SkinBoughtForAcornsCostsItsPriceOnce()
        {
            Play.ToSummer();
            Play.EnterHouse();
            House a = Managers.playerManager.house, b = Managers.playerManager.houses[1];
            // The rewarded ad's 100 acorns fill both heaps: 20 in the player's house A, 20 in B.
            string store = Play.Do("click WindowGame.MenuButton", "click AdScript.RewardedAdShow", "click WindowMenu.SkinsButton", "screen");
            Assert.Equal((20, 20), (a.curFood, b.curFood));
            Assert.Contains("skinCornBuyText: 10", store);
            Assert.Contains("skinCornBuyButton: button\n", store);
            store = Play.Do("click WindowStore.SkinCornBuyButton", "screen");
            Assert.Equal(10, a.curFood);
            Assert.Equal(20, b.curFood);
            Assert.Equal(30, Managers.playerManager.totalCornAmount);
            Assert.Contains("cornAmountText:  x 30", store);
            Assert.True(Managers.windowManager.windowStore.purchaser.skinsState["skin_pilot"]);
        }

        // The same in the start menu, where the saved heaps pay: the last house's covers it.
        [Fact]
        public void SkinBoughtForAcornsInTheStartMenuCostsItsPriceOnce()
        {
            Play.ToSummer();
            Play.EnterHouse();
            Play.Do("click WindowGame.MenuButton", "click AdScript.RewardedAdShow", "quit");
            Play.ToMenu(keepData: true);
            string store = Play.Do("click WindowMenu.SkinsButton", "click WindowStore.SkinCornBuyButton", "screen");
            PlayerManager.HouseData[] heaps = Managers.playerManager.loadedData.houses;
            Assert.Equal((10, 20), (heaps[0].curFood, heaps[1].curFood));
            Assert.Contains("cornAmountText:  x 30", store);
        }

        // PlayerManager: level-ups and the skin's bonus are counted once, whatever scenes load.
        [Fact]
        public void LevelUpsAndSkinBonusCountOnceOverSceneLoads()
        {
            // A level-5 save: five presses of the +100 XP button, then quit.
            Play.ToSummer();
            Play.Do("click WindowGame.ExpButton", "click WindowGame.ExpButton", "click WindowGame.ExpButton",
                "click WindowGame.ExpButton", "click WindowGame.ExpButton", "quit");
            Play.ToMenu(keepData: true);
            PlayerManager player = Managers.playerManager;
            WindowStore store = Managers.windowManager.windowStore;
            Assert.Equal(5, player.level);
            int health = player.maxHealth, exp = player.maxExp, attack = player.attackDamage;

            // The terminator skin (6), bought with a test-paid purchase, is put on from the menu.
            Play.Do("click WindowMenu.SkinsButton");
            for (int i = 0; i < 6; i++) Play.Do("click WindowStore.NextSkinButton");
            UnityPurchasing.testPurchasesPaid = true;
            try
            {
                Play.Do("click WindowStore.SkinBuyButton");
            }
            finally
            {
                UnityPurchasing.testPurchasesPaid = false;
            }
            Play.Do("click WindowStore.SkinSelectButton skin_terminator", "click WindowStore.BackClose");
            Assert.Equal(6, store.curSkinSelected);
            Assert.Equal(health, player.maxHealth);

            Play.Do("click WindowMenu.BackClose", "wait 1", "click WindowLoading.BackClose");
            Check("Main", health + store.cyborg_healthInc, exp, attack, 1 + store.cyborg_attackDamageInc);
            // Sleeping in house A once the season is over loads the next season's scene.
            Play.EnterHouse();
            SleepToNextSeason(30);
            Check("Winter", health + store.cyborg_healthInc, exp, attack, 1 + store.cyborg_attackDamageInc);
            SleepToNextSeason(20);
            Check("Main", health + store.cyborg_healthInc, exp, attack, 1 + store.cyborg_attackDamageInc);
        }

        // From the entry of a house: the season's remaining minutes passed with the debug button,
        // then up to the nest and to sleep, which ends in the next season's scene.
        static void SleepToNextSeason(int minutes)
        {
            Play.Do("click WindowGame.SeasonProgressButton " + minutes);
            Play.ToNest();
            Assert.Equal(WindowManager.SpecialButtonState.SLEEP, Managers.windowManager.specialButtonState);
            Play.Do("click WindowGame.SpecialButton", "wait 7", "click WindowLoading.BackClose", "wait 0.5");
        }

        static void Check(string scene, int health, int exp, int attack, float attackMultiplier)
        {
            PlayerManager player = Managers.playerManager;
            Assert.Equal(scene, Managers.windowManager.levelName);
            Assert.Equal(5, player.level);
            Assert.Equal(health, player.maxHealth);
            Assert.Equal(exp, player.maxExp);
            Assert.Equal(attack, player.attackDamage);
            Assert.Equal(attackMultiplier, player.attackMultiplier);
        }
    }
}
