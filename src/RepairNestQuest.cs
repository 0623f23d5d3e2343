/*
 * A quest offered while the house has a nest whose durability is below minDurabilityForQuest.
 * Progress mirrors the nest durability against 100, and the quest pays 60 experience when
 * durability reaches exactly 100. The house id is stored at Init, so drops made into a different
 * house do not count.
 */
using UnityEngine;

public class RepairNestQuest : MonoBehaviour, IQuest
{
    public bool completed { get; private set; }

    public int curQuestProgress { get; set; }

    public int neededQuestProgress { get; set; }

    public int helpImageId { get; private set; }

    public int minDurabilityForQuest = 70;

    public int houseId = -1;

    public void Init()
    {
        helpImageId = 10;
        this.completed = false;
        // Progress starts at the current durability, for example 45/100.
        this.curQuestProgress = Managers.playerManager.house.nestDurability;
        this.neededQuestProgress = 100;
        houseId = Managers.playerManager.house.houseId;

        Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
        Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, helpImageId];
    }

    public bool IsSatisfies()
    {
        // The null check on house comes first, so the later terms are read only when a house
        // exists.
        if(Managers.playerManager.house != null && Managers.playerManager.house.haveNest && Managers.playerManager.house.nestDurability < minDurabilityForQuest)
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
        // Progress is refreshed only for a DROP_IN_HOUSE event whose first value is 11, and only
        // when the current house matches the one stored at Init.
        if(e == QuestEvent.DROP_IN_HOUSE && value1 == 11 && Managers.playerManager.house.houseId == houseId)
        {
            curQuestProgress = Managers.playerManager.house.nestDurability;

            // The check needs durability to be exactly 100; any other value just updates the
            // progress text.
            if(curQuestProgress == neededQuestProgress)
            {
                Managers.windowManager.windowGame.questProgress.text = string.Empty;
                Managers.playerManager.ExpGain(60);
                this.completed = true;
                Managers.questManager.questSpawner.QuestCompleted(60);
            }
            else
            {
                Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
            }
        }
    }

    public void Cancel()
    {
        Managers.questManager.questSpawner.curQuest = null;
        Destroy(this.gameObject);
    }
}
