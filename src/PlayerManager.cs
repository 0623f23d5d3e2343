/*
 * Keeps the player's stats, family, house food stores, gold corns, ad timers, settings and owned
 * skins for the session, and saves them to a binary file. Init hooks Load to every scene load.
 * Load first removes the skin bonus applied in the last scene, then LoadData reads data.dat and
 * compares its SHA-1 hash with check.dat, and LoadGame copies the result into this object and into
 * the window and ad scripts. In a level scene, Load then finds the scene's objects and restores
 * saved houses and gold corns onto them. SaveGame runs on quit or pause once loading has finished
 * and writes the data file and its hash. AddCorn and SpendCorn move food across the houses'
 * stores, working on live House objects in a level and on loadedData in the Menu.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.IO;

/// <summary>
/// One instance serves the whole session and is reached as Managers.playerManager, as Load itself
/// does, so its fields carry over from one scene to the next.
/// </summary>
public class PlayerManager : MonoBehaviour
{    
    /// <summary>
    /// The three references below are set by Load only in level scenes, from the "Squirrel" object
    /// and the main camera.
    /// </summary>
    [HideInInspector] public PlayerScript playerScript;
    [HideInInspector] public PlayerMove playerMove;
    [HideInInspector] public OrbitCamera orbitCamera;
    
    #region Параметры горбара и уровня

    /// <summary>
    /// Rebuilt by UpdateTotalCorn as the sum of curFood over the houses, so it reflects the stores
    /// rather than a separate counter.
    /// </summary>
    [Header("Текущее кол-во орехов")]
    public int totalCornAmount;

    // Параметры лидербордов
    [Header("Параметры лидербордов")]
    public int totalCornForGame;
    /// <summary>
    /// Grows by every exp gain after the multiplier and is never reduced by level ups, unlike
    /// curExp.
    /// </summary>
    public long totalExp;

    /// <summary>
    /// Filled only when the summer scene loads.
    /// </summary>
    [HideInInspector] public GoldCorn[] goldCorns;
    /// <summary>
    /// Load hides every gold corn in the scene once this reaches 30, whatever maxGoldCorns holds.
    /// </summary>
    public int curGoldCorns;
    [HideInInspector] public int maxGoldCorns = 30;

    #endregion

    [Header("Кол-во еды, чтобы завести ребенка (проценты)")]
    public float foodForChild = 0.8f;

    [Header("Уровень для спавна рекламы после смерти")]
    public int levelToDeathAds = 2;

    // Параметры для инвентаря (увеличение статов)
    [HideInInspector] public float foodChanceInc;
    [HideInInspector] public float branchChanceInc;
    [HideInInspector] public float expMultiplier = 1;
    [HideInInspector] public bool beastAggressionEnabled = true;
    [HideInInspector] public int foodStoreQualityInc;
    [HideInInspector] public float moveSpeedInc;
    [HideInInspector] public float attackMultiplier = 1;

    [Header("Заблокированы ли сейчас действия игрока")]
    public bool actionPause;
    public bool isDead;

    [Header("Радиус спавна предметов")]
    public float itemSpawnRadius = 120;

    // Параметры прочности дома
    [Header("Параметры прочности дома")]
    public int houseDurabilityPerSleep = 15;
    public int houseDurabilityPerEnter = 1;

    [Header("Кол-во опыта за различные действия")]
    // Параметры опыта
    public int expForSleep = 8;
    public int expForEat = 2;
    public int expForDrink = 2;
    public int expForCollect = 4;
    public int expForGoldCorn = 15;
    public int expForAdvertisement = 30;

    [Header("Параметры температуры (зима)")]
    // Параметры температуры (зима)
    public FreezeStats freezeStats;
    /// <summary>
    /// Raised only by the skin with index 8 in Equip.
    /// </summary>
    [HideInInspector] public float freezeResist;

    // Кол-во приобреткний ореха за рекламу
    public int acornForAdvertisement = 100;

    [Header("Разные параметры")]
    // Разные параметры
    public bool sleeping;
    public bool thirsty;

    [Header("Параметры сытости")]
    // Параметры сытости
    public int curHungry = 50;
    public int maxHungry = 100;

    [Header("Параметры здоровья")]
    // Параметры здоровья
    public int maxHealth = 100;
    public int curHealth = 50;
    public int healthPerLevel = 10;

    [Header("Параметры опыта")]
    // Параметры опыта
    public int curExp;
    public int maxExp = 100;
    public int maxExpPerLevel = 15;
    public int level = 1;

    [Header("Параметры семьи")]
    // Параметры семьи
    public bool haveWife;
    public bool haveKid;
    public int familyHouseId = 0;

    [Header("Параметры дома")]
    // Параметры дома
    public House house;
    public bool insideHouse;

    public AIScript aiTarget;

    [Header("Параметры сна")]
    // Параметры сна
    public int curSleep = 50;
    public int maxSleep  = 100;
    public int sleepOutside = 15;
    public int sleepInsideHouse = 30;
    public int sleepInsideNest = 100;
    public int sleepEnableValue = 900;

    public float diggingSpeed = 2.5f;

    // Параметры атаки
    public int attackDamage = 10;
    public int attackPerLevel = 1;
    public float attackRange = 4;
    public float attackInterval = 1;

    /// <summary>
    /// A zero vector means no saved position: SaveGame writes haveSavePos as false then, so a real
    /// position exactly at the origin is not kept.
    /// </summary>
    public Vector3 savePos = Vector3.zero;

    [Header("Скрипты")]
    public AdScript adScript;
    public GPScript gpScript;
    public Achievements achieveScript;
    public AnalyticsScript analyticsScript;

    [HideInInspector] public GameObject slotToPick;
    [HideInInspector] public GameObject slotToDrop;

    // Параметры для загрузки и сохранения данных:
    [HideInInspector] public SaveData loadedData;
    /// <summary>
    /// Set to true only after data.dat was deserialized, which needs a matching hash when
    /// useCheckSum is on.
    /// </summary>
    [HideInInspector] public bool haveData;
    [Header("Параметры загрузки данных из файла")]
    public bool dataLoaded;
    /// <summary>
    /// Set after LoadGame in both branches; quit and pause save only once this is true, so nothing
    /// is written before the first load.
    /// </summary>
    public bool dataLoadComplete;
    /// <summary>
    /// Index of the skin whose bonus is currently added, or -1 for none. EquipSkin sets it and Load
    /// removes that bonus at the next scene load, so the bonus is not stacked.
    /// </summary>
    private int equippedSkin = -1;
    /// <summary>
    /// When set, loading the Menu deletes both save files before LoadData runs, so the menu starts
    /// as on a first run.
    /// </summary>
    public bool clearSave;
    /// <summary>
    /// When off, data.dat is deserialized without comparing hashes, but check.dat is still opened
    /// and read.
    /// </summary>
    public bool useCheckSum;

    [Header("Стартовая позиция игрока")]
    // Стартовая позиция игрока
    public Vector3 playerStartPos;

    // Домики на уровне:
    [HideInInspector] public House[] houses;
    [HideInInspector] public GameObject wifeObjs;
    [HideInInspector] public GameObject foodHeapBillboard;
    [HideInInspector] public GameObject wifeBillboard;
    [HideInInspector] public Text foodHeapText;

    [Header("Параметры тела(обновление каждую секунду) \n")]
    public float hungryIncInterval = 3;
    public int hungryIncValue = 1;

    public float sleepIncInterval = 6;
    public int sleepIncValue = 1;

    public int healthLostValue = 1;

    public float drinkWaterInterval = 20;
    public float drinkWaterSatietyPercent = 0.1f;

    public int levelRequiredForWife = 2;

    // Внешние компоненты игрока (меши крыльев и тела)
    private GameObject wingsObj;
    private GameObject bodyObj;

    /// <summary>
    /// Only SLEEP is passed here, to BlockScreen in Load.
    /// </summary>
    public enum ActionPauseType
    {
        SLEEP = 1000,
        DIE = 1004,
        EAT = 2000,
        SPECIAL = 500,
        JUMP = 501,
        ATTACK = 300,
        TAKE_WIFE = 1001,
        TAKE_CHILD = 1002,
        DRINKING = 3001,
        DIGGING = 1101
    }

    [Header("Клавиши для действий (на пк)")]
    public KeyCode jumpButtonKey = KeyCode.Space;
    public KeyCode specialButtonKey;
    public KeyCode eatButtonKey;
    public KeyCode pickButtonKey;
    public KeyCode menuButtonKey;
    public KeyCode attackButtonKey;
    public KeyCode questHelpButtonKey;
    
    public int foodFromHeapMultiplier = 10;

    [Header("Параметры кучи в доме")]
    // Параметры кучи в доме
    public float foodHeapStartScale = 0.2f;
    public float foodHeapEndScale = 0.9f;
    public float foodHeapStartTile = 0.2f;
    public float foodHeapEndTile = 1f;


    [Header("Параметры АИ")]
    // Параметры АИ:
    public float aiBarActiveDistance = 20f;

    /// <summary>
    /// Each call adds one more subscription, so calling it twice makes every scene load run Load
    /// twice.
    /// </summary>
    public void Init()
    {
        SceneManager.sceneLoaded += Load;
    }

    void Awake()
    {
    }

    /// <summary>
    /// Keyboard keys call the same handlers as the on-screen buttons, and only while the game
    /// window is active. Special, eat, pick and quest help also need their button active or
    /// interactable, so a key cannot trigger what the touch UI has disabled.
    /// </summary>
    void Update()
    {
        WindowGame windowGame = Managers.windowManager.windowGame;
        if (windowGame.gameObject.activeSelf)
        {
            if (Input.GetKeyDown(jumpButtonKey)) windowGame.JumpButton();
            if (Input.GetKeyDown(specialButtonKey) && Managers.windowManager.specialButton.activeSelf) windowGame.SpecialButton();
            if (Input.GetKeyDown(eatButtonKey) && Managers.windowManager.eatButton.interactable) windowGame.EatButton();
            if (Input.GetKeyDown(pickButtonKey) && Managers.windowManager.pickButton.interactable) windowGame.PickButton();
            if (Input.GetKeyDown(menuButtonKey)) windowGame.MenuButton();
            if (Input.GetKeyDown(attackButtonKey)) windowGame.AttackButton();
            if (Input.GetKeyDown(questHelpButtonKey) && windowGame.questHelpOpen.interactable) windowGame.QuestHelpOpen();
        }
    }

    /// <summary>
    /// Matches the SceneManager.sceneLoaded signature and runs for every scene, including Preload,
    /// where only the skin removal at the top has an effect.
    /// </summary>
    public void Load(Scene scene, LoadSceneMode m)
    {
        // The skin put on in the last level comes off before any other, so its bonus is counted once.
        if (equippedSkin != -1)
        {
            Equip(equippedSkin, -1);
            equippedSkin = -1;
        }

        // Save files are cleared before LoadData so the deletion takes effect in this same load.
        if (scene.name.Equals("Menu"))
        {
            if (clearSave)
            {
                ClearSave();
            }

            LoadData();
            adScript.StartRewarder();
        }
        // Every scene other than Menu and Preload counts as a level. LoadData runs first so
        // loadedData is current before scene objects are restored from it.
        if (!scene.name.Equals("Menu") && !scene.name.Equals("Preload"))
        {
            LoadData();
            // These objects are found by exact name, so each level scene must contain them or the
            // following GetComponent calls throw.
            GameObject player = GameObject.Find("Squirrel");
            playerScript = player.GetComponent<PlayerScript>();
            playerMove = player.GetComponent<PlayerMove>();
            orbitCamera = Camera.main.gameObject.GetComponent<OrbitCamera>();
            
            slotToPick = GameObject.Find("SlotToPick");
            slotToDrop = GameObject.Find("SlotToDrop");
            houses = GameObject.Find("Houses").GetComponentsInChildren<House>();

            if (haveData)
            {
                if (loadedData.houses != null)
                {
                    // Saved house entries are copied by array index, so loadedData.houses needs at
                    // least houses.Length entries. The live house whose houseId equals the saved
                    // lastHouseId becomes the current house.
                    for (int i = 0; i < houses.Length; i++)
                    {
                        houses[i].curFood = loadedData.houses[i].curFood;
                        houses[i].maxFood = loadedData.houses[i].maxFood;
                        houses[i].curNest = loadedData.houses[i].curNest;
                        houses[i].completeNest = loadedData.houses[i].completeNest;
                        houses[i].haveNest = loadedData.houses[i].haveNest;
                        houses[i].playerVisited = loadedData.houses[i].isVisited;
						houses[i].nestDurability = loadedData.houses[i].nestDurability;
						if (loadedData.lastHouseId == houses[i].houseId)
                        {
                            this.house = houses[i];
                        }
                    }
                }
            }

            // Fired after house states are restored, so the achievement check sees the loaded
            // visited flags.
            Managers.playerManager.achieveScript.EventAction(AchievementsEvent.HOUSE_VISITED, null, null);

            wifeBillboard = GameObject.Find("WifeBillboard");
            foodHeapBillboard = GameObject.Find("FoodHeapBillboard");
            foodHeapText = GameObject.Find("FoodHeapText").GetComponent<Text>();
            
            // With a current house the player is put inside it through EnterHouseButton; otherwise
            // the player goes to playerStartPos. savePos is not read here.
            if (house != null)
            {
                playerScript.EnterHouseButton();
            }
            else
            {
                playerScript.transform.position = playerStartPos;
            }

            // Wives are destroyed once the player has one, shown from levelRequiredForWife on, and
            // hidden below it; ExpGain shows them later if the level is reached in play.
            if (Managers.windowManager.levelName == Managers.seasonManager.seasonScenes[(int) SeasonManager.Season.SUMMER])
            {
                wifeObjs = GameObject.Find("wifes");
                if (haveWife)
                {
                    Destroy(wifeObjs.gameObject);
                }
                else if (level >= levelRequiredForWife)
                {
                    wifeObjs.SetActive(true);
                }
                else
                {
                    wifeObjs.SetActive(false);
                }
            }

            if (Managers.windowManager.levelName == Managers.seasonManager.seasonScenes[(int) SeasonManager.Season.SUMMER])
            {
                // Золотые орехи
                player = GameObject.Find("GoldCorns");
                goldCorns = player.GetComponentsInChildren<GoldCorn>();

                // Only min(saved length, scene count) corns get an id and a visibility state. With
                // 28 saved flags and 30 corns, corns 28 and 29 are left untouched.
                int goldCornsCount = 0;
                
                if (loadedData != null && loadedData.goldCornsState != null)
                {
                    goldCornsCount = Mathf.Min(loadedData.goldCornsState.Length, goldCorns.Length);
                }
                else
                {
                    goldCornsCount = goldCorns.Length;
                }
                
                for (int i = 0; i < goldCornsCount; i++)
                {
                    goldCorns[i].cornId = i;

                    // Saved flags are applied only when the saved array has exactly as many
                    // entries as the scene, so in the 28 versus 30 example no flag is restored.
                    if (haveData && loadedData.goldCornsState != null && loadedData.goldCornsState.Length == goldCorns.Length)
                    {
                        goldCorns[i].isPiked = loadedData.goldCornsState[i];
                    }
                    // A corn is hidden when the gpScript is not authenticated, when it is already
                    // picked, or once 30 are collected.
                    if (!gpScript.authenticated || goldCorns[i].isPiked || curGoldCorns >= 30)
                    {
                        goldCorns[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        goldCorns[i].gameObject.SetActive(true);
                    }
                }
            }

            // The wings object is hidden but its renderer is switched on, so the wings show as
            // soon as the object is activated.
            wingsObj = GameObject.Find("wings");
            wingsObj.SetActive(false);
            wingsObj.GetComponent<Renderer>().enabled = true;
            bodyObj = GameObject.Find("PlayerBody");
            // Re-applies the selected skin's bonus and records it in equippedSkin, pairing with
            // the removal at the top of the next Load.
            EquipSkin(Managers.windowManager.windowStore.curSkinSelected, true);
            UpdateSkinMesh();

            // A saved quest id of -1 means no quest, and a new one is prepared by coroutine
            // instead of restored.
            if (haveData && loadedData.curQuestId > -1)
            {
                Managers.questManager.questSpawner.LoadQuest(loadedData.curQuestId, loadedData.curQuestProgress, loadedData.neededQuestProgress);
            }
            else
            {
                StartCoroutine(Managers.questManager.questSpawner.Prepare());
            }

            Debug.Log(" level loaded");
            adScript.AdLoad();

            // While an ad pause is running, a dead or sleeping player is put to sleep behind a
            // blocked screen. Otherwise a dead player respawns and a saved sleep flag is dropped.
            if (adScript.adPause)
            {
                if (isDead || sleeping)
                {
                    sleeping = true;
                    Managers.windowManager.windowGame.BlockScreen(ActionPauseType.SLEEP, true);
                }
            }
            else
            {
                if (isDead)
                {
                    playerScript.Respawn();
                }

                if (sleeping)
                {
                    sleeping = false;
                }
            }

            // Bars are refreshed last, after every stat has been loaded or changed above.
            Managers.windowManager.windowGame.HealthBarUpdate();
            Managers.windowManager.windowGame.HungryBarUpdate();
            Managers.windowManager.windowGame.SleepBarUpdate();
            Managers.windowManager.windowGame.EXPBarUpdate();
            Managers.windowManager.windowGame.LevelBarUpdate();
        }
    }

    /// <summary>
    /// Builds the save from one of three sources by scene name. A level scene writes live state
    /// from the scene objects. The Menu starts from loadedData, when it was loaded, and overwrites
    /// stats, ads, settings and skins, keeping houses, quest, family and gold corns from the last
    /// level save. Preload writes a new SaveData with its default values.
    /// </summary>
    public void SaveGame()
    {
        SaveData saveData = new SaveData();
        
        if (Managers.windowManager.levelName != "Menu" && Managers.windowManager.levelName != "Preload")
        {
            // Health is stored as a percentage of maxHealth: 75 of 150 saves as 50. LoadGame
            // scales it back against the maxHealth it rebuilds from the level.
            saveData.curHealth = (int)((float)curHealth / (float)maxHealth * 100);
            saveData.maxHealth = maxHealth;
            saveData.isDead = isDead;
            saveData.curHungry = curHungry;
            saveData.maxHungry = maxHungry;
            saveData.curExp = curExp;
            saveData.maxExp = maxExp;
            saveData.totalExp = totalExp;
            saveData.level = level;
            saveData.curSleep = curSleep;
            saveData.maxSleep = maxSleep;
            saveData.thirsty = thirsty;
            saveData.sleeping = sleeping;

            // A quest index is saved only while a quest is running; otherwise -1 marks none.
            if (Managers.questManager.questSpawner.curQuest != null)
            {
                saveData.curQuestId = Managers.questManager.questSpawner.curQuestIndex;
                saveData.curQuestProgress = Managers.questManager.questSpawner.curQuest.curQuestProgress;
                saveData.neededQuestProgress = Managers.questManager.questSpawner.curQuest.neededQuestProgress;
            }
            else
            {
                saveData.curQuestId = -1;
            }


            if (savePos != Vector3.zero)
            {
                saveData.haveSavePos = true;
                saveData.savePosX = savePos.x;
                saveData.savePosY = savePos.y;
                saveData.savePosZ = savePos.z;
            }
            else
            {
                saveData.haveSavePos = false;
            }

            // HouseData is a struct, so writing saveData.houses[i].curFood changes the array
            // element itself.
            saveData.houses = new HouseData[houses.Length];
            for (int i = 0; i < houses.Length; i++)
            {
                saveData.houses[i].curFood = houses[i].curFood;
                saveData.houses[i].maxFood = houses[i].maxFood;
                saveData.houses[i].curNest = houses[i].curNest;
                saveData.houses[i].completeNest = houses[i].completeNest;
                saveData.houses[i].haveNest = houses[i].haveNest;
                saveData.houses[i].isVisited = houses[i].playerVisited;
				saveData.houses[i].nestDurability = houses[i].nestDurability;
			}

            if (house != null)
            {
                saveData.lastHouseId = house.houseId;
            }
            else
            {
                saveData.lastHouseId = -1;
            }

            saveData.haveWife = haveWife;
            saveData.haveKid = haveKid;
            saveData.familyHouseId = familyHouseId;

            saveData.totalCornAmount = totalCornAmount;
            saveData.totalCornForGame = totalCornForGame;
            
            // Live gold corn states exist only in the summer scene; in other levels the loaded
            // flags are copied over, so they survive a save made elsewhere. With no loaded flags
            // the field stays null.
            if (Managers.windowManager.levelName == Managers.seasonManager.seasonScenes[(int) SeasonManager.Season.SUMMER])
            {
                saveData.goldCornsState = new bool[goldCorns.Length];
                for (int i = 0; i < goldCorns.Length; i++)
                {
                    saveData.goldCornsState[i] = goldCorns[i].isPiked;
                }
            }
            else
            {
                if (haveData && loadedData != null && loadedData.goldCornsState != null)
                {
                    saveData.goldCornsState = new bool[loadedData.goldCornsState.Length];
                    for (int i = 0; i < loadedData.goldCornsState.Length; i++)
                    {
                        saveData.goldCornsState[i] = loadedData.goldCornsState[i];
                    }
                }
            }
            
            saveData.curGoldCorns = curGoldCorns;
            saveData.maxGoldCorns = maxGoldCorns;

            saveData.adPause = adScript.adPause;
            saveData.startPauseSystemTime = adScript.startPauseSystemTime;

            if (adScript.timeFromSpawnAd != 0)
            {
                saveData.timeFromSpawnAd = adScript.timeFromSpawnAd;
            }
            else
            {
                saveData.timeFromSpawnAd = 0;
            }

            saveData.adPoints = adScript.curAdPoints;
            saveData.adEnable = adScript.adEnable;
            saveData.rewardedStartTimer = adScript.rewardedStartTimer;
            saveData.rewardedEnable = adScript.rewardedEnable;

            saveData.curViewDistance = Managers.windowManager.windowSettings.curVeiwDistance;
            saveData.curLanguage = Managers.windowManager.windowSettings.curLanguage;
            saveData.curGraphic = Managers.windowManager.windowSettings.curGraphic;
            saveData.curUIScale = Managers.windowManager.windowSettings.curUIScale;
            saveData.curSound = Managers.windowManager.windowSettings.curSound;

            saveData.curSkinSelected = Managers.windowManager.windowStore.curSkinSelected;

            // The skin dictionary is flattened into two parallel arrays in enumeration order, and
            // LoadGame rebuilds it pair by pair.
            saveData.productName = new string[Managers.windowManager.windowStore.purchaser.skinsState.Count];
            saveData.productState = new bool[Managers.windowManager.windowStore.purchaser.skinsState.Count];
            int idx = 0;

            foreach (var s in Managers.windowManager.windowStore.purchaser.skinsState)
            {
                saveData.productName[idx] = s.Key;
                saveData.productState[idx] = s.Value;
                idx++;
            }
        }
        else if (Managers.windowManager.levelName != "Preload")
        {
            // saveData and loadedData become the same object here, so every assignment below also
            // changes loadedData.
            if (haveData && dataLoaded)
            {
                saveData = loadedData;
            }

            // In the Menu this sums loadedData.houses, which AddCorn and SpendCorn change while
            // the menu is open.
            UpdateTotalCorn();
            saveData.curGoldCorns = curGoldCorns;
            saveData.totalCornAmount = totalCornAmount;
            saveData.totalCornForGame = totalCornForGame;

            saveData.curHealth = (int)((float)curHealth / (float)maxHealth * 100);
            saveData.maxHealth = maxHealth;
            saveData.curHungry = curHungry;
            saveData.maxHungry = maxHungry;
            saveData.curExp = curExp;
            saveData.maxExp = maxExp;
            saveData.totalExp = totalExp;
            saveData.level = level;
            saveData.curSleep = curSleep;
            saveData.maxSleep = maxSleep;

            saveData.rewardedEnable = adScript.rewardedEnable;
            saveData.rewardedStartTimer = adScript.rewardedStartTimer;

            saveData.adPause = adScript.adPause;
            saveData.startPauseSystemTime = adScript.startPauseSystemTime;

            if (adScript.timeFromSpawnAd != 0)
            {
                saveData.timeFromSpawnAd = adScript.timeFromSpawnAd;
            }
            else
            {
                saveData.timeFromSpawnAd = 0;
            }

            saveData.adPoints = adScript.curAdPoints;
            saveData.adEnable = adScript.adEnable;
            saveData.rewardedStartTimer = adScript.rewardedStartTimer;
            saveData.rewardedEnable = adScript.rewardedEnable;

            saveData.curViewDistance = Managers.windowManager.windowSettings.curVeiwDistance;
            saveData.curLanguage = Managers.windowManager.windowSettings.curLanguage;
            saveData.curGraphic = Managers.windowManager.windowSettings.curGraphic;
            saveData.curUIScale = Managers.windowManager.windowSettings.curUIScale;
            saveData.curSound = Managers.windowManager.windowSettings.curSound;

            saveData.curSkinSelected = Managers.windowManager.windowStore.curSkinSelected;

            if (Managers.windowManager.windowStore.purchaser.skinsState != null)
            {
                saveData.productName = new string[Managers.windowManager.windowStore.purchaser.skinsState.Count];
                saveData.productState = new bool[Managers.windowManager.windowStore.purchaser.skinsState.Count];
                int idx = 0;

                foreach (var s in Managers.windowManager.windowStore.purchaser.skinsState)
                {
                    saveData.productName[idx] = s.Key;
                    saveData.productState[idx] = s.Value;
                    idx++;
                }
            }
        }

        // Later menu saves and corn operations work on what is being written now.
        loadedData = saveData;
        // data.dat is written first and then reopened to hash its bytes with SHA-1; the hash goes
        // to check.dat, so the two files change together on every save.
        BinaryFormatter formatter = new BinaryFormatter();
        Stream stream = File.Open(Application.persistentDataPath + "data.dat", FileMode.Create);
        formatter.Serialize(stream, saveData);
        stream.Close();

        stream = File.Open(Application.persistentDataPath + "data.dat", FileMode.Open);
        HashAlgorithm hash = new SHA1CryptoServiceProvider();

        byte[] dataHash = hash.ComputeHash(stream);
        stream.Close();

        stream = File.Open(Application.persistentDataPath + "check.dat", FileMode.Create);
        stream.Write(dataHash, 0, dataHash.Length);
        stream.Close();
    }

    /// <summary>
    /// When data.dat exists, check.dat must exist too, because it is opened with FileMode.Open,
    /// which throws on a missing file; SaveGame writes both.
    /// </summary>
    private void LoadData()
    {
        if (File.Exists(Application.persistentDataPath + "data.dat"))
        {
            loadedData = new SaveData();

            Stream stream = File.Open(Application.persistentDataPath + "data.dat", FileMode.Open);
            HashAlgorithm hash = new SHA1CryptoServiceProvider();
            byte[] dataHash = hash.ComputeHash(stream);
            stream.Close();

            stream = File.Open(Application.persistentDataPath + "check.dat", FileMode.Open);
            byte[] fileHash = new byte[stream.Length];
            stream.Read(fileHash, 0, fileHash.Length);
            stream.Close();

            //Check sum
            if (useCheckSum)
            {
                // Both hashes are decoded as UTF-8 text and the strings compared. On a mismatch
                // both files are deleted and loadedData stays a new, empty SaveData.
                if (Encoding.UTF8.GetString(dataHash).Equals(Encoding.UTF8.GetString(fileHash)))
                {
                    Debug.Log("Check sum OKAY");
                    haveData = true;

                    BinaryFormatter formatter = new BinaryFormatter();
                    stream = File.Open(Application.persistentDataPath + "data.dat", FileMode.Open);
                    loadedData = (SaveData) formatter.Deserialize(stream);
                    stream.Close();
                }
                else
                {
                    Debug.Log("Check sum BAD");
                    ClearSave();
                }
            }
            else
            {
                haveData = true;

                BinaryFormatter formatter = new BinaryFormatter();
                stream = File.Open(Application.persistentDataPath + "data.dat", FileMode.Open);
                loadedData = (SaveData) formatter.Deserialize(stream);
                stream.Close();
            }
        }
        else
        {
            haveData = false;
        }

        // Runs whether or not data was read; LoadGame picks the first-run or saved path from
        // haveData.
        LoadGame();
    }

    /// <summary>
    /// With saved data it copies values into this object, the menu texts, settings, store and ad
    /// script. Without data it detects the language and marks every store skin as not owned except
    /// skin_simple.
    /// </summary>
    private void LoadGame()
    {
        if (haveData)
        {
            Managers.windowManager.windowMenu.levelText.text = loadedData.level.ToString();

            curGoldCorns = loadedData.curGoldCorns;
            if (curGoldCorns > maxGoldCorns)
            {
                curGoldCorns = maxGoldCorns;
            }

            maxGoldCorns = loadedData.maxGoldCorns;
            totalCornAmount = loadedData.totalCornAmount;
            totalCornForGame = loadedData.totalCornForGame;

            totalExp = loadedData.totalExp;

            // Ads can only be turned off from the save: a saved false is copied, a saved true
            // never switches them back on.
            if (!loadedData.adEnable)
            {
                adScript.adEnable = loadedData.adEnable;
            }

            adScript.rewardedStartTimer = loadedData.rewardedStartTimer;
            adScript.rewardedEnable = loadedData.rewardedEnable;

            if (!Managers.playerManager.adScript.adEnable)
            {
                Managers.windowManager.windowMenu.removeAdsPanelObj.SetActive(false);
            }
            else
            {
                Managers.windowManager.windowMenu.removeAdsPanelObj.SetActive(true);
            }

            // The menu corn text shows the sum rebuilt from house stores; totalCornAmount is set
            // again from the save further down.
            UpdateTotalCorn();
            Managers.windowManager.windowMenu.cornAmountText.text = string.Format(" x {0}", totalCornAmount);
            Managers.windowManager.windowMenu.goldCornAmountText.text = string.Format(" {0}/{1}", curGoldCorns, maxGoldCorns);

            Managers.windowManager.windowSettings.curVeiwDistance = loadedData.curViewDistance;
            Managers.windowManager.windowSettings.curGraphic = loadedData.curGraphic;
            Managers.windowManager.windowSettings.curUIScale = loadedData.curUIScale;
            Managers.windowManager.windowSettings.curLanguage = loadedData.curLanguage;
            Managers.windowManager.windowSettings.curSound = loadedData.curSound;

            Managers.windowManager.windowSettings.LoadSettings();
            // Scaling waits in a coroutine because the canvas scaler may not be assigned yet when
            // settings load.
            StartCoroutine(WaitCanvasScaler());
            Managers.windowManager.windowStore.purchaser.skinsState = new Dictionary<string, bool>();

            // productName must not be null here. A name that appears twice keeps its first state.
            for (int i = 0; i < loadedData.productName.Length; i++)
            {
                if (Managers.windowManager.windowStore.purchaser.skinsState.ContainsKey(loadedData.productName[i]))
                {
                    continue;
                }

                Managers.windowManager.windowStore.purchaser.skinsState.Add(loadedData.productName[i], loadedData.productState[i]);
            }

            // A save without skin_ice gets it as not owned, so the store can look it up.
            if (!Managers.windowManager.windowStore.purchaser.skinsState.ContainsKey("skin_ice"))
            {
                Managers.windowManager.windowStore.purchaser.skinsState.Add("skin_ice", false);
            }

            Managers.windowManager.windowStore.curSkinSelected = loadedData.curSkinSelected;

            curExp = loadedData.curExp;
            curSleep = loadedData.curSleep;
            maxSleep = loadedData.maxSleep;
            curHungry = loadedData.curHungry;
            maxHungry = loadedData.maxHungry;

            haveKid = loadedData.haveKid;
            // A saved child is turned back into the stage-1 state, with its bars and buttons
            // hidden and the stage-1 scale, and haveKid is cleared, so after loading the flag is
            // false.
            if (haveKid)
            {
                Managers.windowManager.windowGame.childBarInside.IsEnable = false;
                Managers.windowManager.windowGame.childBarOutside.IsEnable = false;
                Managers.windowManager.windowGame.childCallButton.gameObject.SetActive(false);
                Managers.windowManager.windowGame.childUncallButton.gameObject.SetActive(false);
                Managers.windowManager.windowGame.childEatButton.gameObject.SetActive(false);
                Managers.windowManager.childSpecialButton.gameObject.SetActive(false);
                Managers.childManager.childStage = 1;
                Managers.childManager.curScale = Managers.childManager.startStageScale[1];
                haveKid = false;
            }

            haveWife = loadedData.haveWife;

            familyHouseId = loadedData.familyHouseId;
            thirsty = loadedData.thirsty;
            sleeping = loadedData.sleeping;
            isDead = loadedData.isDead;

            // Level stats are not saved but replayed: from level 1 to saved level 4, LvlUpStats
            // runs three times, giving maxHealth 130, maxExp 145 and +1 attack at level 3. If
            // level already equals the saved level, nothing runs.
            for (int i = level; i < loadedData.level; i++)
            {
                LvlUpStats();
            }

            // Turns the saved percentage back into points: maxHealth 130 with a saved 50 gives 130
            // / 100 * 50 = 65.
            curHealth = (int)(maxHealth / 100f * loadedData.curHealth);

            if (loadedData.haveSavePos)
            {
                savePos = new Vector3(loadedData.savePosX, loadedData.savePosY, loadedData.savePosZ);
            }


            totalCornAmount = loadedData.totalCornAmount;
            totalCornForGame = loadedData.totalCornForGame;
            
            curGoldCorns = loadedData.curGoldCorns;
            maxGoldCorns = loadedData.maxGoldCorns;

            adScript.adPause = loadedData.adPause;
            adScript.startPauseSystemTime = loadedData.startPauseSystemTime;
            adScript.timeFromSpawnAd = loadedData.timeFromSpawnAd;

            adScript.curAdPoints = loadedData.adPoints;
            dataLoaded = true;
        }
        else
        {
            //И создаем данные для первого раза...
            Managers.windowManager.windowSettings.DetectLanguage();
            Managers.windowManager.windowSettings.ChangeLanguage();
            Managers.windowManager.windowSettings.LoadSettings();
            StartCoroutine(WaitCanvasScaler());
            Managers.windowManager.windowStore.purchaser.skinsState = new Dictionary<string, bool>();

            for (int i = 0; i < Managers.windowManager.windowStore.skinNames.Length; i++)
            {
                if (Managers.windowManager.windowStore.purchaser.skinsState.ContainsKey(Managers.windowManager.windowStore.skinNames[i]))
                {
                    continue;
                }

                Managers.windowManager.windowStore.purchaser.skinsState.Add(Managers.windowManager.windowStore.skinNames[i], false);
            }

            // The basic skin is owned from the first run.
            Managers.windowManager.windowStore.purchaser.skinsState["skin_simple"] = true;
        }

        dataLoadComplete = true;
    }

    /// <summary>
    /// Polls once a frame until the settings window has its canvas scaler, then applies the UI
    /// scale once.
    /// </summary>
    IEnumerator WaitCanvasScaler()
    {
        while (Managers.windowManager.windowSettings.canvasScaler == null)
        {
            yield return null;
        }

        Managers.windowManager.windowSettings.ChangeUIScale();
    }

    /// <summary>
    /// Deletes only the files; loadedData and haveData in memory keep their values until the next
    /// LoadData.
    /// </summary>
    public void ClearSave()
    {
        if (File.Exists(Application.persistentDataPath + "check.dat"))
        {
            File.Delete(Application.persistentDataPath + "check.dat");
        }

        if (File.Exists(Application.persistentDataPath + "data.dat"))
        {
            File.Delete(Application.persistentDataPath + "data.dat");
        }
    }

    /// <summary>
    /// In the Menu no House objects exist, so the sum comes from loadedData.houses, which must be
    /// non-null there. In a level it sums the live houses. A null array gives 0.
    /// </summary>
    public void UpdateTotalCorn()
    {
        if (Managers.windowManager.levelName == "Menu")
        {
            int corn = 0;

            if (loadedData.houses != null)
            {
                for (int i = 0; i < loadedData.houses.Length; i++)
                {
                    corn += loadedData.houses[i].curFood;
                }
            }

            totalCornAmount = corn;
        }
        else
        {
            int corn = 0;

            if (houses != null)
            {
                for (int i = 0; i < houses.Length; i++)
                {
                    corn += houses[i].curFood;
                }
            }

            totalCornAmount = corn;
        }
    }

    /// <summary>
    /// Takes food from the current house first, then from houses in array order, stopping at the
    /// first one that covers the rest. Spending 50 with 30 in the current house leaves 20; house 0
    /// holding 10 drops to 0 and leaves 10; house 1 holding 40 ends at 30. If all stores together
    /// hold less than the amount, every house ends at 0 and the rest is dropped.
    /// </summary>
    public void SpendCorn(int amount)
    {
        if (Managers.windowManager.levelName == "Menu")
        {
            int corn = amount;
            // In the Menu, lastHouseId is used directly as an index into loadedData.houses.
            if (loadedData.houses.Length != 0 && loadedData.lastHouseId != -1)
            {
                if (loadedData.houses[loadedData.lastHouseId].curFood != 0)
                {
                    if ((loadedData.houses[loadedData.lastHouseId].curFood - corn) >= 0)
                    {
                        loadedData.houses[loadedData.lastHouseId].curFood -= corn;
                        corn = 0;
                    }
                    else
                    {
                        corn -= loadedData.houses[loadedData.lastHouseId].curFood;
                        loadedData.houses[loadedData.lastHouseId].curFood = 0;
                    }
                }
            }

            for (int i = 0; i < loadedData.houses.Length; i++)
            {
                if ((loadedData.houses[i].curFood - corn) >= 0)
                {
                    loadedData.houses[i].curFood -= corn;
                    break;
                }
                else
                {
                    corn -= loadedData.houses[i].curFood;
                    loadedData.houses[i].curFood = 0;
                }
            }
        }
        else
        {
            int corn = amount;
            if (house != null && house.curFood != 0)
            {
                if ((house.curFood - corn) >= 0)
                {
                    house.curFood -= corn;
                    corn = 0;
                }
                else
                {
                    corn -= house.curFood;
                    house.curFood = 0;
                }

                house.HouseStateUpdate();
            }

            // A house emptied above is passed again with 0 food, which leaves the remainder
            // unchanged; once the remainder is 0, the first house subtracts 0 and the loop stops.
            for (int i = 0; i < houses.Length; i++)
            {
                if ((houses[i].curFood - corn) >= 0)
                {
                    houses[i].curFood -= corn;
                    break;
                }
                else
                {
                    corn -= houses[i].curFood;
                    houses[i].curFood = 0;
                }
            }

            // Buttons depend on the stores, so they are refreshed after the change.
            playerScript.UpdateButtons();
        }
    }

    /// <summary>
    /// totalCornForGame counts the full amount even when part of it finds no room. The current
    /// house is filled up to maxFood first, then houses in array order. Adding 30 with the current
    /// house at 90/100 fills it and leaves 20; a full house 0 takes nothing; house 1 at 5/50 goes
    /// to 25 and the loop stops. With every house full, the rest is dropped.
    /// </summary>
    public void AddCorn(int amount)
    {
        totalCornForGame += amount;

        if (Managers.windowManager.levelName == "Menu")
        {
            int corn = amount;
            
            if (loadedData.houses != null && loadedData.houses.Length != 0)
            {
                if (loadedData.lastHouseId != -1)
                {
                    if ((loadedData.houses[loadedData.lastHouseId].curFood + corn) >= loadedData.houses[loadedData.lastHouseId].maxFood)
                    {
                        corn -= loadedData.houses[loadedData.lastHouseId].maxFood - loadedData.houses[loadedData.lastHouseId].curFood;
                        loadedData.houses[loadedData.lastHouseId].curFood = loadedData.houses[loadedData.lastHouseId].maxFood;
                    }
                    else
                    {
                        loadedData.houses[loadedData.lastHouseId].curFood += corn;
                        corn = 0;
                    }
                }

                for (int i = 0; i < loadedData.houses.Length; i++)
                {
                    if ((loadedData.houses[i].curFood + corn) >= loadedData.houses[i].maxFood)
                    {
                        corn -= loadedData.houses[i].maxFood - loadedData.houses[i].curFood;
                        loadedData.houses[i].curFood = loadedData.houses[i].maxFood;
                    }
                    else
                    {
                        loadedData.houses[i].curFood += corn;
                        corn = 0;
                        break;
                    }
                }
            }
        }
        else
        {
            int corn = amount;
            if (house != null)
            {
                if ((house.curFood + corn) >= house.maxFood)
                {
                    corn -= house.maxFood - house.curFood;
                    house.curFood = house.maxFood;
                }
                else
                {
                    house.curFood += corn;
                    corn = 0;
                }

                house.HouseStateUpdate();
            }

            for (int i = 0; i < houses.Length; i++)
            {
                if ((houses[i].curFood + corn) >= houses[i].maxFood)
                {
                    corn -= houses[i].maxFood - houses[i].curFood;
                    houses[i].curFood = houses[i].maxFood;
                }
                else
                {
                    houses[i].curFood += corn;
                    corn = 0;
                    break;
                }
            }

            playerScript.UpdateButtons();
        }
    }

    /// <summary>
    /// With equipOn the skin's bonus is added, recorded in equippedSkin and selected in the store.
    /// Without it only the bonus is removed, and the selection and equippedSkin stay. Both paths
    /// refresh the textures; the default -1 only refreshes them.
    /// </summary>
    public void EquipSkin(int skinInd = -1, bool equipOn = false)
    {
        if (equipOn)
        {
            if (skinInd != -1)
            {
                Equip(skinInd, 1);
                equippedSkin = skinInd;
                Managers.windowManager.windowStore.curSkinSelected = skinInd;
            }
        }
        else
        {
            if (skinInd != -1)
            {
                Equip(skinInd, -1);
            }
        }
        
        UpdateSkinMesh();
    }

    /// <summary>
    /// Both texture arrays are indexed by the store's selected skin and need an entry for it.
    /// Renderer.material gives each renderer its own material instance, so other objects sharing
    /// the material are not retextured.
    /// </summary>
    public void UpdateSkinMesh()
    {
        bodyObj.GetComponent<Renderer>().material.mainTexture = Managers.windowManager.windowStore.skinBodyTextures[Managers.windowManager.windowStore.curSkinSelected];
        wingsObj.GetComponent<Renderer>().material.mainTexture = Managers.windowManager.windowStore.skinWingsTextures[Managers.windowManager.windowStore.curSkinSelected];
    }

    /// <summary>
    /// equipStatus is +1 to add a skin's bonus and -1 to remove it, so each equip must be matched
    /// by exactly one removal or the values drift. Index 4 switches the aggression flag instead of
    /// adding to it; index 7 and any other index change nothing.
    /// </summary>
    public void Equip(int index, int equipStatus = -1)
    {
        switch (index)
        {
            // Прыжок
            case 0:
            {
                playerMove.jumpSpeed += Managers.windowManager.windowStore.ace_JumpInc * equipStatus;
                break;
            }
            // Опыт
            case 1:
            {
                expMultiplier += Managers.windowManager.windowStore.gray_ExpMultiplierInc * equipStatus;
                break;
            }
            // Шанс грибов и палок
            case 2:
            {
                foodChanceInc += Managers.windowManager.windowStore.druid_SpawnFoodChanceInc * equipStatus;
                branchChanceInc += Managers.windowManager.windowStore.druid_SpawnBranchChanceInc * equipStatus;
                break;
            }
            // Кол-во качественной еды на кухне
            case 3:
            {
                foodStoreQualityInc += Managers.windowManager.windowStore.gold_IncreaseFoodQualityValue * equipStatus;
                break;
            }
            // Отвязываем агрессию зверей
            case 4:
            {
                if (equipStatus == -1)
                {
                    beastAggressionEnabled = true;
                }
                else
                {
                    beastAggressionEnabled = false;
                }
                break;
            }
            // Скорость передвижения
            case 5:
            {
                playerMove.moveSpeed += Managers.windowManager.windowStore.storm_MoveSpeedInc * equipStatus;
                break;
            }
            // Атака
            case 6:
            {
                attackMultiplier += Managers.windowManager.windowStore.cyborg_attackDamageInc * equipStatus;
                maxHealth += Managers.windowManager.windowStore.cyborg_healthInc * equipStatus;
                break;
            }
            //Защита от мороза
            case 8:
            {
                freezeResist += Managers.windowManager.windowStore.ice_freezeResist * equipStatus;
                break;
            }
        }
    }

    /// <summary>
    /// The amount is scaled and truncated: 5 exp at 1.3 gives 6. One sound plays even for several
    /// levels, while the particle and the LevelUp window need the game window to be active. From
    /// curExp 90 of 100, a gain of 130 makes 220, then 120 with maxExp 115, then 5 with maxExp 130:
    /// two levels.
    /// </summary>
    public void ExpGain(int amount)
    {
        bool lvlUp = false;
        amount = (int) (amount * expMultiplier);
        totalExp += amount;
        curExp += amount;
        if (curExp >= maxExp)
        {
            Managers.soundManager.PlayAudioClip(SoundIndex.QUEST_COMPLETE);
            if (Managers.windowManager.windowGame.gameObject.activeSelf)
            {
                playerScript.levelParticle.Play();
                lvlUp = true;
            }
        }
        while (curExp >= maxExp)
        {
            curExp = curExp - maxExp;
            LvlUpStats();
            achieveScript.EventAction(AchievementsEvent.LEVEL_UP, null, null);
        }

        if (lvlUp)
        {
            Managers.windowManager.windowGame.LevelUp();
        }

        if (Managers.windowManager.windowGame.gameObject.activeSelf)
        {
            Managers.windowManager.windowGame.EXPBarUpdate();
        }

        Managers.windowManager.windowGame.LevelBarUpdate();

        // Wives appear in the summer scene as soon as the required level is reached during play.
        if (Managers.windowManager.levelName == Managers.seasonManager.seasonScenes[(int) SeasonManager.Season.SUMMER])
        {
            if (level >= levelRequiredForWife && wifeObjs != null && !haveWife)
            {
                wifeObjs.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Each level adds maxExpPerLevel to maxExp and healthPerLevel to both maximum and current
    /// health; attack rises only on levels divisible by 3, such as 3, 6 and 9.
    /// </summary>
    private void LvlUpStats()
    {
        level++;

        maxExp += maxExpPerLevel;
        maxHealth += healthPerLevel;
        curHealth += healthPerLevel;
        if (level % 3 == 0)
        {
            attackDamage += attackPerLevel;
        }
    }

    /// <summary>
    /// After death the saved position becomes the respawn spot, the current house's entrance or
    /// playerStartPos, so the save does not keep the place of death.
    /// </summary>
    private void OnApplicationQuit()
    {
        if (dataLoadComplete)
        {
            if (curHealth <= 0 || isDead)
            {
                if (house == null)
                {
                    savePos = playerStartPos;
                }
                else
                {
                    savePos = house.houseEnter.transform.position;
                }
            }

            SaveGame();
        }
    }

    /// <summary>
    /// pauseStatus is ignored, so the game saves both when it is paused and when it resumes.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (dataLoadComplete)
        {
            if (curHealth <= 0 || isDead)
            {
                if (house == null)
                {
                    savePos = playerStartPos;
                }
                else
                {
                    savePos = house.houseEnter.transform.position;
                }
            }

            SaveGame();
        }
    }

    /// <summary>
    /// The field defaults are what Preload writes and what a fresh SaveData holds: quest id -1 for
    /// no quest and 30 for maxGoldCorns.
    /// </summary>
    [Serializable]
    public class SaveData
    {
        /// <summary>
        /// A percentage of maxHealth from 0 to 100, not a point value.
        /// </summary>
        public int curHealth;
        public int maxHealth;
        public bool isDead;

        public int curHungry;
        public int maxHungry;

        public int curSleep;
        public int maxSleep;

        public int curExp;
        public int maxExp;
        public long totalExp;
        public int level;

        public bool thirsty;
        public bool sleeping;

        /// <summary>
        /// -1 when the player had no current house.
        /// </summary>
        public int lastHouseId;

        public float savePosX;
        public float savePosY;
        public float savePosZ;
        
        public bool haveSavePos;

        public bool haveWife;
        public bool haveKid;
        public int familyHouseId;

        /// <summary>
        /// Same order as the live houses array in the level it was saved from.
        /// </summary>
        public HouseData[] houses;
        public int totalCornAmount;
        public int totalCornForGame;

        /// <summary>
        /// One picked flag per gold corn, in scene order; Load restores them only when the count
        /// matches the scene.
        /// </summary>
        public bool[] goldCornsState;
        public int curGoldCorns;
        public int maxGoldCorns = 30;

        public int curQuestId = -1;
        public int curQuestProgress;
        public int neededQuestProgress;

        public bool adPause;
        public long startPauseSystemTime;
        public int timeFromSpawnAd;
        public int adPoints;
        public bool adEnable;
        public long rewardedStartTimer;
        public bool rewardedEnable;

        public float curViewDistance;
        public int curLanguage;
        public int curGraphic;
        public float curUIScale;
        public float curSound;

        public int curSkinSelected;
        /// <summary>
        /// Parallel to productName: entry i is the owned state of the skin named at i.
        /// </summary>
        public bool[] productState;
        public string[] productName;
    }

    /// <summary>
    /// A struct, so the house array can be filled in place without creating each entry.
    /// </summary>
    [Serializable]
    public struct HouseData
    {
        public int houseId;
        public int curFood;
        public int maxFood;
        public int curNest;
        public int completeNest;
        public bool haveNest;
		public int nestDurability;
        public bool isVisited;
    }
}
