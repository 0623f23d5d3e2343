/*
 * A one-step quest that completes when a GOLD_CORN_FINDED event arrives, paying 60 experience and
 * notifying the quest spawner. IsSatisfies offers it only after helper 0 stops qualifying, only
 * outside winter, and only to a signed-in player whose achievement table is loaded and whose keyed
 * achievement is below 100 percent. Init shows 0/1 and the localized name.
 */
using System;
using UnityEngine;

public class GoldCornQuest : MonoBehaviour, IQuest
{
    public bool completed { get; private set; }
    public int curQuestProgress { get; set; }
    public int neededQuestProgress { get; set; }
    public int helpImageId { get; private set; }

    private int requiredLevel = 1;
    private int[] requireComplete = new int[1] { 0 };
    public void Init()
    {
        helpImageId = 8;
        completed = false;
        curQuestProgress = 0;
        neededQuestProgress = 1;
        Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
        Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, helpImageId];
    }
    public bool IsSatisfies()
    {
        // Each nested condition must hold; failing any of them falls through to the final false.
        if (!Managers.questManager.questHelpers[0].IsSatisfies())
        {
            if(Managers.seasonManager.curSeason != SeasonManager.Season.WINTER)
            {
                if (Managers.playerManager.gpScript.authenticated)
                {
                    if (Managers.playerManager.achieveScript.achieves != null)
                    {
                        if (Managers.playerManager.achieveScript.achieves["CgkImMuKmtgNEAIQAg"].percentCompleted != 100)
                        {
                             return true;
                        }
                    }
                }
            }
        }
        return false;
    }
    public void EventAction(QuestEvent e, int value1, int value2)
    {
        if (e == QuestEvent.GOLD_CORN_FINDED)
        {
            // Progress jumps straight to the target, because a single find completes the quest.
            curQuestProgress = neededQuestProgress;
            Managers.windowManager.windowGame.questProgress.text = String.Empty;
            Managers.playerManager.ExpGain(60);
            completed = true;
            Managers.questManager.questSpawner.QuestCompleted(60,true);
        }
    }

    public void Cancel()
    {
        Managers.questManager.questSpawner.curQuest = null;
        Destroy(gameObject);
    }
}
