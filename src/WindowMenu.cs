/*
 * Drives the pause and main menu. Open shows it, rebuilds every counter and ad panel through
 * UpdateState, and freezes time unless the scene is Menu or Preload. UpdateState rereads player,
 * item, ad and store state each time it runs, including on the pause message. Buttons route to
 * settings, store, achievements and leaderboards. BackClose either starts the season scene from
 * the main menu or resumes play and reopens the window that opened this one.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindowMenu : MonoBehaviour,IWindow
{

    private IWindow callbackWindow;
    public string sceneToPlay = "TestScene";
    public Button achievementButton;
    public Button leaderbordButton;
    public Text cornAmountText;
    public Text goldCornAmountText;
    public Text iceCornAmountText;
    public Text levelText;
    public GameObject removeAdsPanelObj;
    public Button removeAdsButton;
    public GameObject rewardedAdsPanelObj;
    public Text rewardedAdsText;
    public Text exceptionText;
    [SerializeField]
    private Image seasonProgressBar;
    [SerializeField]
    private Image curSeasonImage;
    [SerializeField]
    private Image nextSeasonImage;
    [SerializeField]
    private Sprite[] seasonsImage;
    public Text errorText;
    public GameObject errorPanelObj;

    public void Open(IWindow callback_window = null)
    {
        // A null argument keeps the window remembered from an earlier Open, which BackClose
        // reopens.
        if (callback_window != null) callbackWindow = callback_window;
        gameObject.SetActive(true);
        UpdateState();

        if(Managers.windowManager.levelName != "Menu" && Managers.windowManager.levelName != "Preload")
            Time.timeScale = 0.0f;

        // Goes through windowManager.windowMenu and passes true, so the season icons are swapped
        // as well as the bar filled.
        Managers.windowManager.windowMenu.SeasonProgressUpdate(true);
    }

    public void UpdateState()
    {
        levelText.text = Managers.playerManager.level.ToString();
        // Recompute the corn total before printing it, because the text below reads
        // totalCornAmount directly.
        Managers.playerManager.UpdateTotalCorn();
        cornAmountText.text = string.Format(" x {0}", Managers.playerManager.totalCornAmount);
        // Clamps the stored gold corn count to its maximum: 12 with a maximum of 10 becomes 10,
        // and the text shows 10/10.
        if(Managers.playerManager!=null && Managers.playerManager.curGoldCorns > Managers.playerManager.maxGoldCorns)
            Managers.playerManager.curGoldCorns = Managers.playerManager.maxGoldCorns;
        goldCornAmountText.text = string.Format(" {0}/{1}", Managers.playerManager.curGoldCorns, Managers.playerManager.maxGoldCorns);
        iceCornAmountText.text = string.Format(" {0}/{1}", Managers.itemManager.curIceCorns, Managers.itemManager.maxIceCorns);
        // The remove-ads offer is shown only while ads are still enabled.
        if (Managers.playerManager.adScript.adEnable)
        {
            removeAdsPanelObj.SetActive(true);
        }
        else
        {
            removeAdsPanelObj.SetActive(false);
        }

        // The button stays visible but inert until the purchaser is initialized.
        if (Managers.windowManager.windowStore.purchaser.initialized)
        {
            removeAdsButton.interactable = true;
        }
        else
        {
            removeAdsButton.interactable = false;
        }

        // Hide every rewarded-ad element first; each branch below turns back on only what its case
        // needs.
        rewardedAdsPanelObj.gameObject.SetActive(false);
        rewardedAdsText.gameObject.SetActive(false);
        rewardedAdsText.gameObject.transform.parent.gameObject.SetActive(false);
        Managers.playerManager.adScript.CheckRewardedState();
        if (Managers.playerManager.adScript.rewardedEnable)
        {
            if (UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo"))
            {
                rewardedAdsText.gameObject.transform.parent.gameObject.SetActive(true);
                // The rewarded panel needs at least one house, counted from loaded save data once
                // loading has completed, or from the live houses array.
                if ((Managers.playerManager.dataLoadComplete && Managers.playerManager.loadedData.houses != null && Managers.playerManager.loadedData.houses.Length > 0) || (Managers.playerManager.houses != null && Managers.playerManager.houses.Length > 0))
                {
                    rewardedAdsPanelObj.gameObject.SetActive(true);
                    rewardedAdsText.gameObject.SetActive(false);
                }
                else
                {
                    rewardedAdsPanelObj.gameObject.SetActive(false);
                    rewardedAdsText.gameObject.SetActive(false);
                    rewardedAdsText.gameObject.transform.parent.gameObject.SetActive(false);
                }
            }
            else
            {
                rewardedAdsText.gameObject.transform.parent.gameObject.SetActive(false);
                rewardedAdsText.gameObject.transform.parent.gameObject.SetActive(false);
                rewardedAdsPanelObj.gameObject.SetActive(false);
            }
        }
        else
        {
            // Rewarded ads are disabled here, so entry 12 of dynamicTexts is shown in the current
            // language in place of the panel.
            if (rewardedAdsPanelObj.gameObject.activeSelf)
            {
                rewardedAdsPanelObj.gameObject.SetActive(false);
            }

            rewardedAdsText.gameObject.SetActive(true);
            rewardedAdsText.gameObject.transform.parent.gameObject.SetActive(true);
            rewardedAdsText.text = LanguageScript.dynamicTexts[Managers.windowManager.windowSettings.curLanguage, 12]; 
        }
    }

    public void BackClose()
    {
        Managers.soundManager.PlayAudioClip(SoundIndex.MENU_CLICK);
        // From the main menu, closing resets levelLoaded and starts the season scene; inside a
        // level it resumes time and returns to the remembered window.
        if (Managers.windowManager.levelName == "Menu")
        {
            Managers.windowManager.levelLoaded = false;
            Managers.seasonManager.LoadSeasonScene(false);
        }
        else
        {
            if (Managers.windowManager.levelName != "Preload")
                Time.timeScale = 1.0f;
            // callbackWindow is dereferenced without a check, so an earlier Open must have
            // supplied one before this path runs.
            callbackWindow.Open(null);
        }
        
        gameObject.SetActive(false);
    }

    public void SettingsButton()
    {
        Managers.soundManager.PlayAudioClip(SoundIndex.MENU_CLICK);
        // Passing this lets the settings window reopen the menu from its own BackClose.
        Managers.windowManager.windowSettings.Open(this);
        gameObject.SetActive(false);
    }

    public void QuitButton()
    {
        Managers.soundManager.PlayAudioClip(SoundIndex.MENU_CLICK);
        Application.Quit();
    }

    public void AchievementsButton()
    {
        Managers.soundManager.PlayAudioClip(SoundIndex.MENU_CLICK);
        // When the player is not signed in, the press only starts authentication, and a second
        // press is needed to see the achievements.
        if (Managers.playerManager.gpScript.authenticated)
        {
            Social.ShowAchievementsUI();
        }
        else
        {
            Managers.playerManager.gpScript.Authenticate();
        }
    }

    public void LeaderbordButton()
    {
        Managers.soundManager.PlayAudioClip(SoundIndex.MENU_CLICK);
        if (Managers.playerManager.gpScript.authenticated)
        {
            // Both scores are submitted before the board is shown. Only the experience report's
            // success decides whether the leaderboard UI opens; the points report's outcome is
            // ignored.
            Social.ReportScore(Managers.playerManager.totalCornForGame, GPConst.leaderboard_leaderboard_points, (bool success) => { });
            Social.ReportScore(Managers.playerManager.totalExp, GPConst.leaderboard_leaderboard_xp, (bool success) =>
            {
                if (success)
                {
                    Social.ShowLeaderboardUI();
                }
            });
        }
        else
        {
            Managers.playerManager.gpScript.Authenticate();
        }
    }

    public void SkinsButton()
    {
        Managers.soundManager.PlayAudioClip(SoundIndex.MENU_CLICK);
        Managers.windowManager.windowStore.Open();
    }

    public void OpenUrlButton(string url)
    {
        Managers.soundManager.PlayAudioClip(SoundIndex.MENU_CLICK);
            Application.OpenURL(url);
    }

    /// <summary>
    /// Rebuilds the panel whenever Unity delivers its application pause message to this component.
    /// </summary>
    private void OnApplicationPause()
    {
        UpdateState();
    }

    public void SeasonProgressUpdate(bool changeIcons = false)
    {
        // Bar fill is the current season's cooldown minutes divided by that season's interval,
        // both selected by the curSeason enum value; Image clamps fillAmount to 0..1.
        seasonProgressBar.fillAmount = Managers.seasonManager.curSeason_Cooldown_Mins / Managers.seasonManager.season_Interval_Min[(int)Managers.seasonManager.curSeason];
        if (changeIcons)
        {
            // Icons are indexed by the season enums, so seasonsImage must hold one sprite per
            // season value.
            curSeasonImage.sprite = seasonsImage[(int)Managers.seasonManager.curSeason];
            nextSeasonImage.sprite = seasonsImage[(int)Managers.seasonManager.nextSeason];
        }

    }

}
