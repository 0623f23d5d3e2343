/*
 * Counts drops of items with code 2 into the house toward a random target between 3 and 5, then
 * grants 60 experience and reports completion to the quest spawner. Init sets up the target and
 * the window's progress and name labels. IsSatisfies decides whether the quest can be offered, and
 * Cancel releases the spawner slot and destroys the object. Unlike the berry and mushroom quests,
 * it has no season check.
 */
using System;
using UnityEngine;

public class CollectCornQuest : MonoBehaviour, IQuest
{
    public bool completed { get; private set; }
    public int helpImageId { get; private set; }
    public int curQuestProgress { get; set; }
    public int neededQuestProgress { get; set; }
    private int requiredLevel = 3;
    private int[] requireComplete = new int[1] { 0 };

    public void Init()
    {
        helpImageId = 14;
        completed = false;
        curQuestProgress = 0;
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
        // Offered from level 3 once helper 0 no longer qualifies; for example, level 2 returns
        // false.
        if( Managers.playerManager.level >= requiredLevel) { return true; }
        return false;
    }
    public void EventAction(QuestEvent e, int value1, int value2)
    {
        if (e == QuestEvent.DROP_IN_HOUSE && value1 == 2)
        {
            curQuestProgress += 1;
            // Uses >= rather than ==, so any drop counted after the target also lands in the
            // completion branch.
            if (curQuestProgress >= neededQuestProgress)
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
