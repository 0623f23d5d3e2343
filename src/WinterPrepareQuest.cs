/*
 * A late-summer quest that tracks the house food against maxFood. Init copies both values into the
 * progress fields. Each DROP_IN_HOUSE event with a first value below 10 re-reads them, and once
 * curFood is no longer below maxFood the quest pays 100 experience and completes through the
 * spawner.
 */
using UnityEngine;

public class WinterPrepareQuest : MonoBehaviour, IQuest
{
    public bool completed { get; private set; }

    public int helpImageId { get; private set; }

    public int curQuestProgress { get; set; }

    public int neededQuestProgress { get; set; }

    public void Init()
    {
        this.helpImageId = 19;
        this.completed = false;

        curQuestProgress = Managers.playerManager.house.curFood;
        neededQuestProgress = Managers.playerManager.house.maxFood;

        Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
        Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, helpImageId];
    }

    /// <summary>
    /// maxFood / 2 is integer division: maxFood 9 gives 4, so curFood must be 3 or less.
    /// </summary>
    public bool IsSatisfies()
    {
        // Needs at least 80 percent of the summer timer used and food below half capacity.
        // Example: maxFood 10 means curFood of 4 or less.
        if(!Managers.questManager.questHelpers[0].IsSatisfies() && Managers.seasonManager.curSeason_Cooldown_Mins / Managers.seasonManager.season_Interval_Min[(int)Managers.seasonManager.curSeason] >= 0.8f && Managers.seasonManager.curSeason == SeasonManager.Season.SUMMER && Managers.playerManager.house.curFood < (Managers.playerManager.house.maxFood / 2))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void EventAction(QuestEvent e, int value1, int value2)
    {
        if (e == QuestEvent.DROP_IN_HOUSE && value1 < 10)
        {
            // Both values are read again on each drop, so a change to maxFood during the quest
            // shows up in the target.
            if (Managers.playerManager.house.curFood < Managers.playerManager.house.maxFood)
            {
                curQuestProgress = Managers.playerManager.house.curFood;
                neededQuestProgress = Managers.playerManager.house.maxFood;

                Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
            }
            else
            {
                // Covers curFood equal to or above maxFood, pinning progress to the target before
                // completing.
                curQuestProgress = neededQuestProgress;
                Managers.playerManager.ExpGain(100);
                Managers.windowManager.windowGame.questProgress.text = string.Empty;
                completed = true;
                Managers.questManager.questSpawner.QuestCompleted(100);
            }
        }
    }

    public void Cancel()
    {
        // Stops any coroutines running on this component before the object is destroyed.
        this.StopAllCoroutines();
        Managers.questManager.questSpawner.curQuest = null;
        Destroy(this.gameObject);
    }
}
