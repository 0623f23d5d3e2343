/*
 * A one-shot quest offered while the player is thirsty and quest helper 0 does not qualify. The
 * first WATER_DRINKED event completes it for 30 experience. Init shows 0/1 and the localized name.
 */
using UnityEngine;

public class ThirstQuest : MonoBehaviour, IQuest
{
    public bool completed { get; private set; }

    public int helpImageId { get; private set; }

    public int curQuestProgress { get; set; }

    public int neededQuestProgress { get; set; }

    public void Init()
    {
        helpImageId = 16;
        completed = false;

        curQuestProgress = 0;
        neededQuestProgress = 1;

        Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
        Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, helpImageId];
    }

    public bool IsSatisfies()
    {
        if (!Managers.questManager.questHelpers[0].IsSatisfies() && Managers.playerManager.thirsty)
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
        if (e == QuestEvent.WATER_DRINKED)
        {
            // The progress counter is left unchanged; the completed flag and the spawner call are
            // what end the quest.
            Managers.playerManager.ExpGain(30);
            Managers.windowManager.windowGame.questProgress.text = string.Empty;
            completed = true;
            Managers.questManager.questSpawner.QuestCompleted(30);
        }
    }

    public void Cancel()
    {
        Managers.questManager.questSpawner.curQuest = null;
        Destroy(this.gameObject);
    }
}
