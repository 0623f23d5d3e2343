/*
 * A one-shot sleep quest. It is offered when quest helper 0 does not qualify, the nest durability
 * is above zero and curSleep is below sleepEnableValue. The first SLEEPED event completes it for
 * 40 experience, and Cancel detaches it from the spawner and destroys it.
 */
using UnityEngine;

public class Sleep : MonoBehaviour, IQuest
{
    public bool completed { get; private set; }

    public int curQuestProgress { get; set; }

    public int neededQuestProgress { get; set; }

    public int helpImageId { get; private set; }

    public void Init()
    {
        helpImageId = 2;
        completed = false;

        curQuestProgress = 0;
        neededQuestProgress = 1;

        Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
        Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, helpImageId];
    }

    public bool IsSatisfies()
    {
        if(!Managers.questManager.questHelpers[0].IsSatisfies() && Managers.playerManager.house.nestDurability > 0 && Managers.playerManager.curSleep < Managers.playerManager.sleepEnableValue)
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
        if(e == QuestEvent.SLEEPED)
        {
            // With the target fixed at 1, this assignment always satisfies the check below.
            curQuestProgress = 1;

            if(curQuestProgress == neededQuestProgress)
            {
                Managers.playerManager.ExpGain(40);
                Managers.windowManager.windowGame.questProgress.text = string.Empty;
                completed = true;
                Managers.questManager.questSpawner.QuestCompleted(40);
            }
        }
    }

    public void Cancel()
    {
        // Clearing the spawner's reference stops further events from reaching this quest.
        Managers.questManager.questSpawner.curQuest = null;
        Destroy(this.gameObject);
    }
}
