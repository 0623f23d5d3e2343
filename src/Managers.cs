using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Start of the game, on the persistent object of the Preload scene. Finds the managers on this
/// object and its children, keeps them across scenes, initialises them, starts the sign-in, shows the
/// loading window and loads the menu. Every script reaches the managers through these fields.
/// </summary>
public class Managers : MonoBehaviour
{
    public static PlayerManager playerManager;
    public static WindowManager windowManager;
    public static QuestManager questManager;
    public static SeasonManager seasonManager;
    public static SoundManager soundManager;
    public static ItemManager itemManager;
    public static ChildManager childManager;
    public static SaveManager saveManager;

    // Scratch vectors: every user fills them right before use.
    public static Vector2 helpVector2;
    public static Vector3 helpVector3;

    private void Awake()
    {
        // Assigned in Awake, before any Start reads them (Purchaser.Start, for one).
        playerManager = GetComponentInChildren<PlayerManager>();
        windowManager = GetComponentInChildren<WindowManager>();
        questManager = GetComponentInChildren<QuestManager>();
        seasonManager = GetComponentInChildren<SeasonManager>();
        soundManager = GetComponentInChildren<SoundManager>();
        itemManager = GetComponentInChildren<ItemManager>();
        childManager = GetComponentInChildren<ChildManager>();
        saveManager = GetComponentInChildren<SaveManager>();

        DontDestroyOnLoad(gameObject);

        // sceneLoaded handlers run in the order they are added: WindowManager sets levelName before
        // the others read it, and the item and child hooks run before PlayerManager places the
        // player (and so the child) in a house. The sound volume is reset before the menu load sets
        // the saved one, and the managers' file is read before the season timer starts.
        soundManager.Init();
        windowManager.Init();
        questManager.Init();
        questManager.questSpawner.Init();
        itemManager.Init();
        childManager.Init();
        saveManager.Init();
        seasonManager.Init();
        playerManager.Init();

        // The menu opens only once the sign-in has ended (WindowManager.LoadWaiting).
        playerManager.gpScript.Authenticate();
        windowManager.windowLoading.Open();
        SceneManager.LoadScene("Menu");
    }
}
