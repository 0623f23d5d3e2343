/*
 * Shows a loading screen with one rotating tip per opening, and can then hold the game paused
 * behind a resume button. Open takes the tip from adviceQueue at the position saved in PlayerPrefs
 * and stores the following position, so successive openings step through the queue even across
 * sessions. ResumeEnable freezes time inside a level, or closes at once in Menu and Preload.
 * BackClose unfreezes time and reopens the calling window.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindowLoading : MonoBehaviour, IWindow
{
    public enum Advice
    {
        Achievements,
        Ads,
        Corns_store,
        Escape,
        Gold_acorn,
        Home_icon,
        Houses,
        Hungry,
        Hunt,
        Mroom_bad,
        Nest_sleep,
        Quest_hlp,
        Settings,
        Tree_climb,
        Wife,
        Wolf,
        Digg
    }

    private IWindow callbackWindow;
    [SerializeField]
    private GameObject resumeButtonObj;
    [SerializeField]
    private GameObject progressPanelObj;
    [SerializeField]
    private Animation _animation;
    public Advice[] adviceQueue;
    [SerializeField]
    private Sprite[] adviceSprites;
    [SerializeField]
    private Image curAdviceImage;
    [SerializeField]
    private Text curAdviceText;
    public int curAdvice;
    [SerializeField]
    private GameObject loadingScreen;

    public void Open(IWindow callback_window = null)
    {
        if (callback_window != null) callbackWindow = callback_window;
        resumeButtonObj.SetActive(false);
        if (Managers.windowManager.levelName != string.Empty)
        {
            loadingScreen.SetActive(true);
            progressPanelObj.SetActive(true);
            _animation.Play();
            if (PlayerPrefs.HasKey("curAdvice"))
            {
                curAdvice = PlayerPrefs.GetInt("curAdvice");
                // The saved value is the index after the last tip shown, so it can equal the
                // length; with 5 entries, a saved 5 wraps to 0.
                if (curAdvice >= adviceQueue.Length) curAdvice = 0;
            }
            // The queue entry's Advice value, not its queue position, indexes both the sprite
            // array and the advice text table.
            curAdviceImage.sprite = adviceSprites[(int)adviceQueue[curAdvice]];
            curAdviceText.text = LanguageScript.adviceTexts[Managers.windowManager.windowSettings.curLanguage, (int)adviceQueue[curAdvice]];
            curAdvice++;
            PlayerPrefs.SetInt("curAdvice", curAdvice);

        }
        gameObject.SetActive(true);
    }

    public void BackClose()
    {
        Managers.soundManager.PlayAudioClip(SoundIndex.MENU_CLICK);
        loadingScreen.SetActive(false);
        Time.timeScale = 1.0f;
        if (callbackWindow != null) callbackWindow.Open(this);
        gameObject.SetActive(false);
        resumeButtonObj.SetActive(false);
    }

    public void ResumeEnable()
    {
        if (Managers.windowManager.levelName != "Menu" && Managers.windowManager.levelName != "Preload")
        {
            resumeButtonObj.SetActive(true);
            progressPanelObj.SetActive(false);
            Time.timeScale = 0.0f;
        }
        else
        {
            BackClose();
        }
    }

}
