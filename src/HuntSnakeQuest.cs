/*
 * Tracks kills reported as AI_KILLED with value1 1, toward a random target of 1 or 2. The quest is
 * offered from level 3, outside winter, once helper 0 no longer qualifies. Each kill refreshes the
 * progress label. The kill that equals the target clears the label, pays 50 experience per kill
 * and notifies the quest spawner. Cancel releases the spawner slot and destroys the object.
 */
using System;
using UnityEngine;

public class HuntSnakeQuest : MonoBehaviour, IQuest
{
    public bool completed { get; private set; }
    public int helpImageId { get; private set; }
    public int curQuestProgress { get; set; }
    public int neededQuestProgress { get; set; }

    private int AIKilledId;
    private int[] AITarget = new int[1] { 0 };
    private int[] requireComplete = new int[1] { 0 };
    private int requiredLevel = 3;

    public void Init()
    {
        helpImageId = 12;
        completed = false;
        curQuestProgress = 0;
        neededQuestProgress = UnityEngine.Random.Range(1, 3);
        Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
        Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, helpImageId];
    }
    public bool IsSatisfies()
    {
        for (int a = 0; a < requireComplete.Length; a++)
        {
            if (Managers.questManager.questHelpers[requireComplete[a]].IsSatisfies()) { return false; }
        }

        // Winter is checked after the prerequisites and before the level, so it blocks the quest
        // at any level.
        if(Managers.seasonManager.curSeason == SeasonManager.Season.WINTER) { return false; }
        if (Managers.playerManager.level >= requiredLevel) { return true; }     
        return false;
    }
    public void EventAction(QuestEvent e, int value1, int value2)
    {
        if (e == QuestEvent.AI_KILLED && value1 == 1)
        {
            curQuestProgress += 1;
            // The label is written before the target check, then blanked if this kill completes
            // the quest.
            Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
            if (curQuestProgress == neededQuestProgress)
            {
                Managers.windowManager.windowGame.questProgress.text = String.Empty;
                // 50 per kill: a 2-kill target pays 100 and reports 100 to QuestCompleted.
                Managers.playerManager.ExpGain(curQuestProgress * 50);
                completed = true;
                Managers.questManager.questSpawner.QuestCompleted(curQuestProgress * 50,true);
            }
        }
    }

    public void Cancel()
    {
        Managers.questManager.questSpawner.curQuest = null;
        Destroy(gameObject);
    }
}
