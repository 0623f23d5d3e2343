/*
 * Keeps a two-season cycle running. SeasonTimer adds progress every 30 s while the game window is
 * open. Once curSeason_Cooldown_Mins reaches the current season's entry in season_Interval_Min,
 * LoadSeasonScene(true) swaps curSeason and nextSeason, zeroes the progress and loads the scene at
 * the same index in seasonScenes. State comes from SaveManager through LoadData. When that file is
 * absent but data.dat exists, WaitPlayerManagerLoad seeds progress from the player's level once
 * the player manager has loaded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SeasonManager : MonoBehaviour 
{
    [System.Serializable]
    public class SaveDataClass
    {
        public Season curSeason;
        public Season nextSeason;
        public float curSeason_Cooldown_Mins;

        public SaveDataClass()
        {

        }
    }

    public enum Season
    {
        SUMMER,
        WINTER
    }

    public Season curSeason;
    public Season nextSeason = Season.WINTER;
    public string[] seasonScenes;
    /// <summary>
    /// Indexed by (int)Season: summer lasts 30 progress minutes and winter 20.
    /// </summary>
    public float[] season_Interval_Min = new float[] { 30, 20 };
    public float curSeason_Cooldown_Mins;
    [HideInInspector] public bool isSeasonChanged;
    public float curCooldownMultiplier = 1;
    /// <summary>
    /// The player level at which the level factor in SeasonTimer reaches 1.
    /// </summary>
    public int multiplierLevelBorder = 20;
    /// <summary>
    /// Winter's speed multiplier at level 0, easing to 1 at multiplierLevelBorder.
    /// </summary>
    public float maxWinterSpeed = 3;
    private SaveDataClass loadedData;
    public float snowFlakesInterval_secs = 60;


    //Параметры загрузки менеджера
    [Header("Параметры загрузки менеджера")]
    public bool haveData;
    public bool dataLoadComplete;

    public void Init()
    {
        StartCoroutine(SeasonTimer());
    }

    public void Load(Scene scene, LoadSceneMode m)
    {

    }

    #region DATA_SAVE_LOAD 
    public void LoadData(SaveDataClass data)
    {
        loadedData = data;
        // Null data, from a failed load, leaves the inspector defaults in place and haveData
        // false.
        if (data != null)
        {
            curSeason = data.curSeason;
            nextSeason = data.nextSeason;
            curSeason_Cooldown_Mins = data.curSeason_Cooldown_Mins;
            haveData = true;
        }
    }
    public void LoadDataFail()
    {
        if (System.IO.File.Exists(Application.persistentDataPath + "data.dat"))
        {
            StartCoroutine(WaitPlayerManagerLoad());
        }
    }

    IEnumerator WaitPlayerManagerLoad()
    {
        // Polls every frame until the player manager has finished loading.
        while (!Managers.playerManager.dataLoadComplete)
        {
            yield return null;
        }
        // Levels 11–14 start at 30% of the season, 15–19 at 40% and 20 or above at 50%; in a
        // 30-minute summer that gives 9, 12 or 15. Level 10 or below leaves the value unchanged.
        if (Managers.playerManager.level > 10 && Managers.playerManager.level < 15)
        {
            curSeason_Cooldown_Mins = (season_Interval_Min[(int)curSeason] / 100) * 30;
        }
        if (Managers.playerManager.level > 14 && Managers.playerManager.level < 20)
        {
            curSeason_Cooldown_Mins = (season_Interval_Min[(int)curSeason] / 100) * 40;
        }
        if (Managers.playerManager.level > 19)
        {
            curSeason_Cooldown_Mins = (season_Interval_Min[(int)curSeason] / 100) * 50;
        }
        Managers.windowManager.windowMenu.SeasonProgressUpdate(false);
    }

    public SaveDataClass SaveData()
    {
        return new SaveDataClass {
            curSeason = curSeason,
            nextSeason = nextSeason,
            curSeason_Cooldown_Mins = curSeason_Cooldown_Mins
        };
    }
    #endregion DATA_SAVE_LOAD
    public void LoadSeasonScene(bool tryNextSeason = false)
    {
        // Without tryNextSeason, or before the season is complete, the current season's scene is
        // reloaded, and isSeasonChanged is false.
        if (tryNextSeason && CheckSeason())
        {
            Season temp = curSeason;
            curSeason_Cooldown_Mins = 0;
            curSeason = nextSeason;
            nextSeason = temp;
            isSeasonChanged = true;

            if (Managers.questManager.questSpawner.curQuest != null)
            {
                // An active quest does not carry across seasons. It is closed with -1 and its HUD
                // text is cleared; the loaded level offers the next one.
                Managers.questManager.questSpawner.QuestCompleted(-1, false);
                Managers.windowManager.windowGame.questReward.text = string.Empty;
                Managers.windowManager.windowGame.questProgress.text = string.Empty;
                Managers.windowManager.windowGame.questName.text = string.Empty;
            }

            // Entering winter sets the "curAdvice" preference to 2; leaving winter raises the
            // WINTER_PASSED achievement event.
            if (curSeason == Season.WINTER)
            {
                PlayerPrefs.SetInt("curAdvice", 2);
            }
            else
            {
                Managers.playerManager.achieveScript.EventAction(AchievementsEvent.WINTER_PASSED);
            }
        }
        else
        {
            isSeasonChanged = false;
        }

        // The player is saved after the season swap, so a dropped quest stays dropped, and the
        // managers' file holds the season being loaded.
        Managers.playerManager.SaveGame();
        Managers.saveManager.SaveData();

        Managers.windowManager.windowLoading.Open();
        // Stays false until WindowManager's sceneLoaded handler runs for the new scene.
        Managers.windowManager.levelLoaded = false;
        Managers.windowManager.windowMenu.SeasonProgressUpdate();

        SceneManager.LoadSceneAsync(seasonScenes[(int)curSeason]);
    }

    public bool CheckSeason()
    {
        return curSeason_Cooldown_Mins >= season_Interval_Min[(int)curSeason];
    }

    IEnumerator SeasonTimer()
    {
        Managers.windowManager.windowMenu.SeasonProgressUpdate(false);

        while (true)
        {
            // Progress counts only while the game window is active and the season is not yet full.
            if (Managers.windowManager.windowGame.gameObject.activeSelf && curSeason_Cooldown_Mins < season_Interval_Min[(int)curSeason])
            {
                if (curSeason == Season.SUMMER)
                {
                    // Summer speed is level / border, clamped to 0..1. At level 10 with border 20
                    // it is 0.5, so each tick adds 0.25; at level 0 summer does not advance.
                    curCooldownMultiplier = Mathf.Clamp((float)Managers.playerManager.level / (float)multiplierLevelBorder, 0, 1);
                }
                if (curSeason == Season.WINTER)
                {
                    // Winter eases from maxWinterSpeed down to 1. At level 10 it is 2, so each
                    // tick adds 1, and a 20-minute winter ends after 20 ticks, about 10 real
                    // minutes.
                    curCooldownMultiplier = Mathf.Lerp(maxWinterSpeed, 1, Mathf.Clamp((float)Managers.playerManager.level / (float)multiplierLevelBorder, 0, 1));
                }
                // Clamping to the season length lets CheckSeason's >= test be met exactly.
                curSeason_Cooldown_Mins = Mathf.Clamp(curSeason_Cooldown_Mins + 0.5f * curCooldownMultiplier, 0, season_Interval_Min[(int)curSeason]);
                Managers.windowManager.windowMenu.SeasonProgressUpdate(false);
            }
            // Scaled time, so progress halts while Time.timeScale is 0.
            yield return new WaitForSeconds(30);
        }
    }
}
