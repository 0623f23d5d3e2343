/*
 * Pauses the game and shows help for the active quest: the quest's helpImageId selects a
 * description and two images. BackClose resumes time and reopens the calling window.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindowQuestHelp : MonoBehaviour,IWindow
{
    private IWindow callbackWindow;
    [SerializeField]
    private Image helpImage1;
    [SerializeField]
    private Image helpImage2;
    public Text questHelpDescription;
    [SerializeField]
    private Sprite[] questHelpSprites1;
    [SerializeField]
    private Sprite[] questHelpSprites2;

    public void Open(IWindow callback_window = null)
    {
        Time.timeScale = 0.0f;
        int spriteNum = 0;
        // The same id indexes the description table's column and both sprite arrays, so all three
        // must cover every helpImageId a quest can return.
        spriteNum = Managers.questManager.questSpawner.curQuest.helpImageId;
        questHelpDescription.text =LanguageScript.questDescriptions[Managers.windowManager.windowSettings.curLanguage, spriteNum];
        helpImage1.sprite = questHelpSprites1[spriteNum];
        helpImage2.sprite = questHelpSprites2[spriteNum];
        if (callback_window != null) callbackWindow = callback_window;
        gameObject.SetActive(true);

    }

    public void BackClose()
    {
        Time.timeScale = 1.0f;
        if (callbackWindow != null) callbackWindow.Open(this);
        gameObject.SetActive(false);
    }
}
