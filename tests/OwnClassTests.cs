using System;
using System.IO;
using Telranex;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // Rules of the game's added classes: the Messenger's listeners, the bar's timed fills, the
    // managers' blocks read from a damaged file.
    public class OwnClassTests
    {
        [Fact]
        public void MessengerCallsItsListenersUntilRemovedAndByDefaultRequiresOne()
        {
            const string key = "TEST_MESSENGER_RULES";
            int a = 0, b = 0;
            Action countA = () => a++, countB = () => b++;
            Messenger.AddListener(key, countA);
            Messenger.AddListener(key, countB);
            Messenger.Broadcast(key);
            Assert.Equal((1, 1), (a, b));

            Messenger.RemoveListener(key, countA);
            Messenger.Broadcast(key);
            Assert.Equal((1, 2), (a, b));

            Messenger.RemoveListener(key, countB);
            Messenger.RemoveListener(key, countB);
            Assert.Throws<InvalidOperationException>(() => Messenger.Broadcast(key));
            Assert.Equal((1, 2), (a, b));
        }

        [Fact]
        public void BarFillsOverTheGivenGameTimeThenCallsBack()
        {
            Play.ToMenu();
            GameObject go = new GameObject("TestBar");
            UI_Bar bar = go.AddComponent<UI_Bar>();
            bar.mainFillImage = new GameObject("Fill").AddComponent<Image>();
            bar.animFillImage = new GameObject("AnimFill").AddComponent<Image>();
            object done = null;
            bar.SetValueInstant(0f);

            bar.SetValueSlowly(1f, arg => done = arg, "up", 1f);
            Play.Do("wait 0.5");
            Assert.InRange(bar.mainFillImage.fillAmount, 0.4f, 0.6f);
            Assert.Equal(bar.mainFillImage.fillAmount, bar.animFillImage.fillAmount);
            Assert.Null(done);
            Play.Do("wait 0.6");
            Assert.Equal(1f, bar.mainFillImage.fillAmount);
            Assert.Equal("up", done);

            // In the background form a fall shows at once on the main fill, the anim fill follows;
            // a rise shows at once on the anim fill, the main fill follows.
            bar.SetValueSlowlyBackground(0.2f, arg => done = arg, 2, 1f);
            Play.Do("wait 0.5");
            Assert.Equal(0.2f, bar.mainFillImage.fillAmount);
            Assert.InRange(bar.animFillImage.fillAmount, 0.5f, 0.7f);
            Play.Do("wait 0.6");
            Assert.Equal(0.2f, bar.animFillImage.fillAmount);
            Assert.Equal(2, done);
            bar.SetValueSlowlyBackground(0.6f, arg => done = arg, 3, 1f);
            Play.Do("wait 0.5");
            Assert.Equal(0.6f, bar.animFillImage.fillAmount);
            Assert.InRange(bar.mainFillImage.fillAmount, 0.35f, 0.45f);
            Assert.Equal(2, done);

            // A hidden bar runs no timed fill: it is set and calls back at once.
            bar.IsEnable = false;
            bar.SetValueSlowly(0.3f, arg => done = arg, "hidden", 5f);
            Assert.Equal(0.3f, bar.mainFillImage.fillAmount);
            Assert.Equal("hidden", done);
        }

        // The counts' and the child's round trip through the managers' file is seen from the player
        // in SeasonSaveTests (winter) and FamilyTests.
        [Fact]
        public void ADamagedManagersFileLeavesTheItemCountsAndTheChildAtTheirDefaults()
        {
            Play.ToMenu();
            string file = Play.dataPath + "ManagersData.dat";
            Assert.False(File.Exists(file));
            Assert.True(Managers.itemManager.dataLoadComplete);

            // An unreadable file hands the managers null: they keep their defaults. The menu shows
            // the error, and the file is not overwritten at quit.
            File.WriteAllText(file, "damaged");
            Play.ToMenu(keepData: true);
            Assert.Equal(0, Managers.itemManager.curIceCorns);
            Assert.True(Managers.itemManager.dataLoadComplete);
            Assert.False(Managers.saveManager.dataLoadComplete);
            string screen = Play.Do("screen");
            Assert.Contains("iceCornAmountText:  0/20", screen);
            Assert.Contains("SaveManager.cs", screen);
            ChildManager child = Managers.childManager;
            Assert.Equal(0, child.childStage);
            Assert.Equal(0f, child.curStageProgressValue);
            Assert.Equal(child.startStageScale[0], child.curScale);
            Play.Do("quit");
            Assert.Equal("damaged", File.ReadAllText(file));
        }
    }
}
