/*
 * Quest to drop any item with a code below 10 into the house a random 3 to 5 times. Init resets
 * progress and fills the window labels. IsSatisfies limits offering to levels 0 through 2 after
 * helper 0 stops qualifying. EventAction counts drops until the target, then awards 60 experience
 * and notifies the quest spawner. Cancel frees the spawner's current quest and destroys the
 * object.
 */
using System;
using UnityEngine;

public class CollectFood : MonoBehaviour, IQuest
{
    public bool completed { get; private set; }
    public int helpImageId { get; private set; }
    public int curQuestProgress { get; set; }
    public int neededQuestProgress { get; set; }

    private int requiredLevel = 0;
    /// <summary>
    /// Inclusive upper level bound; at level 3 IsSatisfies returns false.
    /// </summary>
    private int maxLevel = 2;
    private int[] requireComplete = new int[1] { 0 };
    public void Init()
    {
        helpImageId = 5;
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
        if (Managers.playerManager.level <= maxLevel && Managers.playerManager.level >= requiredLevel) { return true; }
        return false;
    }
    public void EventAction(QuestEvent e, int value1, int value2)
    {
        // Any code below 10 counts, so the codes 0, 1 and 2 matched by the single-item collect
        // quests all advance this one, while 11 does not.
        if (e == QuestEvent.DROP_IN_HOUSE && value1 < 10)
        {
            curQuestProgress += 1;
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
