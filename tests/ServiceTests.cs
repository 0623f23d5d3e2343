using UnityEngine.Purchasing;
using Xunit;

namespace Tests
{
    // The services as the menu reaches them: achievements and leaderboards, the rewarded ad, the
    // skin store's purchases (unpaid, and paid only when a test switches the store stand-in).
    public class ServiceTests
    {
        [Fact]
        public void AchievementsAndScoresReportedShowInTheMenu()
        {
            Play.ToSummer();
            // Meanwhile the Find Home quest is offered; entering a house completes it.
            Play.Poll("questName: Find Home");
            string before = Play.Do("click WindowGame.MenuButton", "click WindowMenu.AchievementsButton", "click WindowMenu.BackClose");
            Assert.Contains("home_sweet_home (CgkImMuKmtgNEAIQBg): 0%", before);

            Play.EnterHouse();
            string list = Play.Do("click WindowGame.MenuButton", "click WindowMenu.AchievementsButton");
            Assert.Contains("home_sweet_home (CgkImMuKmtgNEAIQBg): completed", list);
            Assert.Contains("homes_sweet_homes (CgkImMuKmtgNEAIQBw): 0%", list);

            // The menu reports the XP (the Find Home quest's reward) and points before showing the boards.
            PlayerManager player = Managers.playerManager;
            Assert.True(player.totalExp > 0);
            string boards = Play.Do("click WindowMenu.LeaderbordButton");
            Assert.Contains("LEADERBOARD_XP_ID: " + player.totalExp, boards);
            Assert.Contains("LEADERBOARD_POINTS_ID: " + player.totalCornForGame, boards);
        }

        [Fact]
        public void RewardedAdInTheMenuGivesAcornsAndXpThenWaitsItsInterval()
        {
            // A played session leaves a save with the houses; a new player's first ad is due at once.
            Play.ToSummer();
            Play.Do("quit");
            Play.ToMenu(keepData: true);
            PlayerManager player = Managers.playerManager;
            Assert.Contains("rewardedAdsButton: button", Play.Do("screen"));

            int points = player.totalCornForGame, room = 0;
            long exp = player.totalExp;
            foreach (PlayerManager.HouseData house in player.loadedData.houses) room += house.maxFood - house.curFood;
            player.UpdateTotalCorn();
            int stored = player.totalCornAmount;

            Assert.Contains("Ad shown: rewardedVideo", Play.Do("click AdScript.RewardedAdShow"));
            Assert.Equal(points + player.acornForAdvertisement, player.totalCornForGame);
            Assert.Equal(exp + player.expForAdvertisement, player.totalExp);
            // The acorns fill the houses' heaps, each up to its maxFood.
            int now = stored + System.Math.Min(player.acornForAdvertisement, room);
            string menu = Play.Do("screen");
            Assert.Contains("cornAmountText:  x " + now, menu);
            Assert.DoesNotContain("rewardedAdsButton", menu);
            Assert.Contains("every half an hour", menu);

            // Reopened, the menu keeps the offer away until rewardedInterval has passed again.
            menu = Play.Do("click WindowMenu.SettingsButton", "click WindowSettings.BackClose", "screen");
            Assert.DoesNotContain("rewardedAdsButton", menu);
            Assert.Contains("every half an hour", menu);
        }

        [Fact]
        public void UnpaidSkinPurchaseLeavesTheSkinUnowned()
        {
            Play.ToMenu();
            string store = Play.Do("click WindowMenu.SkinsButton", "screen");
            Assert.Contains("skinBuyButton: button\n", store);

            Assert.Contains("not paid", Play.Do("click WindowStore.SkinBuyButton"));
            Assert.False(Managers.windowManager.windowStore.purchaser.skinsState["skin_pilot"]);
            store = Play.Do("screen");
            Assert.Contains("skinBuyButton: button\n", store);
            Assert.DoesNotContain("inStockText", store);
            Assert.Contains("skinSelectButton: button (off)", store);
            Assert.True(Managers.playerManager.adScript.adEnable);
        }

        [Fact]
        public void PaidSkinPurchaseMakesTheSkinOwnedAndRemovesAds()
        {
            Play.ToMenu();
            Play.Do("click WindowMenu.SkinsButton");
            UnityPurchasing.testPurchasesPaid = true;
            try
            {
                Assert.Contains("ADS REMOVED", Play.Do("click WindowStore.SkinBuyButton"));
            }
            finally
            {
                UnityPurchasing.testPurchasesPaid = false;
            }
            Assert.True(Managers.windowManager.windowStore.purchaser.skinsState["skin_pilot"]);
            Assert.False(Managers.playerManager.adScript.adEnable);
            string store = Play.Do("screen");
            Assert.Contains("inStockText", store);
            Assert.Contains("skinSelectButton: button\n", store);
            Assert.DoesNotContain("skinBuyButton", store);
        }
    }
}
