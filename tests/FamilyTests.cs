using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Tests
{
    // The family: the wife outside, the child born in the family house, fed in the nest, called
    // out at stage 2 (follows, drinks, eats, joins a fight, goes away), kept by a new start, and
    // grown up at the last stage.
    public class FamilyTests
    {
        // Turning: a physics step turns 6 degrees; 0.25 s of stick is 90 degrees. Walking: 5 m/s.
        static string[] Turn(string dir, string s) { return new[] { "axis Horizontal " + dir, "wait " + s, "axis Horizontal 0" }; }
        static string[] Go(string s, string dir = "1") { return new[] { "axis Vertical " + dir, "wait " + s, "axis Vertical 0" }; }

        static string Do(params object[] steps)
        {
            List<string> commands = new List<string>();
            Flat(steps, commands);
            return Play.Do(commands.ToArray());
        }

        static void Flat(object[] steps, List<string> commands)
        {
            foreach (object step in steps)
                if (step is string one) commands.Add(one); else Flat((object[])step, commands);
        }

        // From the start (or house A's exit, facing +z): the acorn at (0, 0, 3) into house A's heap.
        static readonly object[] AcornFromStart = { Go("0.5"), "click WindowGame.PickButton", Turn("1", "0.3"), Go("2"), "click WindowGame.SpecialButton", "wait 1" };
        static readonly object[] AcornFromExit = { Turn("-1", "0.15"), Go("1.3"), "click WindowGame.PickButton", Turn("1", "0.52"), Go("2"), "click WindowGame.SpecialButton", "wait 1" };

        static ChildManager Child { get { return Managers.childManager; } }

        static float Progress(string command)
        {
            float before = Child.curStageProgressValue;
            Do(command, "wait 3");
            return Child.curStageProgressValue - before;
        }

        [Fact]
        public void WifeChildStagesCallsAndGrowingUpFromThePlayer()
        {
            Play.ToSummer();
            House home = Managers.playerManager.houses[0];
            Assert.False(Managers.playerManager.wifeObjs.activeSelf);

            // Two acorns into house A (Find Home on the way), then the game's +100 XP button: level 2.
            Do("wait 2", AcornFromStart, "click WindowGame.PickButton", "wait 1", "click WindowGame.SpecialButton", "wait 11", AcornFromExit,
                "click WindowGame.PickButton", "wait 1", "click WindowGame.SpecialButton", "wait 1", "click WindowGame.ExpButton", "wait 1");
            Assert.Equal(20, home.curFood);
            Assert.Equal(2, Managers.playerManager.level);
            Assert.True(Managers.playerManager.wifeObjs.activeSelf);

            // The wife at (5, 0, -5): the special button takes her home after the pause.
            Assert.Contains("specialButton: button", Do(Turn("-1", "0.52"), Go("1"), "wait 0.5", "screen"));
            Assert.Equal(WindowManager.SpecialButtonState.FAMILY_CREATE, Managers.windowManager.specialButtonState);
            Do("click WindowGame.SpecialButton", "wait 10");
            Assert.True(Managers.playerManager.wifeObjs == null);
            Assert.True(Managers.playerManager.insideHouse && Managers.playerManager.haveWife);
            Assert.Equal(0, Managers.playerManager.familyHouseId);
            Assert.True(home.wifeObj.activeSelf);

            // Inside, the wife offers a child for the heap's food: born at stage 1, in the nest.
            Do(Go("1"), "wait 0.5");
            Assert.Equal(WindowManager.SpecialButtonState.CHILD_CREATE, Managers.windowManager.specialButtonState);
            Do("click WindowGame.SpecialButton", "wait 10");
            Assert.Equal(4, home.curFood);
            Assert.Equal(1, Child.childStage);
            Assert.Equal(ChildScript.ChildState.NEST_SITTING, Child.state);
            Assert.Equal(new Vector3(11.5f, 20, 3), Child.child.transform.position);

            // Stage 1: an acorn brought to the nest is eaten and fills the inside bar.
            Do(Go("1.9", "-1"), "click WindowGame.SpecialButton", "wait 1", AcornFromExit,
                Turn("1", "0.25"), Go("0.3"), Turn("-1", "0.25"), Go("0.45"), "wait 0.5");
            Assert.Equal(WindowManager.SpecialButtonState.CHILD_EAT, Managers.windowManager.specialButtonState);
            // Stepping back out of the child's reach hides the offer; back at the nest it shows again.
            Assert.DoesNotContain("specialButton", Do(Go("0.45", "-1"), "wait 0.5", "screen"));
            Assert.Contains("specialButton: button", Do(Go("0.24"), "wait 0.5", "screen"));
            Assert.Equal(WindowManager.SpecialButtonState.CHILD_EAT, Managers.windowManager.specialButtonState);
            float fed = Progress("click WindowGame.SpecialButton");
            Assert.True(fed == 10 || fed == 20);
            Assert.Equal(fed / 100f, Managers.windowManager.windowGame.childBarInside.mainFillImage.fillAmount, 3);
            Assert.Equal(ChildScript.ChildState.NEST_SITTING, Child.state);

            // A new start at stage 1 (the child is thirsty 10 s after the load); out of the house, the
            // game's child progress button brings stage 2; the call button summons it.
            Do("click WindowGame.ChildProgressButton 60", "quit");
            Play.ToSummer(keepData: true);
            Do("click WindowGame.SpecialButton", "wait 5", "click WindowGame.ChildProgressButton 100", "wait 1");
            Assert.Equal(2, Child.childStage);
            Assert.Equal(0.7f, Child.curScale);
            Assert.Contains("childCallButton: button", Do("screen"));
            string called = Do("click WindowGame.ChildCallButton", "wait 2", "screen");
            Assert.Contains("childUncallButton: button", called);
            Assert.Equal(ChildScript.ChildState.IDLE, Child.state);
            Assert.True(Vector3.Distance(Child.child.transform.position, new Vector3(6, 0, 0)) < 5);

            // It follows to the water at (0, 0, -8) and drinks there when thirsty.
            Do(Turn("1", "0.55"), Go("1.2"), Turn("1", "0.25"), Go("0.8"), "wait 0.5");
            Assert.Contains("childSpecialButton: button", Do("screen"));
            ChildNeedsScript.ChildNeed wish = Child.needsScript.curNeed;
            float drank = Progress("click WindowGame.ChildSpecialButton");
            Assert.Equal(wish == ChildNeedsScript.ChildNeed.DRINK ? 20 : 10, drank);

            // It eats the berry the squirrel stands at, and its wish shows on its icon.
            Do(Go("0.4"), Turn("1", "0.25"), Go("2.4"));
            Assert.Equal("Berry", Child.child.curFood.name);
            Assert.Contains("childEatButton: button", Do("screen"));
            wish = Child.needsScript.curNeed;
            float ate = Progress("click WindowGame.ChildEatButton");
            Assert.Equal(wish == ChildNeedsScript.ChildNeed.EAT_BERRY ? 20 : 10, ate);
            Assert.False(Child.child.curFood._mesh.enabled);
            Assert.Equal(Child.curStageProgressValue / 200f, Managers.windowManager.windowGame.childBarOutside.mainFillImage.fillAmount, 3);
            wish = Child.needsScript.curNeed;
            Assert.True(wish == ChildNeedsScript.ChildNeed.NONE || Managers.windowManager.windowGame.childIconImage.sprite == Managers.windowManager.windowGame.childNeedSprites[(int)wish]);
            Assert.True(Managers.windowManager.windowGame.childIconBillboard.activeSelf);

            // It joins the squirrel's fight with the mouse near (0, 0, 32).
            AIScript mouse = GameObject.Find("Mouse").GetComponent<AIScript>();
            Do(Go("4.8"), "click WindowGame.AttackPressed true");
            // It patrols (0, 0, 32) - (4, 0, 36) and comes by within a round.
            for (int i = 0; i < 150 && mouse.curHealth == mouse.maxHealth; i++) Do("wait 0.1");
            Assert.Equal(ChildScript.ChildState.ATTACK, Child.state);
            for (int i = 0; i < 50 && mouse.curHealth > 0; i++) Do("wait 0.1");
            Assert.Equal(0, mouse.curHealth);
            Do("click WindowGame.AttackPressed false");

            // The uncall button sends it away; stage, progress and scale outlive a new start.
            string away = Do("click WindowGame.ChildUncallButton", "wait 2", "screen");
            Assert.Equal(ChildScript.ChildState.DISABLED, Child.state);
            Assert.Contains("childCallButton: button", away);
            float progress = Child.curStageProgressValue;
            Assert.True(progress >= drank + ate + 20);
            Do("quit");
            Play.ToSummer(keepData: true);
            Assert.Equal(2, Child.childStage);
            Assert.Equal(progress, Child.curStageProgressValue);
            Assert.Equal(0.7f, Child.curScale);
            Assert.Equal(0.7f, Child.child.transform.localScale.x);

            // Called out again, it grows up at the last stage: the grown-up screen, the
            // achievement, and the child and its buttons go.
            Assert.Contains("childCallButton: button", Do("click WindowGame.SpecialButton", "wait 1", "screen"));
            string again = Do("click WindowGame.ChildCallButton", "wait 2", "screen");
            Assert.Contains("childBarOutside: " + (progress / 200f).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture), again);
            string grown = Do("click WindowGame.ChildProgressButton 200", "wait 1", "screen");
            Assert.Contains("childGrowText", grown);
            Assert.DoesNotContain("childUncallButton", grown);
            Assert.Equal(3, Child.childStage);
            Assert.Equal(1f, Child.curScale);
            Assert.Equal(100f, Managers.playerManager.achieveScript.achieves["CgkImMuKmtgNEAIQJA"].percentCompleted);
            string after = Do("wait 5", "screen");
            Assert.DoesNotContain("childGrowText", after);
            foreach (string ui in new[] { "childCallButton", "childUncallButton", "childEatButton", "childSpecialButton", "childBarOutside" })
                Assert.DoesNotContain(ui, after);
            Assert.Equal(ChildScript.ChildState.DISABLED, Child.state);
            Assert.False(Managers.playerManager.sleeping);
        }

        // The stage rules, in the menu (no child in the scene).
        [Fact]
        public void BirthStageUpScaleAndTheLastStage()
        {
            Play.ToMenu();
            Child.AddStageProgress(0.5f);
            Assert.Equal(0, Child.childStage);
            Child.AddStageProgress(0.5f);
            Assert.Equal(1, Child.childStage);
            Assert.Equal(0f, Child.curStageProgressValue);
            Assert.Equal(Child.startStageScale[1], Child.curScale);

            Child.AddStageProgress(60);
            Child.AddStageProgress(39);
            Assert.Equal(1, Child.childStage);
            Assert.Equal(99f, Child.curStageProgressValue);
            Child.AddStageProgress(20, true);
            Assert.Equal(2, Child.childStage);
            Assert.Equal(0f, Child.curStageProgressValue);
            Assert.Equal(Child.startStageScale[2], Child.curScale);

            Child.AddStageProgress(199);
            Assert.Equal(2, Child.childStage);
            Assert.False(Managers.windowManager.windowGame.childGrowScreenBlock.activeSelf);
            Child.AddStageProgress(1);
            Assert.Equal(3, Child.childStage);
            Assert.Equal(Child.startStageScale[3], Child.curScale);
            Assert.True(Managers.windowManager.windowGame.childGrowScreenBlock.activeSelf);
            Assert.True(Managers.playerManager.sleeping);
            Assert.Equal(100f, Managers.playerManager.achieveScript.achieves["CgkImMuKmtgNEAIQJA"].percentCompleted);
            Play.Do("wait " + (Child.releaseScreenTime + 0.5f).ToString(System.Globalization.CultureInfo.InvariantCulture));
            Assert.False(Managers.windowManager.windowGame.childGrowScreenBlock.activeSelf);
            Assert.False(Managers.playerManager.sleeping);

            // Grown up: no more progress.
            Child.AddStageProgress(500);
            Assert.Equal(3, Child.childStage);
            Assert.Equal(0f, Child.curStageProgressValue);
        }

        [Fact]
        public void ChildButtonsRouteToStates()
        {
            Play.ToMenu();
            Assert.Equal(ChildScript.ChildState.DISABLED, Child.state);
            Messenger.Broadcast(GameEvent.CHILD_CALL_BUTTON);
            Assert.Equal(ChildScript.ChildState.SUMMON, Child.state);
            Messenger.Broadcast(GameEvent.CHILD_EAT_BUTTON);
            Assert.Equal(ChildScript.ChildState.EAT, Child.state);
            Messenger.Broadcast(GameEvent.CHILD_UNCALL_BUTTON);
            Assert.Equal(ChildScript.ChildState.RELEASE, Child.state);

            // The child special button drinks only when it is set to drink (set here as the water would).
            Managers.windowManager.childSpecialButtonState = WindowManager.ChildSpecialButtonState.DISABLE;
            Messenger.Broadcast(GameEvent.CHILD_SPECIAL_BUTTON);
            Assert.Equal(ChildScript.ChildState.RELEASE, Child.state);
            Managers.windowManager.childSpecialButtonState = WindowManager.ChildSpecialButtonState.CHILD_DRINK;
            Messenger.Broadcast(GameEvent.CHILD_SPECIAL_BUTTON);
            Assert.Equal(ChildScript.ChildState.DRINK, Child.state);
        }
    }
}
