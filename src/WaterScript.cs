/*
 * A trigger volume that turns the special button into a drink action while a thirsty player stands
 * inside it, and hides the button when the player leaves.
 */
using UnityEngine;

public class WaterScript : MonoBehaviour
{
    void OnTriggerStay(Collider other)
    {
        // Checking activeSelf sets the button up once per entry instead of on every physics step,
        // and leaves an already shown special button alone.
        if (other.gameObject == Managers.playerManager.playerScript.gameObject && Managers.playerManager.thirsty && !Managers.windowManager.specialButton.activeSelf)
        {
            Managers.windowManager.specialButton.SetActive(true);
            Managers.windowManager.windowGame.curSpecialImage.sprite = Managers.windowManager.windowGame.specialImages[4];
            Managers.windowManager.specialButtonState = WindowManager.SpecialButtonState.DRINK;
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Hides the button only while it is in the DRINK state, so other special actions stay
        // visible.
        if (other.gameObject == Managers.playerManager.playerScript.gameObject && Managers.windowManager.specialButtonState == WindowManager.SpecialButtonState.DRINK)
        {
            Managers.windowManager.specialButton.SetActive(false);
        }
    }
}
