/*
 * A quest that counts AI_KILLED events whose first value is 2 toward a random target, then pays
 * experience and tells the spawner it is finished. Init resets the progress and writes the
 * progress text and the localized quest name to the game window. EventAction advances the count
 * and completes the quest on the matching kill. Cancel detaches the quest from the spawner and
 * destroys its object.
 */
using UnityEngine;

public class HuntSquirrelQuest : MonoBehaviour, IQuest
{
    public bool completed { get; private set; }

    public int helpImageId { get; private set; }

    public int curQuestProgress { get; set; }

    public int neededQuestProgress { get; set; }

    private int AIKilledId;

    private int[] AITarget = new int[1];

    private int[] requireComplete = new int[1] { 0 };

    private int requiredLevel = 3;

    public void Init()
    {
        helpImageId = 4;
        completed = false;

        curQuestProgress = 0;
        // The integer overload of Random.Range excludes its upper bound, so the target is either 1
        // or 2.
        neededQuestProgress = Random.Range(1, 3);

        Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
        Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, helpImageId];
    }

    public bool IsSatisfies()
    {
        // Only index 0 is listed, so this quest is blocked whenever quest helper 0 currently
        // qualifies.
        for (int i = 0; i < requireComplete.Length; i++)
        {
            if (Managers.questManager.questHelpers[requireComplete[i]].IsSatisfies())
            {
                return false;
            }
        }
        if (Managers.playerManager.level >= requiredLevel)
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
        if (e == QuestEvent.AI_KILLED && value1 == 2)
        {
            curQuestProgress += 1;

            Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;

            // Equality means completion fires once, on the kill that reaches the target. The
            // reward is 40 per kill, so a target of 2 gives 80 experience.
            if(curQuestProgress == neededQuestProgress)
            {
                Managers.windowManager.windowGame.questProgress.text = string.Empty;
                Managers.playerManager.ExpGain(curQuestProgress * 40);
                completed = true;
                Managers.questManager.questSpawner.QuestCompleted(curQuestProgress * 40);
            }
        }
    }

    public void Cancel()
    {
        Managers.questManager.questSpawner.curQuest = null;
        Destroy(this.gameObject);
    }
}
