/*
 * Holds the persistent UI canvas and its windows and reacts to scene loads. Init keeps the canvas
 * across scene changes and subscribes Load to SceneManager.sceneLoaded. Load records the scene's
 * build index and name; LoadWaiting then opens the menu window once authEnd is set, or the game
 * window for any scene other than "Menu" and "Preload", and in both cases fetches the camera's
 * audio source again. Awake and OnDestroy add and remove the language-change listener on
 * windowGame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WindowManager : MonoBehaviour 
{
    /// <summary>
    /// DISABLE and ENTER_HOME share the value 0, so they compare equal, and ToString on either may
    /// return either name.
    /// </summary>
    public enum SpecialButtonState
    {
        DISABLE = 0,
        ENTER_HOME = 0,
        EXIT_HOME = 1,
        SLEEP = 2,
        FAMILY_CREATE = 3,
        DRINK = 4,
        CHILD_CREATE = 5,
        CHILD_EAT = 6,
        SNOW_HEAP = 7
    }

    public enum ChildSpecialButtonState
    {
        /// <summary>
        /// With DISABLE at -1, the real states start at index 0.
        /// </summary>
        DISABLE = -1,
        CHILD_EAT = 0,
        CHILD_DRINK = 1
    }

    public Canvas canvas;
    public GameObject windowMenuObject;
    public GameObject windowGameObject;
    public GameObject windowAdObject;
    public GameObject windowStoreObject;
    public GameObject windowLoadingObject;
    public GameObject windowQuestObject;
    public GameObject windowSettingsObject;

    public WindowMenu windowMenu;
    public WindowGame windowGame;
    public WindowAd windowAd;
    public WindowStore windowStore;
    public WindowLoading windowLoading;
    public WindowQuestHelp windowQuest;
    public WindowSettings windowSettings;
    public int levelCount = -1;
    public string levelName = string.Empty;
    public bool levelLoaded = false;
    public Text[] windowsText;

    public GameObject specialButton;
    public GameObject childSpecialButton;
    public Text text;
    public SpecialButtonState specialButtonState = SpecialButtonState.DISABLE;
    public ChildSpecialButtonState childSpecialButtonState = ChildSpecialButtonState.DISABLE;
    public Text message;

    public Button questCancelButton;
    public GameObject enemyHealthBarObj;
    public Text enemyHealthName;
    public Button eatButton;
    public Button pickButton;
    public Text pickButtonText;
    public Button resumeButton;
    public Text playButtonText;
    public Image homeImage;
    public Image blockScreen;

    public void Load(Scene scene, LoadSceneMode m)
    {
        levelCount = scene.buildIndex;
        levelName = scene.name;
        StartCoroutine(LoadWaiting());
    }

    IEnumerator LoadWaiting()
    {
        // Set at once, before the menu waits for authentication.
        Managers.windowManager.levelLoaded = true;
        if (Managers.windowManager.levelName == "Menu")
        {
            // Waits one frame at a time until authentication has ended.
            while (!Managers.playerManager.gpScript.authEnd)
            {
                yield return null;
            }
            windowMenu.Open();
            windowLoading.ResumeEnable();
            Managers.soundManager.LoadAudioSource();
        }

        if (Managers.windowManager.levelName != "Menu" && Managers.windowManager.levelName != "Preload")
        {

            windowGame.Open();
            windowLoading.ResumeEnable();
            Managers.soundManager.LoadAudioSource();
        }
    }

    private void Awake()
    {
        Messenger.AddListener(GameEvent.LANGUAGE_CHANGE, windowGame.OnLanguageChange);
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener(GameEvent.LANGUAGE_CHANGE, windowGame.OnLanguageChange);
    }

    public void Init()
    {
        DontDestroyOnLoad(canvas);
        // Each call adds the handler again, so calling Init twice would run Load twice per scene.
        SceneManager.sceneLoaded += Load;
    }
}
