/*
 * Builds in code the objects of the Preload and Menu scenes: one "Preload" root carrying every
 * persistent manager, wired to one another and given their inspector values, then a canvas of
 * labels and windows, and finally the menu's camera. MakePrefabs must run before BuildPreload,
 * because BuildPreload hands the questPrefabs array to QuestManager and would pass null otherwise.
 * Private fields are reached by name through Build.Set. Small helpers create RectTransform
 * objects, buttons, bars and blank assets. Each slider's handler is recorded in Game.sliderEvents,
 * and Build.Fill runs on both roots once everything exists.
 */
using System;
using Telranex;
using UnityEngine;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
    // The scenes Preload and Menu as the editor would have saved them: the persistent managers with
    // their inspector values, the canvas with the windows, and the menu's camera.
    public static class Scenes
    {

        // The quests by list index (QuestManager, QuestSpawner): by help image, ChildGrowQuest once at 17.
        static readonly Type[] questTypes =
        {
            typeof(FindHome), typeof(CraftNest), typeof(Sleep), typeof(Hungry), typeof(HuntSquirrelQuest),
            typeof(CollectFood), typeof(WifeQuest), typeof(ChildQuest), typeof(GoldCornQuest), typeof(ExploreQuest),
            typeof(RepairNestQuest), typeof(HuntMouseQuest), typeof(HuntSnakeQuest), typeof(CollectBerryQuest),
            typeof(CollectCornQuest), typeof(CollectMushroomQuest), typeof(ThirstQuest), typeof(ChildGrowQuest),
            typeof(WinterPrepareQuest), typeof(GetWarmQuest), typeof(HuntBadgerQuest), typeof(IceCornQuest)
        };
        /// <summary>
        /// Parallel to questTypes, 22 entries each: the chance at index i belongs to questTypes[i],
        /// so HuntSquirrelQuest at index 4 gets 0.5 and GoldCornQuest at index 8 gets 0.3. Adding a
        /// quest means adding an entry to both arrays at the same index.
        /// </summary>
        static readonly float[] questChances =
        {
            1f, 1f, 1f, 1f, 0.5f, 1f, 1f, 1f, 0.3f, 0.5f, 1f, 0.5f, 0.5f, 0.7f, 0.7f, 0.7f, 1f, 1f, 1f, 1f, 0.5f, 0.5f
        };
        /// <summary>
        /// Null until MakePrefabs runs, and BuildPreload hands it on as it is.
        /// </summary>
        static GameObject[] questPrefabs;

        // Skins by index, as LanguageScript.skinDescriptions; 0 = not sold for acorns (default or reward).
        static readonly string[] skinNames =
        {
            "skin_pilot", "skin_scientific", "skin_nature", "skin_gold", "skin_lady", "skin_storm",
            "skin_terminator", "skin_simple", "skin_ice"
        };
        // Within what the two houses hold (maxFood 20 each, 40 in all); up to 20 fits in one house.
        static readonly int[] skinPrices = { 10, 15, 20, 0, 25, 30, 0, 0, 0 };

        // The quest prefabs. Made while no scene is loaded (Game.Boot, before the first scene), so they
        // belong to no scene and get no messages. They also serve as QuestManager's helpers, whose
        // IsSatisfies reads only the managers.
        public static void MakePrefabs()
        {
            // One object per quest type at the same index, which keeps prefabs, chances and types
            // aligned.
            questPrefabs = new GameObject[questTypes.Length];
            for (int i = 0; i < questTypes.Length; i++)
            {
                // Each object is named after its quest class, so index 0 is "FindHome".
                questPrefabs[i] = new GameObject(questTypes[i].Name);
                // The type is passed as a value because the quest classes come from the array at
                // run time, not as a generic argument.
                Build.Add(questPrefabs[i], questTypes[i]);
            }
        }

        public static void BuildPreload()
        {
            // Every manager sits on this one root, so they share a single object.
            GameObject root = Build.Obj("Preload");
            root.AddComponent<Managers>();
            // Components needed for wiring below are kept in locals; the rest are only added.
            PlayerManager player = root.AddComponent<PlayerManager>();
            WindowManager windows = root.AddComponent<WindowManager>();
            QuestManager quests = root.AddComponent<QuestManager>();
            QuestSpawner spawner = root.AddComponent<QuestSpawner>();
            SeasonManager seasons = root.AddComponent<SeasonManager>();
            SoundManager sounds = root.AddComponent<SoundManager>();
            root.AddComponent<ItemManager>();
            root.AddComponent<ChildManager>();
            root.AddComponent<SaveManager>();
            AdScript ads = root.AddComponent<AdScript>();
            GPScript gp = root.AddComponent<GPScript>();
            Achievements achievements = root.AddComponent<Achievements>();
            AnalyticsScript analytics = root.AddComponent<AnalyticsScript>();
            Purchaser purchaser = root.AddComponent<Purchaser>();
            DG_FPS fps = root.AddComponent<DG_FPS>();

            // The player gets the ad, GP, achievement and analytics components from the same root,
            // so it needs no lookup.
            player.adScript = ads;
            player.gpScript = gp;
            player.achieveScript = achievements;
            player.analyticsScript = analytics;
            player.playerStartPos = Vector3.zero; // the squirrel's start in both season scenes (Levels)
            // Copies whatever maxHealth holds at this moment, so the player starts at full health.
            player.curHealth = player.maxHealth;
            player.useCheckSum = true;
            // Keyboard bindings for the game window's actions.
            player.jumpButtonKey = KeyCode.Space;
            player.specialButtonKey = KeyCode.E;
            player.eatButtonKey = KeyCode.F;
            player.pickButtonKey = KeyCode.G;
            player.attackButtonKey = KeyCode.R;
            player.questHelpButtonKey = KeyCode.H;
            player.menuButtonKey = KeyCode.Escape;
            // Each heap unit is worth 2 hunger and health (House.EatFromHeap's own example); at 10 the
            // heap could never be eaten, since hunger would have to be below 100 - 10 * 10.
            player.foodFromHeapMultiplier = 2;

            // The same array goes both to the public questPrefabs and to the private
            // questHelpersObj, so prefabs and helpers are the same objects.
            quests.questPrefabs = questPrefabs;
            Set(quests, "questHelpersObj", questPrefabs);
            // The spawner reads chances by quest index, matching questPrefabs.
            Set(spawner, "questSpawnChances", questChances);
            // The scene names pair by index with the intervals on the next line: 30 for Main, 20
            // for Winter.
            seasons.seasonScenes = new[] { "Main", "Winter" };
            seasons.season_Interval_Min = new[] { 30f, 20f };
            // The clip count follows the SoundIndex enum, so each enum value has a clip slot and a
            // volume of 1.
            int clips = Enum.GetValues(typeof(SoundIndex)).Length;
            Set(sounds, "clips", Blanks<AudioClip>(clips));
            Set(sounds, "volumes", Ones(clips));
            // Two season clips and two volumes, one for each season scene.
            Set(sounds, "seasonClips", Blanks<AudioClip>(2));
            Set(sounds, "seasonVolumes", Ones(2));
            ads.rewardedInterval = 30; // minutes, as the menu text says: every half an hour
            // Analytics reads its frame rate from the DG_FPS counter on the same root.
            Set(analytics, "fpsScript", fps);

            // The canvas has no parent, so it sits at the top of the hierarchy.
            GameObject canvasObj = UI("Canvas", null);
            windows.canvas = canvasObj.AddComponent<Canvas>();
            CanvasScaler scaler = canvasObj.AddComponent<CanvasScaler>();
            canvasObj.AddComponent<CanvasGroup>();
            canvasObj.AddComponent<CanvasInitializer>();
            Transform canvas = canvasObj.transform;

            // The translated labels (WindowManager.windowsText, by LanguageScript.windowTexts position);
            // a few stand in the windows, the rest (static captions, left out of `screen`) under "Labels".
            windows.windowsText = new Text[LanguageScript.windowTexts.GetLength(1)];
            Transform labels = UI("Labels", canvas).transform;
            // One Text per column of windowTexts, named label0, label1 and so on; Label later
            // moves some of them by index into the windows.
            for (int i = 0; i < windows.windowsText.Length; i++) windows.windowsText[i] = UI<Text>("label" + i, labels);

            // Windows are created inactive, and the manager gets both the script and its object.
            WindowMenu menu = Window<WindowMenu>("WindowMenu", canvas);
            windows.windowMenu = menu;
            windows.windowMenuObject = menu.gameObject;
            Transform m = menu.transform;
            menu.removeAdsPanelObj = UI("removeAdsPanel", m);
            menu.removeAdsButton = Btn("removeAdsButton", menu.removeAdsPanelObj.transform);
            menu.rewardedAdsPanelObj = UI("rewardedAdsPanel", m);
            // The rewarded ads button is created but not stored anywhere.
            Btn("rewardedAdsButton", menu.rewardedAdsPanelObj.transform);
            menu.rewardedAdsText = UI<Text>("rewardedAdsText", UI("rewardedAdsInfo", m).transform);
            // Two blank season sprites, summer first and winter second.
            Set(menu, "seasonsImage", Named(new[] { "summer", "winter" }));

            WindowGame game = Window<WindowGame>("WindowGame", canvas);
            // The game window's contents are built separately.
            BuildGame(game, windows);

            WindowStore store = Window<WindowStore>("WindowStore", canvas);
            windows.windowStore = store;
            windows.windowStoreObject = store.gameObject;
            store.purchaser = purchaser;
            store.skinNames = skinNames;
            // Parallel to skinNames; a price of 0 marks a skin that is not sold for acorns.
            store.skinCornPrices = skinPrices;
            // One blank sprite per skin, and blank body and wings textures of the same count.
            Set(store, "skinSprites", Named(skinNames));
            store.skinBodyTextures = Blanks<Texture>(skinNames.Length);
            store.skinWingsTextures = Blanks<Texture>(skinNames.Length);
            Transform st = store.transform;
            Button cornBuy = Btn("skinCornBuyButton", st);
            Set(store, "skinCornBuyButton", cornBuy);
            Set(store, "skinCornBuyText", UI<Text>("skinCornBuyText", cornBuy.transform));
            GameObject dollar = UI("dollarPanel", st), simple = UI("dollarPanelSimple", st);
            Set(store, "dollarPanelObj", dollar);
            Set(store, "skinBuyButton", Btn("skinBuyButton", dollar.transform));
            Set(store, "dollarPanelSimpleObj", simple);
            Set(store, "skinBuySimpleButton", Btn("skinBuySimpleButton", simple.transform));
            GameObject inStock = UI("inStock", st);
            Set(store, "inStockObj", inStock);
            // Label 17 becomes the text of the in-stock panel.
            Label(windows, 17, "inStockText", inStock.transform);

            WindowLoading loading = Window<WindowLoading>("WindowLoading", canvas);
            windows.windowLoading = loading;
            windows.windowLoadingObject = loading.gameObject;
            // The resume button starts hidden; the loading window reaches it through
            // resumeButtonObj.
            windows.resumeButton = Btn("resumeButton", loading.transform, false);
            Set(loading, "resumeButtonObj", windows.resumeButton.gameObject);
            // SeasonManager turns the tips to index 2 when winter comes: the winter tip stands there.
            var advice = new System.Collections.Generic.List<WindowLoading.Advice>((WindowLoading.Advice[])Enum.GetValues(typeof(WindowLoading.Advice)));
            // Remove takes Digg out of the enum order and Insert puts it at index 2. For an order
            // A, B, C, Digg the queue becomes A, B, Digg, C; if Digg is already at 2, nothing
            // changes.
            advice.Remove(WindowLoading.Advice.Digg);
            advice.Insert(2, WindowLoading.Advice.Digg);
            loading.adviceQueue = advice.ToArray();
            // The sprites follow enum declaration order, not the reordered queue.
            Set(loading, "adviceSprites", Named(Enum.GetNames(typeof(WindowLoading.Advice))));

            WindowSettings settings = Window<WindowSettings>("WindowSettings", canvas);
            windows.windowSettings = settings;
            windows.windowSettingsObject = settings.gameObject;
            Transform s = settings.transform;
            // Graphics index = texture mip limit: 0 full textures.
            Set(settings, "graphicButtons", new[] { Btn("graphicHigh", s), Btn("graphicMedium", s), Btn("graphicLow", s) });
            // English is index 0 and Russian index 1.
            Set(settings, "languageButtons", new[] { Btn("languageEnglish", s), Btn("languageRussian", s) });
            // Each slider starts at the window's current value and registers its change handler.
            Set(settings, "viewDistanceSlider", SliderAt("viewDistanceSlider", s, settings.curVeiwDistance, settings.ChangeViewDistanceButton));
            Set(settings, "uiScaleSlider", SliderAt("uiScaleSlider", s, settings.curUIScale, settings.ChangeUIScaleButton));
            Set(settings, "soundSlider", SliderAt("soundSlider", s, settings.curSound, settings.ChangeSoundStatusButton));
            // Bounds for the resolution the settings window uses, with the canvas scaler it
            // adjusts.
            settings.minResolution = new Vector2 { x = 800f, y = 450f };
            settings.maxResolution = new Vector2 { x = 1600f, y = 900f };
            settings.canvasScaler = scaler;

            WindowQuestHelp help = Window<WindowQuestHelp>("WindowQuestHelp", canvas);
            windows.windowQuest = help;
            windows.windowQuestObject = help.gameObject;
            // The help image count is the second dimension of questDescriptions, and both sprite
            // sets have that length.
            int helpImages = LanguageScript.questDescriptions.GetLength(1);
            Set(help, "questHelpSprites1", Blanks<Sprite>(helpImages));
            Set(help, "questHelpSprites2", Blanks<Sprite>(helpImages));

            WindowAd ad = Window<WindowAd>("WindowAd", canvas);
            windows.windowAd = ad;
            windows.windowAdObject = ad.gameObject;
            // Label 8 becomes the wait text of the ad window.
            Label(windows, 8, "waitText", ad.transform);

            // Fill runs only after all objects and fields are in place, for the managers and then
            // the canvas.
            Build.Fill(root);
            Build.Fill(canvasObj);
        }

        // The game window: bars, buttons and panels the scripts show, hide and fill.
        static void BuildGame(WindowGame game, WindowManager windows)
        {
            windows.windowGame = game;
            windows.windowGameObject = game.gameObject;
            Transform g = game.transform;

            game.questName = UI<Text>("questName", g);
            game.questProgress = UI<Text>("questProgress", g);
            game.questReward = UI<Text>("questReward", g);
            game.questHelpOpen = Btn("questHelpButton", g);
            // Both quest buttons start disabled until something enables them.
            game.questHelpOpen.interactable = false;
            game.questHelpOpenAnimation = game.questHelpOpen.gameObject.AddComponent<Animation>();
            windows.questCancelButton = Btn("questCancelButton", g);
            windows.questCancelButton.interactable = false;

            // The experience bar starts visible, and its two images also go to the private expBar
            // and expBarAnim fields.
            game.expBarUI = Bar("expBar", g, true);
            Set(game, "expBar", game.expBarUI.mainFillImage);
            Set(game, "expBarAnim", game.expBarUI.animFillImage);
            // The freeze bar starts hidden.
            Set(game, "freezeBar", Bar("freezeBar", g, false));
            game.childBarOutside = Bar("childBarOutside", g, false);
            // The child's progress bar starts empty (an Image fills whole by default).
            game.childBarOutside.mainFillImage.fillAmount = game.childBarOutside.animFillImage.fillAmount = 0f;

            windows.eatButton = Btn("eatButton", g);
            windows.pickButton = Btn("pickButton", g);
            windows.pickButtonText = UI<Text>("pickButtonText", windows.pickButton.transform);
            // The special buttons start hidden; the window keeps their images so it can swap the
            // icon.
            Button special = Btn("specialButton", g, false);
            windows.specialButton = special.gameObject;
            game.curSpecialImage = special.image;
            Button childSpecial = Btn("childSpecialButton", g, false);
            windows.childSpecialButton = childSpecial.gameObject;
            game.curChildSpecialImage = childSpecial.image;
            game.childCallButton = Btn("childCallButton", g, false);
            game.childUncallButton = Btn("childUncallButton", g, false);
            game.childEatButton = Btn("childEatButton", g, false);
            game.childDrinkButton = Btn("childDrinkButton", g, false);
            windows.homeImage = UI<Image>("homeImage", g, false);

            // The enemy panel starts hidden; its name and bars stay active, but they show only
            // while the panel does.
            GameObject enemy = UI("enemyHealth", g, false);
            windows.enemyHealthBarObj = enemy;
            windows.enemyHealthName = UI<Text>("enemyHealthName", enemy.transform);
            game.enemyHealthBar = UI<Image>("enemyHealthBar", enemy.transform);
            game.enemyHealthBarAnim = UI<Image>("enemyHealthBarAnim", enemy.transform);

            // The action progress panel, its fill image and its text appear together.
            game.actionProgressObj = UI("actionProgress", g, false);
            game.actionProgressBar = UI<Image>("actionProgressBar", game.actionProgressObj.transform);
            game.actionProgressText = UI<Text>("actionProgressText", game.actionProgressObj.transform);

            game.houseNestPanel = UI("houseNestPanel", g, false);
            game.houseNestText = UI<Text>("houseNestText", game.houseNestPanel.transform);

            // Texts whose parent panel the window shows and hides.
            game.aggroText = Label(windows, 23, "aggroText", UI("aggroPanel", g, false).transform);
            // The panel is itself the text: LevelUp looks for it while the panel is still hidden, and
            // Unity's GetComponentInChildren searches the object itself even when inactive (not its children).
            GameObject levelUp = UI("levelUpPanel", g, false);
            levelUp.AddComponent<Text>();
            Set(game, "levelUpPanel", levelUp);
            Set(game, "levelUpAnim", levelUp.AddComponent<Animation>());
            // Label 27 sits inside the child-grown screen, which starts hidden.
            game.childGrowScreenBlock = UI("childGrowScreen", g, false);
            Label(windows, 27, "childGrowText", game.childGrowScreenBlock.transform);

            // The fade over the game: a caption panel and an advice panel (sleeping outside).
            windows.blockScreen = UI<Image>("blockScreen", g, false);
            // The caption and advice panels live under the fade image, so hiding the fade hides
            // both.
            Transform block = windows.blockScreen.transform;
            Set(game, "blockScreenText", UI<Text>("blockScreenText", UI("blockScreenCaption", block).transform));
            GameObject advice = UI("blockAdvice", block, false);
            Set(game, "blockAdviceObj", advice);
            Set(game, "blockAdviceText", Label(windows, 24, "blockAdviceText", advice.transform));

            // Blank sprite arrays: 8 specials, 2 child specials, 2 pick icons and 8 child needs.
            game.specialImages = Blanks<Sprite>(8);
            game.childSpecialImages = Blanks<Sprite>(2);
            game.pickSprites = Blanks<Sprite>(2);
            game.childNeedSprites = Blanks<Sprite>(8);
        }

        public static void BuildMenu()
        {
            // The camera is placed at (0, 1, -10) and tagged MainCamera, the tag Unity's
            // Camera.main looks for.
            GameObject camera = Build.Obj("Main Camera", null, 0f, 1f, -10f);
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            // An AudioSource on the camera gives the menu scene a sound player.
            camera.AddComponent<AudioSource>();
        }

        /// <summary>
        /// Adding a RectTransform to a new object replaces its Transform, which UI layout needs;
        /// inactive objects start hidden.
        /// </summary>
        static GameObject UI(string name, Transform parent, bool active = true)
        {
            GameObject go = Build.Obj(name, parent);
            go.AddComponent<RectTransform>();
            go.SetActive(active);
            return go;
        }

        static T UI<T>(string name, Transform parent, bool active = true) where T : Component
        {
            return UI(name, parent, active).AddComponent<T>();
        }

        /// <summary>
        /// Every window starts inactive and is parented to the canvas.
        /// </summary>
        static T Window<T>(string name, Transform canvas) where T : Component
        {
            return UI<T>(name, canvas, false);
        }

        /// <summary>
        /// The Image gives the button something to draw and click; the Button is returned.
        /// </summary>
        static Button Btn(string name, Transform parent, bool active = true)
        {
            GameObject go = UI(name, parent, active);
            go.AddComponent<Image>();
            return go.AddComponent<Button>();
        }

        /// <summary>
        /// The slider's handler is stored by slider in Game.sliderEvents; the indexer replaces any
        /// earlier entry for the same slider.
        /// </summary>
        static Slider SliderAt(string name, Transform parent, float value, Action onValueChanged)
        {
            Slider slider = UI<Slider>(name, parent);
            slider.value = value;
            Game.sliderEvents[slider] = onValueChanged;
            return slider;
        }

        static UI_Bar Bar(string name, Transform parent, bool active)
        {
            // The holder is named "<name>UI", with children "<name>" and "<name>Anim", so "expBar"
            // gives expBarUI, expBar and expBarAnim.
            UI_Bar bar = UI<UI_Bar>(name + "UI", parent, active);
            bar.mainFillImage = UI<Image>(name, bar.transform);
            bar.animFillImage = UI<Image>(name + "Anim", bar.transform);
            return bar;
        }

        // A translated label placed in a window instead of under "Labels".
        static Text Label(WindowManager windows, int index, string name, Transform parent)
        {
            // Reuses the existing translated label rather than making a new one, so its index in
            // windowsText stays valid; the index must be below the column count of windowTexts.
            Text old = windows.windowsText[index];
            // With false the label keeps its local position, scale and rotation under the new
            // parent.
            old.transform.SetParent(parent, false);
            old.name = name;
            return old;
        }

        static T[] Blanks<T>(int count) where T : new()
        {
            // A count of 0 gives an empty array; each entry is a fresh default-constructed object.
            T[] items = new T[count];
            for (int i = 0; i < count; i++) items[i] = new T();
            return items;
        }

        // Blank art placeholders named after what they show.
        static Sprite[] Named(string[] names)
        {
            // Each sprite carries only its name.
            return Array.ConvertAll(names, n => new Sprite { name = n });
        }

        static float[] Ones(int count)
        {
            // Fills every volume with full strength, 1.
            float[] values = new float[count];
            for (int i = 0; i < count; i++) values[i] = 1f;
            return values;
        }
    }
}
