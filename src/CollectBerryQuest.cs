/*
 * Tracks a quest to drop a random number of items with code 0 into the house. Init picks the
 * target and shows the progress and the localized quest name. IsSatisfies decides whether the
 * quest can be offered. EventAction counts matching drops and, on reaching the target, grants 60
 * experience and tells the quest spawner. Cancel clears the spawner's current quest and destroys
 * this object.
 */
using System;
using UnityEngine;

public class CollectBerryQuest : MonoBehaviour, IQuest
{
    public bool completed { get; private set; }
    public int helpImageId { get; private set; }
    public int curQuestProgress { get; set; }
    public int neededQuestProgress { get; set; }
    private int requiredLevel = 3;
    /// <summary>
    /// Indices into questHelpers: this quest is withheld while any listed helper's IsSatisfies
    /// still returns true.
    /// </summary>
    private int[] requireComplete = new int[1] { 0 };

    public void Init()
    {
        helpImageId = 13;
        completed = false;
        curQuestProgress = 0;
        // Integer Random.Range excludes the upper bound, so the target is 3, 4 or 5.
        neededQuestProgress = UnityEngine.Random.Range(3, 6);
        if (neededQuestProgress == 0) { neededQuestProgress = 1; }
        Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
        Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, helpImageId];
    }

    public bool IsSatisfies()
    {
        for (int a = 0; a < requireComplete.Length; a++)
        {
            if (Managers.questManager.questHelpers[requireComplete[a]].IsSatisfies()) { return false; }
        }
        // Winter rules the quest out before the level is checked.
        if (Managers.seasonManager.curSeason == SeasonManager.Season.WINTER) { return false; }
        if (Managers.playerManager.level >= requiredLevel) { return true; }
        else return false;
    }

    public void EventAction(QuestEvent e, int value1, int value2)
    {
        if (e == QuestEvent.DROP_IN_HOUSE && value1 == 0)
        {
            curQuestProgress += 1;
            if (curQuestProgress >= neededQuestProgress)
            {
                Managers.windowManager.windowGame.questProgress.text = String.Empty;
                Managers.playerManager.ExpGain(60);
                // completed is set before QuestCompleted runs, so it already reads true during
                // that call.
                completed = true;
                Managers.questManager.questSpawner.QuestCompleted(60,true);
            }
            else { Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress; }
        }
    }
    public void Cancel()
    {
        Managers.questManager.questSpawner.curQuest = null;
        Destroy(gameObject);
    }
}
