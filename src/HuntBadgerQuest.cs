/*
 * Counts AI_KILLED events with value1 4 toward a random target of 1 or 2 kills. The quest is
 * offered from level 3 once helper 0 no longer qualifies. Each kill updates the progress label. On
 * reaching the target the label is cleared, experience scaled by the kill count is granted, and
 * the quest spawner is told. Cancel frees the spawner slot and destroys the object.
 */
using System;
using UnityEngine;

public class HuntBadgerQuest : MonoBehaviour, IQuest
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
        helpImageId = 21;
        completed = false;
        curQuestProgress = 0;
        // Integer Random.Range(1, 3) yields 1 or 2.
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
        if (Managers.playerManager.level >= requiredLevel) { return true; }
        return false;
    }
    public void EventAction(QuestEvent e, int value1, int value2)
    {
        if (e == QuestEvent.AI_KILLED && value1 == 4)
        {
            curQuestProgress += 1;
            Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
            // Equality check: completion fires only on the kill that reaches the target.
            if (curQuestProgress == neededQuestProgress)
            {
                Managers.windowManager.windowGame.questProgress.text = String.Empty;
                // 60 per kill: a target of 2 pays 120, and the same amount is passed to
                // QuestCompleted.
                Managers.playerManager.ExpGain(curQuestProgress * 60);
                completed = true;
                Managers.questManager.questSpawner.QuestCompleted(curQuestProgress * 60,true);
            }
        }
    }

    public void Cancel()
    {
        Managers.questManager.questSpawner.curQuest = null;
        Destroy(gameObject);
    }
}
