using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Tests
{
    // Creatures, quests and explore regions, from the player's commands in the summer scene. The squirrel
    // starts at (0,0,0) facing +z and walks 5 m/s; `axis Horizontal 1` turns it 300 deg/s (a command runs one
    // frame of 1/30 s, so "axis Horizontal 1, wait 0.26, axis Horizontal 0" turns 90 deg to the right).
    public class CreatureQuestTests
    {
        static AIScript Creature(AIid id)
        {
            return Host.FindAll<AIScript>().First(a => a.AIid == id);
        }

        static string Stored()
        {
            string path = Play.dataPath + "playgames.txt";
            return File.Exists(path) ? File.ReadAllText(path) : "";
        }

        static string Turn(string axis, string seconds)
        {
            return Play.Do("axis Horizontal " + axis, "wait " + seconds, "axis Horizontal 0");
        }

        static string Walk(string seconds)
        {
            return Play.Do("axis Vertical 1", "wait " + seconds, "axis Vertical 0");
        }

        // Drops the offered quest (the cancel button comes on a few seconds after an offer, the next
        // offer follows 3 s after a drop) until `name` is offered; returns that screen.
        static string OfferUntil(string name)
        {
            for (int offers = 0; offers < 60; offers++)
            {
                string screen = Play.Poll("questHelpButton: button\n");
                if (screen.Contains("questName: " + name + "\n")) return screen;
                Play.Poll("questCancelButton: button\n");
                Play.Do("click WindowGame.QuestCancelButton");
            }
            throw new Exception(name + " was not offered");
        }

        // Arranges a precondition: the quest at list index `index` (needing one event) in place of the
        // one the spawner offers next, through the spawner's own restore of a saved quest.
        static void InPlaceOfTheOffer(int index)
        {
            Play.Poll("questHelpButton: button\n");
            Managers.questManager.questSpawner.curQuest.Cancel();
            Managers.questManager.questSpawner.LoadQuest(index, 0, 1);
        }

        // Waits in half seconds (at most 15 s) until the screen shows `text`.
        [Fact]
        public void EachCreatureWalksBetweenItsWaypoints()
        {
            Play.ToSummer();
            Play.Do("wait 2"); // each comes out at one of its waypoints, at random
            AIScript[] all = Host.FindAll<AIScript>().ToArray();
            Assert.Equal(5, all.Select(a => a.AIid).Distinct().Count());
            Vector3[] start = all.Select(a => a.transform.position).ToArray();
            // Each one pauses 8-10 s at the waypoint it came out at, then walks to its other one.
            Play.Do("wait 18");
            // Patrols (Levels.Creatures): mouse (0,32)-(4,36), snake (28,28)-(32,24), squirrel (-28,28)-(-32,24),
            // wolf (0,-45)-(6,-50), badger (40,-10)-(40,-18).
            Vector3[][] ends =
            {
                new[] { new Vector3(0, 0, 32), new Vector3(4, 0, 36) }, new[] { new Vector3(28, 0, 28), new Vector3(32, 0, 24) },
                new[] { new Vector3(-28, 0, 28), new Vector3(-32, 0, 24) }, new[] { new Vector3(0, 0, -45), new Vector3(6, 0, -50) },
                new[] { new Vector3(40, 0, -10), new Vector3(40, 0, -18) }
            };
            for (int i = 0; i < all.Length; i++)
            {
                Vector3[] way = ends[(int)all[i].AIid];
                int from = Vector3.Distance(start[i], way[0]) < 0.1f ? 0 : 1;
                Assert.True(Vector3.Distance(start[i], way[from]) < 0.1f, all[i].name + " came out off its waypoints");
                Assert.True(Vector3.Distance(all[i].transform.position, way[1 - from]) < 1f, all[i].name + " is at " + all[i].transform.position);
            }
        }

        [Fact]
        public void WolfChasesAndBitesTheSquirrelThenDiesToItsAttacks()
        {
            Play.ToSummer();
            Turn("1", "0.5667");
            Walk("6.6"); // to (0,0,-33): 12 m from the wolf's patrol (0,-45)-(6,-50), within its 15 m range
            AIScript wolf = Creature(AIid.WOLF);
            long exp = Managers.playerManager.totalExp;
            Play.Do("click WindowGame.AttackPressed true");
            StringBuilder seen = new StringBuilder();
            for (int i = 0; i < 40 && wolf.curHealth > 0; i++) seen.Append(Play.Do("wait 1", "screen"));

            string fight = seen.ToString();
            Assert.Equal(0, wolf.curHealth);
            Assert.Contains("aggroText: Agression!", fight);
            Assert.Contains("enemyHealthName: Wolf", fight);
            Assert.Matches(@"enemyHealthBar: 0\.[1-9]", fight);
            Assert.True(Managers.playerManager.curHealth < 100 && Managers.playerManager.curHealth > 0);
            Assert.Equal(exp + 50, Managers.playerManager.totalExp);
            Assert.Contains("achievement CgkImMuKmtgNEAIQCw 1", Stored()); // enemy defeats counted
            Assert.Contains("achievement CgkImMuKmtgNEAIQBQ 1", Stored()); // the wolf's own award
            Assert.True(Managers.windowManager.windowStore.purchaser.skinsState["skin_terminator"]);

            Assert.DoesNotContain("enemyHealthName", Play.Do("click WindowGame.AttackPressed false", "wait 2", "screen"));
        }

        [Fact]
        public void CreatureGivesUpTheChaseBeyondItsOffRangeAndHeals()
        {
            Play.ToSummer();
            Turn("-0.5", "0.26");
            Walk("6.2"); // 31 m to the north-west: near the enemy squirrel's patrol (-28,28)-(-32,24), range 10
            AIScript enemy = Creature(AIid.SQUIRREL);
            for (int i = 0; i < 20 && Managers.playerManager.curHealth == 100; i++) Play.Do("wait 1");
            Assert.True(Managers.playerManager.curHealth < 100);
            Assert.True(enemy.aggressionEnable);

            string hit = Play.Do("click WindowGame.AttackButton", "screen");
            Assert.Equal(40, enemy.curHealth);
            Assert.Contains("enemyHealthName: Squirrel", hit);

            Turn("1", "0.5667");
            Walk("6"); // 30 m back: beyond its 25 m from where the chase began
            Play.Do("wait 1");
            Assert.False(enemy.aggressionEnable);
            Assert.True(enemy.aggressionPause);
            Assert.Equal(50, enemy.curHealth);
            int health = Managers.playerManager.curHealth;
            string after = Play.Do("wait 5", "screen");
            Assert.Equal(health, Managers.playerManager.curHealth);
            Assert.True(Vector3.Distance(enemy.transform.position, Managers.playerManager.playerScript.transform.position) > 10f);
            Assert.DoesNotContain("enemyHealthName", after);
        }

        [Fact]
        public void HuntQuestCountsTheKillOfItsCreatureWhichComesBack()
        {
            Play.ToSummer();
            Play.EnterHouse();
            // Precondition that long play would give: the mouse hunt is one offer in about six, ~50 s of
            // dropping quests each time on average.
            InPlaceOfTheOffer(11);
            Assert.Contains("questName: Hunting: Mouse\n", Play.Do("screen"));
            Play.Do("click WindowGame.SpecialButton"); // out at (6,0,0), facing +z as inside
            Walk("6.8");
            Turn("-1", "0.26"); // at (6,0,34), facing -x across the mouse's patrol (0,32)-(4,36)
            AIScript mouse = Creature(AIid.MOUSE);
            long exp = Managers.playerManager.totalExp;
            Play.Do("click WindowGame.AttackPressed true");
            for (int i = 0; i < 40 && mouse.curHealth > 0; i++) Play.Do("wait 1");
            Play.Do("click WindowGame.AttackPressed false");

            Assert.Equal(0, mouse.curHealth);
            Assert.Contains("questReward: +40", Play.Do("screen"));
            Assert.Equal(exp + 10 + 40, Managers.playerManager.totalExp);

            // It comes back 20 s (respawnInterval) after dying (3 s) and sinking away.
            Play.Do("wait 20");
            Assert.Equal(0, mouse.curHealth);
            Assert.False(mouse.GetComponentInChildren<SkinnedMeshRenderer>().enabled);
            Play.Do("wait 7");
            Assert.Equal(20, mouse.curHealth);
            Assert.True(mouse.transform.localScale.x > 0.99f);
            Assert.True(mouse.GetComponentInChildren<SkinnedMeshRenderer>().enabled);
        }

        [Fact]
        public void QuestIsOfferedExplainedAdvancedAndRewardedThenTheNextIsOffered()
        {
            Play.ToSummer();
            Assert.DoesNotContain("questName", Play.Do("screen"));
            // The spawner waits 3 s, then rolls the list each frame until a quest on offer comes up.
            string offered = Play.Poll("questHelpButton: button\n");
            Assert.Contains("questName: Find Home\n", offered);
            Assert.Contains("questProgress: 0/1", offered);
            Assert.Contains("questHelpButton: button\n", offered);

            string help = Play.Do("click WindowGame.QuestHelpOpen", "wait 1", "screen");
            Assert.Contains("(paused)", help);
            Assert.Contains("[WindowQuestHelp]", help);
            Assert.Contains("questHelpDescription: Quest \"Find Home\"", help);
            string back = Play.Do("click WindowQuestHelp.BackClose", "screen");
            Assert.DoesNotContain("(paused)", back);
            Assert.DoesNotContain("[WindowQuestHelp]", back);
            Assert.Contains("[WindowGame]", back);

            long exp = Managers.playerManager.totalExp;
            Play.Poll("questCancelButton: button\n");
            Play.EnterHouse();
            string done = Play.Do("screen");
            Assert.Contains("questReward: +60", done);
            Assert.Contains("questHelpButton: button (off)", done);
            Assert.Contains("questCancelButton: button (off)", done);
            Assert.Equal(exp + 60, Managers.playerManager.totalExp);
            string next = Play.Poll("questHelpButton: button\n");
            Assert.DoesNotContain("questName: Find Home", next);
            Assert.Matches(@"questName: .+\n  questProgress: \d+/\d+", next);
            Assert.Contains("questHelpButton: button\n", next);
        }

        [Fact]
        public void QuestCancelComesOnAfterFiveSecondsAndDropsTheQuest()
        {
            Play.ToSummer();
            Assert.Contains("questCancelButton: button (off)", Play.Poll("questHelpButton: button\n"));
            Assert.Contains("questCancelButton: button (off)", Play.Do("wait 4", "screen"));
            Assert.Contains("questCancelButton: button\n", Play.Do("wait 1.5", "screen"));

            string dropped = Play.Do("click WindowGame.QuestCancelButton", "screen");
            Assert.DoesNotContain("questProgress", dropped);
            Assert.DoesNotContain("questReward", dropped);
            Assert.Contains("questHelpButton: button (off)", dropped);
            Assert.Contains("questCancelButton: button (off)", dropped);
            Assert.Null(Managers.questManager.questSpawner.curQuest);
            // Without a house, Find Home is the only quest on offer.
            Assert.Contains("questHelpButton: button (off)", Play.Do("wait 2.5", "screen"));
            Assert.Contains("questProgress: 0/1", Play.Poll("questHelpButton: button\n"));
        }

        [Fact]
        public void SavedQuestComesBackWithItsProgress()
        {
            Play.ToSummer();
            Play.Do("wait 2");
            Walk("0.4");
            Play.Do("click WindowGame.PickButton"); // the acorn at (0,0,3)
            Play.EnterHouse();
            string offered = OfferUntil("Collect food");
            string needed = Regex.Match(offered, @"questProgress: 0/(\d)").Groups[1].Value;
            Assert.Contains("questProgress: 1/" + needed, Play.Do("click WindowGame.PickButton", "wait 1", "screen")); // dropped in the house
            Play.Do("quit");

            Play.ToSummer(keepData: true);
            string back = Play.Do("wait 1", "screen");
            Assert.Contains("questName: Collect food\n", back);
            Assert.Contains("questProgress: 1/" + needed, back);
            Assert.Contains("questHelpButton: button\n", back);
        }

        [Fact]
        public void WalkingIntoARegionReportsItOnceAndItStaysExplored()
        {
            Play.ToSummer();
            Assert.NotNull(GameObject.Find("Region4"));
            Walk("11.5"); // 58 m ahead, into region 4 at (0,0,60)
            Assert.Contains("achievement CgkImMuKmtgNEAIQFw 1", Stored());
            Assert.Null(GameObject.Find("Region4"));
            string shown = Play.Do("click WindowGame.MenuButton", "click WindowMenu.AchievementsButton");
            Assert.Contains("explorer_region_4 (CgkImMuKmtgNEAIQFw): completed", shown);
            Assert.Contains("explorer_region_3 (CgkImMuKmtgNEAIQFg): 0%", shown);
            Play.Do("quit");

            // On the same data the explored region is gone from the start; the others are there.
            Play.ToSummer(keepData: true);
            Assert.Null(GameObject.Find("Region4"));
            Assert.NotNull(GameObject.Find("Region3"));
        }

        [Fact]
        public void TerritoryExploredCompletesTheExploreQuest()
        {
            Play.ToSummer();
            Play.EnterHouse("-1");
            // Precondition that long play would give: level 3 (215 XP) and the explore quest, one offer
            // in a dozen or so at that level.
            Managers.playerManager.level = 3;
            InPlaceOfTheOffer(9);
            Assert.Contains("questName: Explore\n", Play.Do("screen"));

            // Out of house B at (-6,0,0), facing +z as inside; 10 deg to the right, clear of the tree.
            Play.Do("click WindowGame.SpecialButton");
            Turn("0.25", "0.1");
            long exp = Managers.playerManager.totalExp;
            Walk("11.5"); // into region 4 at (0,0,60)
            Assert.True(Stored().Contains("achievement CgkImMuKmtgNEAIQFw 1"), Play.Do("screen"));
            Assert.Contains("questReward: +40", Play.Do("screen"));
            Assert.True(Managers.playerManager.totalExp >= exp + 40);
        }
    }
}
