/*
 * Runs as a component that the quest system drives through the IQuest members. Init picks the name
 * id from the current child stage, resets progress to 0 of 2, writes the counter and name to the
 * game window and starts a coroutine that checks the child stage every 0.3 seconds. EventAction
 * counts matching events, while the coroutine watches the stage on its own. Either path finishes
 * the same way: 100 XP, cleared counter text, completed set and a report to the quest spawner.
 * Cancel stops the polling and destroys the object.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Child grow quest: two CHILD_GROW_ACTION events in summer while the child is at stage 1 or 2, for
/// 100 XP.
/// </summary>
public class ChildGrowQuest : MonoBehaviour, IQuest {

    public bool completed { get; private set; }
    public int helpImageId { get; private set; }
    public int curQuestProgress { get; set; }
    public int neededQuestProgress { get; set; }
	
	private int requiredLevel = 10;
	
	public void Init() {
		// Stage 1 gets id 17. Any other stage gets 18, which is the same id the coroutine switches
		// to once stage 2 is reached.
		if (Managers.childManager.childStage == 1) {
			helpImageId = 17;
		}
		else {
			helpImageId = 18;
		}
		completed = false;
		curQuestProgress = 0;
		neededQuestProgress = 2;
		
		Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
		StartCoroutine(QuestState());
		Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, helpImageId];
    }

	
    public bool IsSatisfies() {
		// Besides the season and stage limits, it also needs the first quest helper to be
		// unsatisfied and the player to have a wife.
		if (!Managers.questManager.questHelpers[0].IsSatisfies() 
			&& Managers.playerManager.haveWife
			&& Managers.seasonManager.curSeason == SeasonManager.Season.SUMMER &&
			Managers.childManager.childStage > 0 && Managers.childManager.childStage < 3) {
			return true;
		}
		
		return false;
    }

    public void EventAction(QuestEvent e, int value1, int value2) {
		if (e == QuestEvent.CHILD_GROW_ACTION) {
			curQuestProgress++;
			if (curQuestProgress >= neededQuestProgress) {
				Managers.playerManager.ExpGain(100);	//XP for child quest
				Managers.windowManager.windowGame.questProgress.text = string.Empty;
				completed = true;
				Managers.questManager.questSpawner.QuestCompleted(100, true);
			}
			else {
				Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
				Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, helpImageId];
				
			}		
		}
    }

	IEnumerator QuestState() {
		while (true) {
			// A stage outside 1..2 means the child has left the range this quest covers, so the
			// quest completes with the full reward.
			if (Managers.childManager.childStage < 1 || Managers.childManager.childStage > 2) {
				Managers.playerManager.ExpGain(100);	//XP for child quest
				Managers.windowManager.windowGame.questProgress.text = string.Empty;
				completed = true;
				Managers.questManager.questSpawner.QuestCompleted(100, true);
				yield break;
			}
			if (Managers.childManager.childStage == 2 && helpImageId != 18) {
				helpImageId = 18;
				Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, helpImageId];
			}
			
			yield return new WaitForSeconds(0.3f);	
		}
	}

    public void Cancel() {
        StopAllCoroutines();
        Managers.questManager.questSpawner.curQuest = null;
        Destroy(this.gameObject);
    }
}
