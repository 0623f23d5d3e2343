/*
 * When the player enters this trigger, the special button becomes an exit-home action with the
 * second special image. When the player leaves while still inside the house, the button is hidden.
 */
using UnityEngine;

public class HouseExitScript : MonoBehaviour {
	void OnTriggerEnter(Collider other) {
		if (other.gameObject == Managers.playerManager.playerScript.gameObject) {
			Managers.windowManager.specialButton.SetActive(true);
			Managers.windowManager.windowGame.curSpecialImage.sprite = Managers.windowManager.windowGame.specialImages[1];
			Managers.windowManager.specialButtonState = WindowManager.SpecialButtonState.EXIT_HOME;		
		}
		
		return; 
	}
	
	void OnTriggerExit(Collider other) {
		if (other.gameObject == Managers.playerManager.playerScript.gameObject && Managers.playerManager.insideHouse) {
			Managers.windowManager.specialButton.SetActive(false);				
		}
		
		else return;
	}
		
}
