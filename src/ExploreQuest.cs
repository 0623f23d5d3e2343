/*
 * Rewards exploring a territory once, and is offered only to signed-in players who haven't
 * finished a specific achievement. Init sets a 0/1 target and fills the window labels. IsSatisfies
 * checks, in order, the prerequisite helper, sign-in, the loaded achievement table, the
 * achievement's percentage and level 3. The first TERRITORY_EXPLORED event completes the quest
 * with 40 experience.
 */
using System;
using UnityEngine;

public class ExploreQuest : MonoBehaviour, IQuest
{
    public bool completed { get; private set; }
    public int curQuestProgress { get; set; }
    public int neededQuestProgress { get; set; }
    public int helpImageId { get; private set; }
    private int requiredLevel = 3;
    private int[] requireComplete = new int[1] { 0 };
    public void Init()
    {
        helpImageId = 9;
        completed = false;
        curQuestProgress = 0;
        neededQuestProgress = 1;
        Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
        Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, helpImageId];
    }
    public bool IsSatisfies()
    {
        for (int a = 0; a < requireComplete.Length; a++)
        {
            if (Managers.questManager.questHelpers[requireComplete[a]].IsSatisfies()) { return false; }
        }
        // Each nested check must pass in turn; a signed-out player or a null achievement table
        // falls through to false.
        if (Managers.playerManager.gpScript.authenticated)
        {
            if (Managers.playerManager.achieveScript.achieves != null)
            {
                if (Managers.playerManager.achieveScript.achieves["CgkImMuKmtgNEAIQIA"].percentCompleted != 100)
                {
                    if(Managers.playerManager.level >= requiredLevel) { return true; }
                }
            }
        }
        return false;
    }
    public void EventAction(QuestEvent e, int value1, int value2)
    {
        if (e == QuestEvent.TERRITORY_EXPLORED)
        {
            // Any TERRITORY_EXPLORED event completes the quest, whatever value1 or value2 hold.
            curQuestProgress = neededQuestProgress;
            Managers.windowManager.windowGame.questProgress.text = String.Empty;
            Managers.playerManager.ExpGain(40);
            completed = true;
            Managers.questManager.questSpawner.QuestCompleted(40,true);
        }
    }

    public void Cancel()
    {
        Managers.questManager.questSpawner.curQuest = null;
        Destroy(gameObject);
    }
}
