/*
 * Holds the player's settings and applies them to the engine: texture quality, language, view
 * distance through LOD bias and fog, UI scale through the canvas reference resolution, and master
 * volume. Each setting has a Button method that reads the clicked index or slider value. Each also
 * has an apply method that pushes the stored value back onto the control and the engine. This
 * split lets LoadSettings reapply saved values without any input.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class WindowSettings: MonoBehaviour, IWindow
{
    private IWindow callbackWindow;
    [HideInInspector]
    public int curGraphic;
    [SerializeField]
    private Button[] graphicButtons;
    [HideInInspector]
    public int curLanguage;
    [SerializeField]
    private Button[] languageButtons;
    [SerializeField]
    private Slider viewDistanceSlider;
    [SerializeField]
    private Slider uiScaleSlider;
    [HideInInspector]
    public float curVeiwDistance = 0.5f;
    [HideInInspector]
    public float curUIScale = 0.5f;
    public Vector2 minResolution;
    public Vector2 maxResolution;
    public CanvasScaler canvasScaler;
    [SerializeField]
    private Slider soundSlider;
    public float curSound = 1.0f;

    /// <summary>
    /// Tint that marks the selected graphics or language button; all other buttons are reset to
    /// white.
    /// </summary>
    private Color pressedColor = new Color(0.968f, 0.593f, 0.257f);

    private void Awake()
    {
        // Managers.windowManager and its canvas must exist before this Awake runs.
        canvasScaler = Managers.windowManager.canvas.gameObject.GetComponent<CanvasScaler>();
    }

    public void Open(IWindow callback_window = null)
    {
        if (callback_window != null) callbackWindow = callback_window;
        gameObject.SetActive(true);
    }

    public void BackClose()
    {
        Managers.soundManager.PlayAudioClip(SoundIndex.MENU_CLICK);
        if (callbackWindow != null) callbackWindow.Open();
        gameObject.SetActive(false);
    }

    public void ChangeGraphicButton(int quality)
    {
        Managers.soundManager.PlayAudioClip(SoundIndex.MENU_CLICK);
        curGraphic = quality;
        ChangeGraphic();
    }

    public void ChangeGraphic()
    {
        for (int i = 0; i < graphicButtons.Length; i++)
        {
            if (i != curGraphic)
            {
                graphicButtons[i].image.color = Color.white;
            }
            else
            {
                graphicButtons[i].image.color = pressedColor;
            }
        }

        // curGraphic doubles as the texture mip limit: 0 keeps full-size textures, 1 halves them,
        // 2 quarters them.
        QualitySettings.masterTextureLimit = curGraphic;
    }

    public void ChangeLanguageButton(int language)
    {
        Managers.soundManager.PlayAudioClip(SoundIndex.MENU_CLICK);
        curLanguage = language;
        // Listeners are notified with curLanguage already updated, but before this window's own
        // texts switch.
        Messenger.Broadcast(GameEvent.LANGUAGE_CHANGE);
        ChangeLanguage();
    }

    public void ChangeLanguage()
    {
        for (int i = 0; i < languageButtons.Length; i++)
        {
            if (i != curLanguage)
            {
                languageButtons[i].image.color = Color.white;
            }
            else
            {
                languageButtons[i].image.color = pressedColor;
            }
        }
        for (int i = 0; i < Managers.windowManager.windowsText.Length; i++)
        {
            // windowsText slot i takes column i of the language's row, so the table needs at least
            // windowsText.Length columns per language.
            Managers.windowManager.windowsText[i].text = LanguageScript.windowTexts[curLanguage, i];
        }
    }

    public void DetectLanguage()
    {
        // Only picks the index; nothing is redrawn until ChangeLanguage runs.
        if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Ukrainian || Application.systemLanguage == SystemLanguage.Belarusian)
        {
            curLanguage = 1;
        }
        else
        {
            curLanguage = 0;
        }

    }

    public void ChangeViewDistanceButton()
    {
        curVeiwDistance = viewDistanceSlider.value;
        ChangeViewDistance();
    }
    public void ChangeViewDistance()
    {
        viewDistanceSlider.value = curVeiwDistance;
        QualitySettings.lodBias = curVeiwDistance;
        // Worked values: 0.5 gives fog from 40 to 115 units, while 0.2 takes the other branch and
        // gives fog from 0 to 56, beginning at the camera.
        if(curVeiwDistance > 0.3f)
        {
            RenderSettings.fogStartDistance = 40f;
            RenderSettings.fogEndDistance = curVeiwDistance * 230f;
        }
        else
        {
            RenderSettings.fogStartDistance = 0f;
            RenderSettings.fogEndDistance = (curVeiwDistance * 230f) + 10f;
        }
    }

    public void ChangeUIScaleButton()
    {
        curUIScale = uiScaleSlider.value;
        ChangeUIScale();
    }
    public void ChangeUIScale()
    {
        uiScaleSlider.value = curUIScale;
        // Lerps between the two resolutions by curUIScale, so with 800x600 and 1600x1200 a scale
        // of 0.5 gives 1200x900. Managers.helpVector2 is a shared scratch value that is copied
        // into the scaler right after.
        Managers.helpVector2.x = Mathf.Lerp(minResolution.x, maxResolution.x, curUIScale);
        Managers.helpVector2.y = Mathf.Lerp(minResolution.y, maxResolution.y, curUIScale);
        canvasScaler.referenceResolution = Managers.helpVector2;
    }


    /// <summary>
    /// Coroutine that polls once per frame until canvasScaler is assigned, then applies the given
    /// resolution.
    /// </summary>
    IEnumerator WaitCanvasScaler(Vector2 resolution)
    {
        while(canvasScaler == null)
        {
            yield return null;
        }
        canvasScaler.referenceResolution = resolution;
    }

    /// <summary>
    /// Reapplies saved language, graphics, view distance and volume; UI scale is not part of this
    /// step.
    /// </summary>
    public void LoadSettings()
    {
        ChangeLanguage();
        ChangeGraphic();
        ChangeViewDistance();
        ChangeSoundStatus();
    }

    public void ChangeSoundStatusButton()
    {
        curSound = soundSlider.value;
        ChangeSoundStatus();
    }
    /// <summary>
    /// Writing the slider also sets AudioListener.volume, the engine's global volume from 0 to 1.
    /// </summary>
    public void ChangeSoundStatus()
    {
        soundSlider.value = curSound;
        AudioListener.volume = curSound;
    }

    public void OnEvent1(object val1, object val2, object val3)
    {
    }
}
