/*
 * Asks the player to drop items with code 1 into the house 3 to 5 times outside winter. Init rolls
 * the target and writes the name, then the progress, to the game window. EventAction increments on
 * each matching drop and completes with 60 experience at the target. Cancel hands the slot back to
 * the quest spawner before destroying the object.
 */
using System;
using UnityEngine;

public class CollectMushroomQuest : MonoBehaviour, IQuest
{
    public bool completed { get; private set; }
    public int helpImageId { get; private set; }
    public int curQuestProgress { get; set; }
    public int neededQuestProgress { get; set; }
    private int[] requireComplete = new int[1] { 0 };
    private int requiredLevel = 3;

    public void Init()
    {
        helpImageId = 15;
        completed = false;
        curQuestProgress = 0;
        // Random.Range(3, 6) on ints yields 3 to 5; for example, a roll of 4 shows 0/4.
        neededQuestProgress = UnityEngine.Random.Range(3, 6);
        if(neededQuestProgress == 0) { neededQuestProgress = 1;}
        Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, helpImageId];
        Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress; 
    }

    public bool IsSatisfies()
    {
        for (int a = 0; a < requireComplete.Length; a++)
        {
            if (Managers.questManager.questHelpers[requireComplete[a]].IsSatisfies()) { return false; }
        }
        // Checked after the prerequisite loop, so winter blocks the quest regardless of level.
        if (Managers.seasonManager.curSeason == SeasonManager.Season.WINTER) { return false; }
        if( Managers.playerManager.level >= requiredLevel) { return true; }
        return false;
    }
    public void EventAction(QuestEvent e, int value1, int value2)
    {
        if (e == QuestEvent.DROP_IN_HOUSE && value1 == 1)
        {
            curQuestProgress += 1;
            if (curQuestProgress >= neededQuestProgress)
            {
                // The label is blanked before the spawner is told, so no stale count stays on
                // screen.
                Managers.windowManager.windowGame.questProgress.text = String.Empty;
                Managers.playerManager.ExpGain(60);
                completed = true;
                Managers.questManager.questSpawner.QuestCompleted(60, true);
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
