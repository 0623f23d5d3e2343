/*
 * Runs a quest that ends when a HAVE_CHILD event arrives, giving 200 XP. Until then it shows the
 * house's food against the amount needed for a child. Progress is curFood and the target is
 * maxFood times foodForChild plus one. Once the fill ratio reaches foodForChild, the display
 * becomes 0/1. Init sets the first values and starts a coroutine that recomputes them every 0.3
 * seconds, but only while the player's current house is the family house. Cancel stops the
 * coroutine and destroys the object.
 */
using UnityEngine;
using System.Collections;

public class ChildQuest : MonoBehaviour, IQuest {

    public bool completed { get; private set; }
    public int helpImageId { get; private set; }
    public int curQuestProgress { get; set; }
    public int neededQuestProgress { get; set; }
	
	private int requiredLevel = 5;
	
	public void Init() {
		helpImageId = 7;
		completed = false;
		curQuestProgress = 0;
		// Example: curFood 12 of maxFood 20 is a ratio of 0.6. If foodForChild is 0.5, the need is
		// already met and the counter shows 0/1.
		if ((float)Managers.playerManager.house.curFood/(float)Managers.playerManager.house.maxFood >= Managers.playerManager.foodForChild) {
			neededQuestProgress = 1;
		}
		else {
			curQuestProgress = Managers.playerManager.house.curFood;
			// With maxFood 20 and foodForChild 0.5 the target is (int)10 + 1 = 11.
			neededQuestProgress = (int)(Managers.playerManager.house.maxFood*Managers.playerManager.foodForChild) + 1;
			if (neededQuestProgress == 0 ) {
				neededQuestProgress = 1;
			}
		}
		
		Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
		StartCoroutine(QuestState());
		Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, helpImageId];
    }

	
    public bool IsSatisfies() {
		// Offered only while there is no child yet and it is not winter, with a wife and the first
		// quest helper unsatisfied.
		if (!Managers.questManager.questHelpers[0].IsSatisfies() 
			&& Managers.playerManager.haveWife
			&& Managers.childManager.childStage == 0
			&& Managers.seasonManager.curSeason != SeasonManager.Season.WINTER) {
			return true;
		}
		
		return false;
    }

    public void EventAction(QuestEvent e, int value1, int value2) {
		if (e == QuestEvent.HAVE_CHILD) {
			curQuestProgress = neededQuestProgress;
			
			Managers.playerManager.ExpGain(200);	//XP for child quest
			
			Managers.windowManager.windowGame.questProgress.text = string.Empty;
			
			completed = true;
			Managers.questManager.questSpawner.QuestCompleted(200, true);
		}
		
		if (e == QuestEvent.DROP_IN_HOUSE && value1 < 10 && neededQuestProgress != 1 && Managers.playerManager.house.houseId == Managers.playerManager.familyHouseId) {

		}
    }

	IEnumerator QuestState() {
		while (true) {
			if ((float)Managers.playerManager.house.curFood/(float)Managers.playerManager.house.maxFood < Managers.playerManager.foodForChild) {
				if (Managers.playerManager.house.houseId == Managers.playerManager.familyHouseId) {
					curQuestProgress = Managers.playerManager.house.curFood;
					neededQuestProgress = (int)(Managers.playerManager.house.maxFood*Managers.playerManager.foodForChild) + 1;
				}
			}
			else if (Managers.playerManager.house.houseId == Managers.playerManager.familyHouseId) {
				curQuestProgress = 0;
				neededQuestProgress = 1;
			}

			Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
			yield return new WaitForSeconds(0.3f);			
		}
	}

    public void Cancel() {
        StopAllCoroutines();
        Managers.questManager.questSpawner.curQuest = null;
        Destroy(this.gameObject);
    }
}
