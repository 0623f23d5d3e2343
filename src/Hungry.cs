/*
 * Runs a quest that asks the player to raise hunger to a target fixed when the quest starts. Init
 * reads current and max hunger from the player manager, picks a target between half and all of
 * max, shows the progress as a 0 to 100 text, and starts a polling coroutine. Either a FOOD_EATED
 * event (60 exp) or the poll (100 exp) can complete the quest, and each path sets completed and
 * reports to the quest spawner. Cancel stops the poll, clears the spawner's current quest and
 * destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Hungry : MonoBehaviour, IQuest
{
    public bool completed { get; private set; }
    public int helpImageId { get; private set; }
    public int curQuestProgress { get; set; }
    public int neededQuestProgress { get; set; }
    private int hungrySatisfies;
    private float questHungryVal;

    public void Init()
    {
        helpImageId = 3;
        completed = false;

        curQuestProgress = Managers.playerManager.curHungry;
        // The target fraction is the current hunger ratio plus 0.5, clamped to 0.5..1. For
        // example, 20 of 100 gives 0.7, so neededQuestProgress is 70.
        questHungryVal = Mathf.Clamp((float)Managers.playerManager.curHungry / 
            (float)Managers.playerManager.maxHungry + 0.5f, 0.5f, 1);
        neededQuestProgress = (int)(Managers.playerManager.maxHungry * questHungryVal);
        hungrySatisfies = 0;
        // The percentage is measured against the target, not against max. With 20 hunger and a
        // target of 70, that is 28.57, which is truncated to "28/100".
        Managers.windowManager.windowGame.questProgress.text = ((int)
            Mathf.Clamp((float)Managers.playerManager.curHungry / 
            ((float)Managers.playerManager.maxHungry * questHungryVal) * 100f, 0, 100)).ToString() + "/100";
        Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[
            Managers.windowManager.windowSettings.curLanguage, helpImageId];
        StartCoroutine(SatietyState());
    }
    public bool IsSatisfies()
    {
        // The quest is offered only when hunger is at most 30% of max and the Satisfies helper
        // does not report itself satisfied.
        if (!Managers.questManager.questHelpers[(int)QuestHelp.Satisfies].IsSatisfies() && 
            ((float)Managers.playerManager.curHungry / (float)Managers.playerManager.maxHungry) <= 0.3f)
            return true;
        return false;
    }
    public void EventAction(QuestEvent e, int value1, int value2)
    {
        switch (e)
        {
            case QuestEvent.FOOD_EATED:
                curQuestProgress = Managers.playerManager.curHungry;
                hungrySatisfies += value2;

                // The comparison uses the player's hunger after eating, not the running
                // hungrySatisfies total.
                if (curQuestProgress >= neededQuestProgress)
                {
                    Managers.windowManager.windowGame.questProgress.text = string.Empty;
                    Managers.playerManager.ExpGain(60);
                    completed = true;
                    Managers.questManager.questSpawner.QuestCompleted(60, true);
                    return;
                }
                Managers.windowManager.windowGame.questProgress.text = ((int)
                Mathf.Clamp((float)Managers.playerManager.curHungry / 
                ((float)Managers.playerManager.maxHungry * questHungryVal) * 100f, 0, 100)).ToString() + "/100";
                break;
        }
    }
    public void Cancel()
    {
        // Stopping the poll first keeps it from completing or updating a quest that has been
        // cancelled.
        StopAllCoroutines();
        Managers.questManager.questSpawner.curQuest = null;
        Destroy(gameObject);
    }

    //states
    private IEnumerator SatietyState()
    {
        // Polls once per second until the target is reached. Hunger gained without a FOOD_EATED
        // event is detected here.
        while (true)
        {
            curQuestProgress = Managers.playerManager.curHungry;
            if (curQuestProgress >= neededQuestProgress)
            {
                Managers.windowManager.windowGame.questProgress.text = string.Empty;
                Managers.playerManager.ExpGain(100);
                completed = true;
                Managers.questManager.questSpawner.QuestCompleted(100, true);
                yield break;
            }
            Managers.windowManager.windowGame.questProgress.text = ((int)
            Mathf.Clamp((float)Managers.playerManager.curHungry / 
            ((float)Managers.playerManager.maxHungry * questHungryVal) * 100f, 0, 100)).ToString() + "/100";


            yield return new WaitForSeconds(1);
        }
    }
}
