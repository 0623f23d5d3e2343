/*
 * The special button offers the sleep action while the player stays in the nest trigger with
 * curSleep below sleepEnableValue. On exit, if the player is outside and awake, the food heap
 * billboard is hidden, and so is the button when it is in the SLEEP state.
 */
using UnityEngine;

public class NestScript : MonoBehaviour {
	void OnTriggerStay(Collider other) {	
		if (other.gameObject == Managers.playerManager.playerScript.gameObject
		    && !Managers.windowManager.specialButton.activeSelf
		    && Managers.playerManager.curSleep < Managers.playerManager.sleepEnableValue) {
			Managers.windowManager.specialButton.SetActive(true);
			Managers.windowManager.specialButtonState = WindowManager.SpecialButtonState.SLEEP;
			Managers.windowManager.windowGame.curSpecialImage.sprite = Managers.windowManager.windowGame.specialImages[2];
		}
		
		return; 
	}
	
	void OnTriggerExit(Collider other) {
		if (other.gameObject == Managers.playerManager.playerScript.gameObject && !Managers.playerManager.insideHouse && !Managers.playerManager.sleeping) {
			if (Managers.windowManager.specialButtonState == WindowManager.SpecialButtonState.SLEEP) {
				Managers.windowManager.specialButton.SetActive(false);
			}
			Managers.playerManager.foodHeapBillboard.SetActive(false);
		}
	}
}
