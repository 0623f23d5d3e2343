/*
 * Mirrors the player's house nest-building state as a quest. Progress is never counted here: Init
 * and each relevant event copy curNest and completeNest from the house, and completion is read
 * from house.haveNest. Entering a house with a finished nest pays 20 experience. Dropping an item
 * with code 11 that finishes the nest pays 60. Both paths then notify the quest spawner.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CraftNest : MonoBehaviour, IQuest
{
    public bool completed { get; private set; }
    public int helpImageId { get; private set; }
    public int curQuestProgress { get; set; }
    public int neededQuestProgress { get; set; }

    public void Init()
    {
        helpImageId = 1;
        completed = false;
        // Read straight from the house, so Init expects playerManager.house to be set, as
        // IsSatisfies requires.
        curQuestProgress = Managers.playerManager.house.curNest;
        neededQuestProgress = Managers.playerManager.house.completeNest;
        Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
        Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, helpImageId];
    }
    public bool IsSatisfies()
    {
        // Offered only when a house exists and its nest is unfinished.
        if (Managers.playerManager.house != null && !Managers.playerManager.house.haveNest) { return true; }
        return false;
    }
    public void EventAction(QuestEvent e, int value1, int value2)
    {
        if (e == QuestEvent.HOUSE_ENTER)
        {
            if (Managers.playerManager.house.haveNest)
            {
                // Nest already finished: completes with the smaller 20-experience reward.
                curQuestProgress = neededQuestProgress;
                Managers.windowManager.windowGame.questProgress.text = String.Empty;
                Managers.playerManager.ExpGain(20);
                completed = true;
                Managers.questManager.questSpawner.QuestCompleted(20,true);
            }
            else
            {
                // Nest unfinished: re-read the house counters so the label shows current progress,
                // for example 2/5.
                curQuestProgress = Managers.playerManager.house.curNest;
                neededQuestProgress = Managers.playerManager.house.completeNest;
                Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
            }
        }
        if (e == QuestEvent.DROP_IN_HOUSE && value1 == 11)
        {
            // The counters are copied before the haveNest check, so curQuestProgress holds the
            // house value on either branch.
            curQuestProgress = Managers.playerManager.house.curNest;
            neededQuestProgress = Managers.playerManager.house.completeNest;
            if (Managers.playerManager.house.haveNest)
            {
                Managers.windowManager.windowGame.questProgress.text = String.Empty;
                Managers.playerManager.ExpGain(60);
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
