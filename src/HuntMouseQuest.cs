/*
 * Hunting quest for kills reported with value1 0, open from level 0 after helper 0 stops
 * qualifying. Init rolls a 1- or 2-kill target and fills the labels. EventAction counts matching
 * AI_KILLED events and redraws the label each time. On the kill that equals the target, it clears
 * the label, grants 40 experience per kill and reports to the quest spawner.
 */
using System;
using UnityEngine;

public class HuntMouseQuest : MonoBehaviour, IQuest
{
    public bool completed { get; private set; }
    public int helpImageId { get; private set; }
    public int curQuestProgress { get; set; }
    public int neededQuestProgress { get; set; }

    private int AIKilledId;
    private int requiredLevel = 0;
    private int[] AITarget = new int[1] { 0 };
    private int[] requireComplete = new int[1] { 0 };
    public void Init()
    {
        helpImageId = 11;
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
        // requiredLevel is 0, so any non-negative level passes and only the prerequisite loop can
        // block the quest.
        if (Managers.playerManager.level >= requiredLevel) { return true; }
        return false;
    }
    public void EventAction(QuestEvent e, int value1, int value2)
    {
        if (e == QuestEvent.AI_KILLED && value1 == 0)
        {
            curQuestProgress += 1;
            Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
            if (curQuestProgress == neededQuestProgress)
            {
                Managers.windowManager.windowGame.questProgress.text = String.Empty;
                // The reward is 40 per kill: 1 kill gives 40, 2 give 80.
                Managers.playerManager.ExpGain(curQuestProgress * 40);
                completed = true;
                Managers.questManager.questSpawner.QuestCompleted(curQuestProgress * 40,true);
            }
        }
    }

    public void Cancel()
    {
        Managers.questManager.questSpawner.curQuest = null;
        Destroy(gameObject);
    }
}
