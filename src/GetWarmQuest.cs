/*
 * Asks a freezing player to warm back up in winter. Init snapshots curFreeze as progress and
 * maxFreeze as the target, shows progress as a percentage, and starts QuestState. QuestState polls
 * every 0.3 seconds and completes the quest with 100 experience once curFreeze reaches the stored
 * maximum. EventAction ignores all events, because the coroutine drives progress.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GetWarmQuest : MonoBehaviour, IQuest
{
    public bool completed { get; private set; }
    public int helpImageId { get; private set; }
    public int curQuestProgress { get; set; }
    public int neededQuestProgress { get; set; }
    private int requiredLevel = 10;

    public void Init()
    {
        helpImageId = 20;
        completed = false;
        curQuestProgress = (int)Managers.playerManager.freezeStats.curFreeze;
        neededQuestProgress = (int)Managers.playerManager.freezeStats.maxFreeze;
        // Shown as a percent: curFreeze 25 of maxFreeze 100 gives 25/100. The float cast keeps the
        // division from truncating to 0.
        Managers.windowManager.windowGame.questProgress.text = (int)(((float)curQuestProgress / neededQuestProgress) * 100) + "/" + 100;
        StartCoroutine(QuestState());
        Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, helpImageId];
    }
    public bool IsSatisfies()
    {
        if(!Managers.questManager.questHelpers[0].IsSatisfies())
        {
            if(Managers.seasonManager.curSeason == SeasonManager.Season.WINTER)
            {
                // Offered when the freeze ratio is under 30 percent; for example, 20 of 100 gives
                // 0.2.
                if(Managers.playerManager.freezeStats.curFreeze/Managers.playerManager.freezeStats.maxFreeze < ((float)30 / 100)) { return true; }
            }
        }
        return false;
    }
    public void EventAction(QuestEvent e, int value1, int value2)
    {        
    }
    private IEnumerator QuestState()
    {
        while (true)
        {
            curQuestProgress = (int)Managers.playerManager.freezeStats.curFreeze;
            // Compared against the maximum captured in Init, not a fresh read of maxFreeze.
            if (curQuestProgress < neededQuestProgress)
            {
                Managers.windowManager.windowGame.questProgress.text = (int)(((float)curQuestProgress / neededQuestProgress)*100) + "/" + 100;
            }
            else
            {
                Managers.playerManager.ExpGain(100);
                Managers.windowManager.windowGame.questProgress.text = String.Empty;
                completed = true;
                Managers.questManager.questSpawner.QuestCompleted(100,true);
                yield break;
            }
            yield return new WaitForSeconds(0.3f);
        }
    }

    public void Cancel()
    {
        // Destroy only takes effect later in the frame, so the polling is stopped at once.
        StopAllCoroutines();
        Managers.questManager.questSpawner.curQuest = null;
        Destroy(gameObject);
    }
}
