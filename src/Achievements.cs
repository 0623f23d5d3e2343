/*
 * Turns gameplay events into Google Play Games achievement updates. Init loads the player's
 * achievements into the achieves dictionary, keyed by id, when the player is authenticated. It
 * also sets authEnd so that scripts polling that flag can go on. Game objects then call
 * EventAction with an event and up to two untyped values, and it dispatches to one handler per
 * event. Most handlers check authentication and a loaded dictionary, then either set one
 * achievement to 100 percent and report it or increment counted achievements through the platform.
 * AllAchieve runs after every event, and flight tracking relies on FLY_START arriving before
 * FLY_END.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;


public class Achievements : MonoBehaviour {
	
	public bool achievesLoaded;
	/// <summary>
	/// Filled asynchronously by the LoadAchievements callback in Init and null until then, which is
	/// why handlers test achieves != null before indexing it.
	/// </summary>
	public Dictionary<string, IAchievement> achieves;
	public bool[] completedAchievements = new bool[17];


	/// <summary>
	/// Minimum straight-line distance between the take-off and landing positions for the distance
	/// achievement.
	/// </summary>
	public float achievement_aceDistance = 5f;
	/// <summary>
	/// Set at FLY_START and cleared at FLY_END, so a landing with no recorded take-off is ignored.
	/// </summary>
	private bool flyDistStarted;
	private Vector3 flyStartPos;
	private Vector3 flyEndPos;
	public bool flyTimeStarted;
	/// <summary>
	/// Seconds of flight needed. FlyTimeState counts in 0.2 s ticks, so the default of 18 is
	/// reached after 90 ticks.
	/// </summary>
	public float achievement_glider_timeToAchieve = 18f;
	private float secondsFly;
	private int startTime;
	private int endTime;

	/// <summary>
	/// Level thresholds are checked independently in GrowAchieve, so going from level 4 to 25
	/// reports both the 5 and the 20 achievement in one call.
	/// </summary>
	public int achievement_newbie_Level = 5;
	public int achievement_experienced_Level = 20;
	public int achievement_oldtimer_Level = 50;

	public int achievement_squaddie_Kills = 5;
	public int achievement_soldier_Kills = 20;
	public int achievement_veteran_Kills = 50;

	public int achievement_gatherer_FoodPieces = 10;
	public int achievement_gourmet_FoodPieces = 100;
	public int achievement_guttler_FoodPieces = 300;



	/// <summary>
	/// The load is requested only when authenticated, but authEnd is set either way, which releases
	/// waiters such as ExploreRegion.WaitAchieveLoad. Loading is asynchronous, so achieves may
	/// still be null when authEnd becomes true.
	/// </summary>
	public void Init()
	{
		if (Managers.playerManager.gpScript.authenticated)
		{
			Social.LoadAchievements (achievements =>
			{
				// Dictionary.Add throws on a repeated id, so each load builds a fresh dictionary.
				achieves = new Dictionary<string, IAchievement>();
				for (int i = 0; i < achievements.Length; i++)
				{
					
					achieves.Add(achievements[i].id, achievements[i]);
				}
				achievesLoaded = true;
			});
		}
		Managers.playerManager.gpScript.authEnd = true;
	}


	private void Start()
	{
		
	}

	private void Update()
	{
	}

	/// <summary>
	/// value1 carries a Vector3 for the fly events, an int for ENEMY_DEFEAT and the region's
	/// achievement id for REGION_EXPLORED. The casts unbox, so a value of another type throws.
	/// </summary>
	public void EventAction(AchievementsEvent e, object value1 = null, object value2 = null)
	{
		switch(e)
		{
			// Both fly handlers receive start and end, which keeps distance and time tracking in
			// step.
			case AchievementsEvent.FLY_START:
				flyDistanceAchieve(e, value1, value2);
				flyTimeAchieve(e, value1, value2);
				break;
			case AchievementsEvent.FLY_END:
				flyDistanceAchieve(e, value1, value2);
				flyTimeAchieve(e, value1, value2);
				break;
			case AchievementsEvent.FAMILY_CREATED:
				FamilyCreateAchieve();
				break;
			case AchievementsEvent.ENEMY_DEFEAT:
				// Value 3 also reports WolfDefeatAchieve before the general defeat count.
				if ((int)value1 == 3)
				{
					WolfDefeatAchieve();
				}
				EnemyDefeatAchieve();
				break; 
			case AchievementsEvent.GOLD_CORN:
				GoldCornsAchieve();
				break;
			case AchievementsEvent.HOUSE_VISITED:
				HouseVisitAchieve();
				break;
			case AchievementsEvent.LEVEL_UP:
				GrowAchieve();
				break;
			case AchievementsEvent.FOOD_EATED:
				EatAchieve();
				break;
			case AchievementsEvent.REGION_EXPLORED:
				ExploreAchieve(value1.ToString());
				break;
			case AchievementsEvent.CHILD_GROW:
				ChildGrowAchieve();
				break;
			case AchievementsEvent.WINTER_PASSED:
				WinterPassAchieve();
				break;
			case AchievementsEvent.ICE_CORN:
				IceCornAchieve();
				break;
			case AchievementsEvent.DIGGED:
				DiggedAchieve();
				break;
		}
		// Runs after every event, including ones not matched by the switch.
		AllAchieve();
	}

	/// <summary>
	/// Example: take-off at (0,0,0) and landing at (3,4,0) give a distance of 5, which meets the
	/// default threshold of 5.
	/// </summary>
	private void flyDistanceAchieve(AchievementsEvent e, object value1, object value2)
	{
		if (e == AchievementsEvent.FLY_START)
		{
			flyStartPos = (Vector3)value1;
			flyDistStarted = true;
		}
		// Clearing the flag makes a second FLY_END without a new start do nothing.
		if (e == AchievementsEvent.FLY_END && flyDistStarted)
		{
			
			flyEndPos = (Vector3)value1;
			flyDistStarted = false;
			float calcDist = Vector3.Distance(flyStartPos, flyEndPos);
			if (calcDist >= achievement_aceDistance && Managers.playerManager.gpScript.authenticated && achieves != null)
			{
				achieves["CgkImMuKmtgNEAIQAQ"].percentCompleted = 100f;
				achieves["CgkImMuKmtgNEAIQAQ"].ReportProgress(success => { });
				
			}
		}
	}

	private void GoldCornsAchieve()
	{
		// At 30 or more gold corns this also unlocks the gold skin in the store's skin state, and
		// it repeats on every later gold corn.
		if (Managers.playerManager.gpScript.authenticated && achieves != null && Managers.playerManager.curGoldCorns >= 30)
		{
			Managers.windowManager.windowStore.purchaser.skinsState["skin_gold"] = true;
			achieves["CgkImMuKmtgNEAIQAg"].percentCompleted = 100f;
			achieves["CgkImMuKmtgNEAIQAg"].ReportProgress(success => { });

		}
	}

	/// <summary>
	/// Timing starts only while the game window is active. A new take-off restarts it from zero
	/// because StopAllCoroutines ends any earlier FlyTimeState on this component.
	/// </summary>
	private void flyTimeAchieve(AchievementsEvent e, object value1, object value2)
	{
		if (e == AchievementsEvent.FLY_START && Managers.windowManager.windowGame.gameObject.activeSelf)
		{
			StopAllCoroutines();
			StartCoroutine(FlyTimeState());
		}
		if (e == AchievementsEvent.FLY_END && flyTimeStarted)
		{
			flyTimeStarted = false;
			// The flight is judged at landing: a take-off before the timer's next tick stops it.
			StopAllCoroutines();
			// FlyTimeState adds 0.2 before each wait, so secondsFly can run up to one tick ahead
			// of the real flight time.
			if (secondsFly >= achievement_glider_timeToAchieve && Managers.playerManager.gpScript.authenticated && achieves != null)
			{
				achieves["CgkImMuKmtgNEAIQAw"].percentCompleted = 100f;
				achieves["CgkImMuKmtgNEAIQAw"].ReportProgress(success => { });
			}
		}
	}
	/// <summary>
	/// The loop also ends if the game window closes mid-flight. In that case the achievement is
	/// judged here rather than at landing.
	/// </summary>
	IEnumerator FlyTimeState()
	{
		flyTimeStarted = true;
		secondsFly = 0f;
		while (flyTimeStarted && Managers.windowManager.windowGame.gameObject.activeSelf)
		{
			secondsFly += 0.2f;
			yield return new WaitForSeconds(0.2f);
		}
		if (secondsFly >= achievement_glider_timeToAchieve && Managers.playerManager.gpScript.authenticated && achieves != null)
		{
			achieves["CgkImMuKmtgNEAIQAw"].percentCompleted = 100f;
			achieves["CgkImMuKmtgNEAIQAw"].ReportProgress(success => { });
		}
	}

	private void FamilyCreateAchieve()
	{
		if (Managers.playerManager.gpScript.authenticated && achieves != null)
		{
			achieves["CgkImMuKmtgNEAIQBA"].percentCompleted = 100f;
			achieves["CgkImMuKmtgNEAIQBA"].ReportProgress(success => { });
		}
	}

	/// <summary>
	/// Also unlocks the terminator skin.
	/// </summary>
	private void WolfDefeatAchieve()
	{
		if (Managers.playerManager.gpScript.authenticated && achieves != null)
		{
			Managers.windowManager.windowStore.purchaser.skinsState["skin_terminator"] = true;
			achieves["CgkImMuKmtgNEAIQBQ"].percentCompleted = 100f;
			achieves["CgkImMuKmtgNEAIQBQ"].ReportProgress(success => { });
		}
	}

	/// <summary>
	/// The first achievement is reported for each visited house up to the first unvisited one,
	/// where the method returns. Getting through the whole array means every house was visited, so
	/// the second achievement is reported.
	/// </summary>
	private void HouseVisitAchieve()
	{
		if (Managers.playerManager.gpScript.authenticated && achieves != null)
		{
			for (int i = 0; i < Managers.playerManager.houses.Length; i++)
			{
				if (Managers.playerManager.houses[i].playerVisited)
				{
					achieves["CgkImMuKmtgNEAIQBg"].percentCompleted = 100f;
					achieves["CgkImMuKmtgNEAIQBg"].ReportProgress(success => { });
				}
				if (!Managers.playerManager.houses[i].playerVisited)
				{
					return;
				}
			}
			achieves["CgkImMuKmtgNEAIQBw"].percentCompleted = 100f;
			achieves["CgkImMuKmtgNEAIQBw"].ReportProgress(success => { });
		}
	}

	private void GrowAchieve()
	{
		if (Managers.playerManager.gpScript.authenticated && achieves != null)
		{
			if (Managers.playerManager.level >= achievement_newbie_Level)
			{
				achieves["CgkImMuKmtgNEAIQCA"].percentCompleted = 100f;
				achieves["CgkImMuKmtgNEAIQCA"].ReportProgress(success => { });
			}
				
			if (Managers.playerManager.level >= achievement_experienced_Level)
			{
				
				achieves["CgkImMuKmtgNEAIQCQ"].percentCompleted = 100f;
				achieves["CgkImMuKmtgNEAIQCQ"].ReportProgress(success => { });
			}
				
			if (Managers.playerManager.level >= achievement_oldtimer_Level)
			{
				achieves["CgkImMuKmtgNEAIQCg"].percentCompleted = 100f;
				achieves["CgkImMuKmtgNEAIQCg"].ReportProgress(success => { });
			}
		}
	}

	/// <summary>
	/// Each defeat adds one step to all three counted achievements. This handler does not need the
	/// dictionary, so it works before loading finishes.
	/// </summary>
	private void EnemyDefeatAchieve()
	{
		if (Managers.playerManager.gpScript.authenticated)
		{
			GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("CgkImMuKmtgNEAIQCw", 1, (bool succes) => { });
			GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("CgkImMuKmtgNEAIQDA", 1, (bool succes) => { });
			GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("CgkImMuKmtgNEAIQDQ", 1, (bool succes) => { });
		}
	}

	private void EatAchieve()
	{
		if (Managers.playerManager.gpScript.authenticated)
		{
			GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("CgkImMuKmtgNEAIQDg", 1, (bool succes) => { });
			GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("CgkImMuKmtgNEAIQDw", 1, (bool succes) => { });
			GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("CgkImMuKmtgNEAIQEA", 1, (bool succes) => { });
		}
	}

	/// <summary>
	/// Reports the region's own achievement when an id is given, then reports the combined one once
	/// all twelve region entries show 100 percent in the local dictionary.
	/// </summary>
	private void ExploreAchieve(string achieveId)
	{
		if (achieveId != string.Empty)
		{
			if (Managers.playerManager.gpScript.authenticated && achieves != null)
			{
				achieves[achieveId].percentCompleted = 100f;
				achieves[achieveId].ReportProgress(success => { });
			}
		}
		if (Managers.playerManager.gpScript.authenticated && achieves != null
			&& achieves["CgkImMuKmtgNEAIQHA"].percentCompleted == 100f
			&& achieves["CgkImMuKmtgNEAIQGg"].percentCompleted == 100f
			&& achieves["CgkImMuKmtgNEAIQGA"].percentCompleted == 100f
			&& achieves["CgkImMuKmtgNEAIQHQ"].percentCompleted == 100f
			&& achieves["CgkImMuKmtgNEAIQHw"].percentCompleted == 100f
			&& achieves["CgkImMuKmtgNEAIQFg"].percentCompleted == 100f
			&& achieves["CgkImMuKmtgNEAIQHg"].percentCompleted == 100f
			&& achieves["CgkImMuKmtgNEAIQEw"].percentCompleted == 100f
			&& achieves["CgkImMuKmtgNEAIQGw"].percentCompleted == 100f
			&& achieves["CgkImMuKmtgNEAIQEg"].percentCompleted == 100f
			&& achieves["CgkImMuKmtgNEAIQFw"].percentCompleted == 100f
			&& achieves["CgkImMuKmtgNEAIQGQ"].percentCompleted == 100f)
		{
			achieves["CgkImMuKmtgNEAIQIA"].percentCompleted = 100f;
			achieves["CgkImMuKmtgNEAIQIA"].ReportProgress(success => { });
		}
	}

	/// <summary>
	/// Reports the final achievement once every other dictionary entry shows 100 percent. The
	/// incremented achievements are not updated in this dictionary by this class, so they count
	/// only as their loaded value shows.
	/// </summary>
	private void AllAchieve()
	{
		if (Managers.playerManager.gpScript.authenticated && achieves != null)
		{
			foreach (KeyValuePair<string,IAchievement> ach in achieves)
			{
				if (ach.Value.percentCompleted != 100f && ach.Key != "CgkImMuKmtgNEAIQEQ")
				{
					return;
				}
			}
			achieves["CgkImMuKmtgNEAIQEQ"].percentCompleted = 100f;
			achieves["CgkImMuKmtgNEAIQEQ"].ReportProgress(success => { });
		}
	}

	private void WinterPassAchieve()
	{
		if (Managers.playerManager.gpScript.authenticated && achieves != null)
		{
			achieves["CgkImMuKmtgNEAIQIw"].percentCompleted = 100f;
			achieves["CgkImMuKmtgNEAIQIw"].ReportProgress(success => { });
		}
	}

	private void ChildGrowAchieve()
	{
		if (Managers.playerManager.gpScript.authenticated && achieves != null)
		{
			achieves["CgkImMuKmtgNEAIQJA"].percentCompleted = 100f;
			achieves["CgkImMuKmtgNEAIQJA"].ReportProgress(success => { });
		}
	}

	private void IceCornAchieve()
	{
		// Requires curIceCorns to reach maxIceCorns. The ice skin key is set if it is present and
		// added otherwise.
		if (Managers.playerManager.gpScript.authenticated && achieves != null && Managers.itemManager.curIceCorns >= Managers.itemManager.maxIceCorns)
		{
			if (Managers.windowManager.windowStore.purchaser.skinsState.ContainsKey("skin_ice"))
			{
				Managers.windowManager.windowStore.purchaser.skinsState["skin_ice"] = true;
			}
			else
				Managers.windowManager.windowStore.purchaser.skinsState.Add("skin_ice", true);
			achieves["CgkImMuKmtgNEAIQJg"].percentCompleted = 100f;
			achieves["CgkImMuKmtgNEAIQJg"].ReportProgress(success => { });
		}
	}

	private void DiggedAchieve()
	{
		// Needs 20 or more digs counted by the item manager.
		if (Managers.playerManager.gpScript.authenticated && achieves != null && Managers.itemManager.curDigged >= 20)
		{
			achieves["CgkImMuKmtgNEAIQJQ"].percentCompleted = 100f;
			achieves["CgkImMuKmtgNEAIQJQ"].ReportProgress(success => { });
		}
	}
}
