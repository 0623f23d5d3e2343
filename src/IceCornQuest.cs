/*
 * A one-shot quest that completes on the first ICE_CORN_FINDED event for 100 experience. Init
 * fixes the target at 1 and shows the progress and localized name. Like the other quests, it ends
 * through the spawner's QuestCompleted, which in turn calls Cancel.
 */
using UnityEngine;

public class IceCornQuest : MonoBehaviour, IQuest
{
    public bool completed { get; private set; }

    public int curQuestProgress { get; set; }

    public int neededQuestProgress { get; set; }

    public int helpImageId { get; private set; }

    private int requiredLevel = 1;

    private int[] requireComplete = new int[1] { 0 };

    public void Init()
    {
        helpImageId = 22;
        completed = false;

        curQuestProgress = 0;
        neededQuestProgress = 1;

        Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
        Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, helpImageId];
    }

    /// <summary>
    /// The &amp;&amp; chain evaluates left to right and stops at the first false term, so the null
    /// check on achieves runs before the dictionary is indexed.
    /// </summary>
    public bool IsSatisfies()
    {
        // Every check must hold: quest 0 unavailable, not summer, below the cap, signed in to play
        // services, achievements loaded, and the achievement not yet at 100 percent.
        if (!Managers.questManager.questHelpers[0].IsSatisfies() && Managers.seasonManager.curSeason != SeasonManager.Season.SUMMER && Managers.itemManager.curIceCorns < Managers.itemManager.maxIceCorns && Managers.playerManager.gpScript.authenticated && Managers.playerManager.achieveScript.achieves != null && Managers.playerManager.achieveScript.achieves["CgkImMuKmtgNEAIQJg"].percentCompleted != 100)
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
        if (e == QuestEvent.ICE_CORN_FINDED)
        {
            // Progress jumps straight to the target because a single find is enough.
            curQuestProgress = neededQuestProgress;
            Managers.windowManager.windowGame.questProgress.text = string.Empty;
            Managers.playerManager.ExpGain(100);
            completed = true;
            // QuestCompleted receives the same 100 so that it can show the reward. Here ExpGain
            // gets the raw value, while the spawner scales the shown number by the experience
            // multiplier.
            Managers.questManager.questSpawner.QuestCompleted(100);
        }
    }

    public void Cancel()
    {
        // The spawner's reference is cleared before the object is destroyed, so SendQuestEvent
        // stops forwarding events to it.
        Managers.questManager.questSpawner.curQuest = null;
        Destroy(this.gameObject);
    }
}
