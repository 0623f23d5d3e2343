/*
 * A one-shot quest completed by the first HAVE_WIFE event for 100 experience. It is offered
 * outside winter, once the player reaches levelRequiredForWife, while quest helper 0 does not
 * qualify and the player has no wife.
 */
using UnityEngine;

public class WifeQuest : MonoBehaviour, IQuest
{
    public bool completed { get; private set; }

    public int helpImageId { get; private set; }

    public int curQuestProgress { get; set; }

    public int neededQuestProgress { get; set; }

    public void Init()
    {
        helpImageId = 6;
        completed = false;

        curQuestProgress = 0;
        neededQuestProgress = 1;

        Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
        Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, helpImageId];
    }

    public bool IsSatisfies()
    {
        // All four terms must hold; any one failing keeps the quest off the spawn list.
        if(Managers.seasonManager.curSeason != SeasonManager.Season.WINTER && Managers.playerManager.level >= Managers.playerManager.levelRequiredForWife && !Managers.questManager.questHelpers[0].IsSatisfies() && !Managers.playerManager.haveWife)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void EventAction(QuestEvent e, int value1, int value2)
    {
        if (e == QuestEvent.HAVE_WIFE)
        {
            // Progress is pinned to the target of 1 at completion.
            curQuestProgress = neededQuestProgress;
            Managers.playerManager.ExpGain(100);
            Managers.windowManager.windowGame.questProgress.text = string.Empty;
            completed = true;
            Managers.questManager.questSpawner.QuestCompleted(100);
        }
    }

    public void Cancel()
    {
        Managers.questManager.questSpawner.curQuest = null;
        Destroy(this.gameObject);
    }
}
