/*
 * Collects gameplay statistics over a window of sessionTime hours and sends them as one Unity
 * Analytics custom event once that window has passed. Start restores the running totals from a
 * JSON file under persistentDataPath and checks the window at once. CounterFps then samples the
 * frame rate and adds one to minsGame each minute. SendAnalytics runs at start, on quit and on
 * pause: it either reports and resets every total, or writes the totals back to the file so they
 * survive a restart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using System.IO;
using System;

public class AnalyticsScript : MonoBehaviour {

    /// <summary>
    /// Snapshot saved and loaded with JsonUtility; its fields mirror the component's totals one for
    /// one, and Start and SendAnalytics each copy every field, so a new statistic needs adding in
    /// all three places.
    /// </summary>
    [System.Serializable]
    public class AnalyticsData {
        /// <summary>
        /// Start of the reporting window in DateTime ticks (100-nanosecond units).
        /// </summary>
        public long startTimerValue;

        public float fpsSummary;
        public int fpsCount;

        public float minsGame;
        public int deaths;
        public int foodCollected;
        public int adViews;
        public int questsCompleted;
    }
    private long startTimerValue;

    [SerializeField]
    private DG_FPS fpsScript;
    /// <summary>
    /// Sum of per-minute frame-rate samples, each capped at 60; with readings 45, 75 and 60 this
    /// adds 45+60+60 = 165 over an fpsCount of 3, an average of 55.
    /// </summary>
    public float fpsSummary;
    public int fpsCount;

    public float minsGame;
    /// <summary>
    /// Public counters that other code raises; this class only reads, saves and resets them.
    /// </summary>
    public int deaths;
    public int foodCollected;
    public int adViews;
    public int questsCompleted;

    /// <summary>
    /// Window length in hours; 24 becomes 86400 seconds in the check in SendAnalytics.
    /// </summary>
    public float sessionTime = 24f; //In hours

    void Start()
    {
        // Without a saved file a new window starts now and no send is tried at launch.
        if (File.Exists(Application.persistentDataPath + "analyticsData.dat"))
        {
            AnalyticsData data = new AnalyticsData();

            // DESERIALIZE DATA
            try
            {
                data = JsonUtility.FromJson<AnalyticsData>(File.ReadAllText(Application.persistentDataPath + "analyticsData.dat"));
            }
            catch (ArgumentException)
            {
                data = null;
            }
            if (data == null)
            {
                data = new AnalyticsData();
                data.startTimerValue = DateTime.Now.Ticks;
            }

            startTimerValue = data.startTimerValue;

            fpsSummary = data.fpsSummary;
            fpsCount = data.fpsCount;

            minsGame = data.minsGame;
            deaths = data.deaths;
            foodCollected = data.foodCollected;
            adViews = data.adViews;
            questsCompleted = data.questsCompleted;

            // Checks the restored window at once, so a window that ran out while the app was
            // closed is reported at launch.
            SendAnalytics();

        } else startTimerValue = DateTime.Now.Ticks;
        StartCoroutine(CounterFps());
    }

    IEnumerator CounterFps()
    {
        while (true)
        {
            // Frame rate is sampled only while the game window is active, but the minute counter
            // below advances on every pass.
            if (Managers.windowManager.windowGame.gameObject.activeSelf)
            {
                if (fpsScript.fps < 60) fpsSummary += fpsScript.fps;
                else fpsSummary += 60;
                fpsCount++;
            }

            // WaitForSeconds uses scaled time, so Time.timeScale changes how fast minsGame grows;
            // the first sample is taken before the first wait.
            yield return new WaitForSeconds(1f * 60f);

            minsGame++;
        }
        
    }

    void SendAnalytics()
    {
        // Compares whole seconds: with 24 hours, a window starting at second S is reported once
        // now reaches S+86400.
        if (((startTimerValue / TimeSpan.TicksPerSecond) + (int)(sessionTime * 60 * 60)) <= DateTime.Now.Ticks / TimeSpan.TicksPerSecond)
        {
            float fpsAverage;
            if (fpsCount > 0) fpsAverage = fpsSummary / fpsCount;
            else fpsAverage = 0;

            string name = "Game data";
            var data = new Dictionary<string, object>();
            data.Add("Game time (mins) ", minsGame);
            data.Add("FPS Average ", fpsAverage);
            // Rates per game minute use float division, so 6 deaths over 30 minutes gives 0.2;
            // zero minutes reports 0.
            if (minsGame > 0) data.Add("Deaths/Game time (min.) ", deaths / minsGame);
            else data.Add("Deaths/Game time (min.) ", 0f);
            if (minsGame > 0) data.Add("Collected food/Game time (min.)", foodCollected / minsGame);
            else data.Add("Collected food/Game time (min.)", 0f);
            if (minsGame > 0) data.Add("Ad views/Game time (min.)", adViews / minsGame);
            else data.Add("Ad views/Game time (min.)", 0f);
            if (minsGame > 0) data.Add("Quest completed/Game time (min.)", questsCompleted / minsGame);
            else data.Add("Quest completed/Game time (min.)", 0f);

            // The key strings, trailing spaces included, are the parameter names the event is
            // reported under.
            Analytics.CustomEvent(name, data);

            // After a send the file is removed and a new window starts now with zero totals; the
            // file is written again by the next call that does not send.
            if (File.Exists(Application.persistentDataPath + "analyticsData.dat")) File.Delete(Application.persistentDataPath + "analyticsData.dat");
            startTimerValue = DateTime.Now.Ticks;

            fpsSummary = 0;
            fpsCount = 0;

            minsGame = 0;
            adViews = 0;
            questsCompleted = 0;
            foodCollected = 0;
            deaths = 0;

            Debug.Log("Analytics data sended");
        }
        else
        {
            AnalyticsData data = new AnalyticsData();
            data.fpsSummary = fpsSummary;
            data.fpsCount = fpsCount;

            data.startTimerValue = startTimerValue;

            data.minsGame = minsGame;
            data.deaths = deaths;
            data.foodCollected = foodCollected;
            data.adViews = adViews;
            data.questsCompleted = questsCompleted;

            PlayerPrefs.SetInt("Analytics_startTimerValue", 1);

            // SERIALIZE DATA
            File.WriteAllText(Application.persistentDataPath + "analyticsData.dat", JsonUtility.ToJson(data));
        }
    }

    void OnApplicationQuit()
    {
        SendAnalytics();
    }

    /// <summary>
    /// Only the move into pause saves or sends; resuming does nothing.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus) SendAnalytics();
    }

}
