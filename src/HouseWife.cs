/*
 * While the player stands in this trigger and child conditions hold, the special button is shown
 * in child-creation mode. On exit it is hidden if the player is inside a house and the button is
 * not in sleep mode.
 */
using UnityEngine;

public class HouseWife : MonoBehaviour {

	public bool enableChild = false;
	
	void OnTriggerStay(Collider other)
	{
		// The player's house food must be at least foodForChild as a fraction of its maximum. For
		// example, 60 of 100 food gives 0.6. It must also be the family house, outside winter,
		// with a wife, child stage 0 and enableChild set.
		if (other.gameObject == Managers.playerManager.playerScript.gameObject && Managers.seasonManager.curSeason != SeasonManager.Season.WINTER && 
			Managers.playerManager.haveWife && Managers.childManager.childStage == 0 && enableChild && 
			(float)Managers.playerManager.house.curFood / (float)Managers.playerManager.house.maxFood >= Managers.playerManager.foodForChild 
			&& Managers.playerManager.house.houseId == Managers.playerManager.familyHouseId)
		{

            Managers.windowManager.specialButton.SetActive(true);
			Managers.windowManager.windowGame.curSpecialImage.sprite = Managers.windowManager.windowGame.specialImages[5];
			Managers.windowManager.specialButtonState = WindowManager.SpecialButtonState.CHILD_CREATE;
        }
	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject == Managers.playerManager.playerScript.gameObject && Managers.playerManager.insideHouse && Managers.windowManager.specialButtonState != WindowManager.SpecialButtonState.SLEEP)
		{
			Managers.windowManager.specialButton.SetActive(false);
		}
	}
}
