/*
 * Runs the quest cycle. Prepare waits, then draws random indices until it finds a quest that
 * qualifies and passes its spawn roll, and instantiates that prefab as the current quest. Game
 * events reach the quest through SendQuestEvent. A finished quest calls QuestCompleted, which
 * shows the reward, cancels the quest and starts Prepare again. questHelpers, questPrefabs and
 * questSpawnChances are read in parallel by the same index. LoadQuest restores a saved quest with
 * its progress.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class QuestSpawner : MonoBehaviour
{
    /// <summary>
    /// Holds null between quests, because each quest's Cancel clears it.
    /// </summary>
    public IQuest curQuest;
    public int curQuestIndex = -1;
    public bool questLoaded = false;

    /// <summary>
    /// Holds one chance per quest index, compared against a roll from 0 to 1. It needs at least as
    /// many entries as questHelpers.
    /// </summary>
    [SerializeField] private float[] questSpawnChances;

    private float questInterval = 3f;
    private float questCancelInterval = 5f;
    private float questCancelCooldown = 0;

    public void Init()
    {
        
    }

    public IEnumerator Prepare()
    {
        yield return new WaitForSeconds(questInterval);

        if(Managers.windowManager.windowGame.questReward.gameObject.activeSelf)
        {
            Managers.windowManager.windowGame.questReward.gameObject.SetActive(false);
        }

        int randomInt = 0;

        // Draws once per frame until both conditions hold. For example, a qualifying quest with a
        // chance of 0.25 is accepted on about a quarter of its draws. If nothing qualifies, the
        // loop keeps waiting.
        while (true)
        {
            yield return null;
            randomInt = Random.Range(0, Managers.questManager.questHelpers.Length);
            bool trySpawn = Random.Range(0f, 1f) < questSpawnChances[randomInt] ? true : false;

            if (Managers.questManager.questHelpers[randomInt].IsSatisfies() && trySpawn)
            {
                break;
            }
        }

        GameObject temp = Instantiate(Managers.questManager.questPrefabs[randomInt]);
        this.curQuest = temp.GetComponent<IQuest>();
        curQuestIndex = randomInt;
        Managers.soundManager.PlayAudioClip(SoundIndex.QUEST_NEW);
        curQuest.Init();
        Managers.windowManager.windowGame.questHelpOpen.interactable = true;
        // The coroutine is handed the object so that it can tell whether the quest was destroyed
        // while the block screen was up.
        StartCoroutine(waitBlockScreen(temp));
    }

    IEnumerator waitBlockScreen(GameObject temp)
    {
        while (Managers.windowManager.windowGame.blockScreenOn)
        {
            yield return null;
        }

        // Unity's overloaded == reports a destroyed object as null, so a quest that finished
        // during the wait is skipped.
        if (temp != null)
        {
            temp.transform.SetParent(Managers.questManager.transform);

            if(Managers.windowManager.windowGame.gameObject.activeSelf)
            {
                Managers.windowManager.windowGame.questHelpOpenAnimation.Play();
            }

            this.StartCoroutine(questCancel());
        }
    }

    /// <summary>
    /// A questXP of -1 means no reward is shown. For example, 100 with a multiplier of 1.5 shows
    /// "+150". Passing false for nextQuest stops the cycle.
    /// </summary>
    public void QuestCompleted(int questXP = -1, bool nextQuest = true)
    {
        Managers.windowManager.windowGame.questHelpOpen.interactable = false;
        Managers.windowManager.questCancelButton.interactable = false;

        if (curQuest != null)
        {
            if(questXP != -1)
            {
                Managers.playerManager.analyticsScript.questsCompleted += 1;
                Managers.soundManager.PlayAudioClip(SoundIndex.QUEST_COMPLETE);
                Managers.windowManager.windowGame.questReward.gameObject.SetActive(true);
                questXP = (int)(questXP * Managers.playerManager.expMultiplier);
                Managers.windowManager.windowGame.questReward.text = "+" + questXP;
                Managers.playerManager.playerScript.questParticle.Play();
            }
            else
            {
                Managers.windowManager.windowGame.questReward.text = string.Empty;
            }

            this.curQuest.Cancel();
            // Sampling the clip at time 0 before stopping it resets the help button to its first
            // frame.
            Managers.windowManager.windowGame.questHelpOpenAnimation.clip.SampleAnimation(Managers.windowManager.windowGame.questHelpOpenAnimation.gameObject, 0);
            Managers.windowManager.windowGame.questHelpOpenAnimation.Stop();
        }

        if(nextQuest)
        {
            StartCoroutine(Prepare());
        }
    }

    public void SendQuestEvent(QuestEvent e, int value1 = 0, int value2 = 0)
    {
        if(curQuest != null)
        {
            this.curQuest.EventAction(e, value1, value2);
        }
    }

    /// <summary>
    /// Adds 0.1 every 0.1 seconds, so the cancel button unlocks after about 50 steps, and only if a
    /// quest still exists by then.
    /// </summary>
    IEnumerator questCancel()
    {
        questCancelCooldown = 0;

        while (true)
        {
            if (questCancelCooldown >= questCancelInterval)
            {
                if (curQuest != null)
                {
                    Managers.windowManager.questCancelButton.interactable = true;
                    break;
                }

                break;
            }
            else
            {
                questCancelCooldown += 0.1f;
            }

            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// If the saved quest no longer qualifies, a fresh random quest is prepared instead.
    /// </summary>
    public void LoadQuest(int index, int curProgress, int neededProgress)
    {
        if (Managers.questManager.questHelpers[index].IsSatisfies())
        {
            GameObject temp = Instantiate(Managers.questManager.questPrefabs[index]);
            this.curQuest = temp.GetComponent<IQuest>();
            curQuest.Init();
            // Progress is assigned after Init because Init resets it, and the text is then
            // rewritten with the restored values.
            curQuest.curQuestProgress = curProgress;
            curQuest.neededQuestProgress = neededProgress;
            this.curQuestIndex = index;

            Managers.windowManager.windowGame.questProgress.text = curProgress + "/" + neededProgress;
            Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, curQuest.helpImageId];
            Managers.windowManager.windowGame.questHelpOpen.interactable = true;
            StartCoroutine(waitBlockScreen(temp));
        }
        else
        {
            StartCoroutine(Prepare());
        }
    }
}
