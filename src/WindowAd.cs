using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// Shown instead of the game while a sleep or death pause waits for an ad. AdScript writes the
/// countdown into adTime and ends the wait through DestroyCurAd; watching the ad ends it too.
/// </summary>
public class WindowAd : MonoBehaviour, IWindow
{
    private IWindow callbackWindow;
    public Text adTime;
    public Button adShowButton;

    public void Open(IWindow callback_window = null)
    {
        if (callback_window != null) callbackWindow = callback_window;
        adTime.text = string.Empty;
        gameObject.SetActive(true);
        UpdateState();
    }

    public void BackClose()
    {
        if (callbackWindow != null) callbackWindow.Open(this);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Called every second by AdScript while the window is open.
    /// </summary>
    public void UpdateState()
    {
        adShowButton.interactable = Advertisement.IsReady("rewardedVideo");
    }

    /// <summary>
    /// Shows the interstitial; when it finishes AdScript gives half the rewarded amounts and calls
    /// DestroyCurAd.
    /// </summary>
    public void AdShowButton()
    {
        Managers.soundManager.PlayAudioClip(SoundIndex.MENU_CLICK);
        Managers.playerManager.adScript.AdShow();
    }

    /// <summary>
    /// Ends the ad pause and returns to the window that opened this one, which lifts its block
    /// screen.
    /// </summary>
    public void DestroyCurAd()
    {
        Managers.playerManager.adScript.adPause = false;
        BackClose();
    }
}
