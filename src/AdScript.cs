/*
 * Runs two ad flows on the Unity Ads "rewardedVideo" placement: a timed cycle and a rewarded ad
 * the player asks for, which has a cooldown. AdLoad starts the AdPrepare coroutine, which counts
 * seconds in timeFromSpawnAd past spawnInterval and then sets adPause. A later AdLoad, with
 * adPause set and the player sleeping, starts BlockScreen, which shows a countdown from
 * blockInterval in the ad window until adPause turns false and then starts AdPrepare again. AdShow
 * puts the player to sleep, and HandleShowResult grants corn and experience, restores state and
 * refreshes menu texts. RewardedAdsState polls every second, and CheckRewardedState turns
 * rewardedStartTimer and rewardedInterval into rewardedEnable and minsLeft.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System;

public class AdScript : MonoBehaviour 
{
    /// <summary>
    /// Counted in whole seconds by AdPrepare, which ends once the count exceeds this value, so 15
    /// ends the cycle after 16 ticks from zero.
    /// </summary>
    public float spawnInterval = 15;
    private float showInterval = 5;
    [HideInInspector] public bool adPause;
    /// <summary>
    /// Milliseconds, compared with ElapsedTime in BlockScreen; 120000 gives a 2:0 countdown.
    /// </summary>
    public float blockInterval = 120000;
    public int adPointsNeeded = 30;
    public int adsCount = 3;
    public int adsFrequency = 3;
    public bool adEnable = true;
    private bool isRewardedAd;

    public bool isDeadAd;
    public bool isDeadAdEnabled;

    /// <summary>
    /// Turns isDeadAdEnabled off when adsCount is a multiple of adsFrequency. With Start's random 1
    /// to 3 and a frequency of 3, only a roll of 3 disables it. A frequency of 0 makes the integer
    /// modulo throw DivideByZeroException.
    /// </summary>
    public void CheckAdsEnable()
    {
        if(adsCount % adsFrequency == 0)
        {
            isDeadAdEnabled = false;
        }
        else
        {
            isDeadAdEnabled = true;
        }
    }

    /// <summary>
    /// Seconds counted by AdPrepare; while nonzero, AdLoad treats a cycle as in progress and will
    /// not start BlockScreen.
    /// </summary>
    public int timeFromSpawnAd;
    private float showCooldown;
    public int curAdPoints;
    /// <summary>
    /// Start of the countdown in milliseconds on the clock ElapsedTime reads; 0 means unset, and
    /// BlockScreen stamps it in that case.
    /// </summary>
    public long startPauseSystemTime;
    
    private bool tempSleepState;
    private Coroutine curCoroutine;

    /// <summary>
    /// Used only for the static SystemClock.elapsedRealtime call; every caller catches a failure,
    /// as on non-Android platforms, and falls back to Environment.TickCount.
    /// </summary>
    AndroidJavaObject jo;

    // Start is called before the first frame update
    void Start()
    {
        // The int overload of Random.Range excludes the maximum, so adsCount is 1, 2 or 3.
        adsCount = UnityEngine.Random.Range(1, 4);
        CheckAdsEnable();
        try
        {
            jo = new AndroidJavaObject("android.os.SystemClock");
        }
        catch (Exception ex)
        {
            Debug.Log(ex.Message);
        }
    }

    public void AdInit()
    {
        try
        {
            if (jo == null)
            {
                jo = new AndroidJavaObject("android.os.SystemClock");
            }
            
            startPauseSystemTime = jo.CallStatic<long>("elapsedRealtime");
        }
        catch (Exception ex)
        {
            Debug.Log(ex.Message);
            startPauseSystemTime = System.Environment.TickCount;
        }
    }

    private IEnumerator BlockScreen()
    {
        // A stamp already set by AdInit is kept, so the countdown runs from that moment and not
        // from when this coroutine starts.
        if (startPauseSystemTime == 0)
        {
            try
            {
                if (jo == null)
                {
                    jo = new AndroidJavaObject("android.os.SystemClock");
                }
                startPauseSystemTime = jo.CallStatic<long>("elapsedRealtime");
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
                startPauseSystemTime = System.Environment.TickCount;
            }
        }
        // Cleared so that the AdPrepare started after the pause counts from zero.
        timeFromSpawnAd = 0;
        while (true)
        {
            if (!adPause)
            {
                adPause = false;
                // Clearing the stamp makes the next BlockScreen take a fresh one; the new
                // AdPrepare is stored in curCoroutine so AdLoad does not start a second one.
                startPauseSystemTime = 0;
                curCoroutine = StartCoroutine(AdPrepare());
                yield break;
            }
            if (Managers.windowManager.windowAdObject.activeSelf)
            {
                // Example: blockInterval 120000 and 45500 ms elapsed give 74500, then 74 s, then
                // mins 1 and 14 s, shown as "1:14". Seconds are not zero-padded, so 65 s shows
                // "1:5".
                long time = ElapsedTime();
                long delta = (long)Managers.playerManager.adScript.blockInterval - time;
                delta = delta / 1000;
                if (delta <= 0)
                {
                    Managers.windowManager.windowAd.DestroyCurAd();
                }
                long mins = delta / 60;
                delta = delta - mins * 60;
                Managers.windowManager.windowAd.adTime.text = mins + ":" + delta;
            }
            // WaitForSeconds uses scaled time, so the countdown halts while Time.timeScale is 0.
            yield return new WaitForSeconds(1);
        }
    }

    public void AdShow()
    {
        // When the placement is not ready, sleeping and the ad flow are left untouched and no
        // result callback follows.
        if (!Advertisement.IsReady("rewardedVideo"))
        {
            Debug.Log(string.Format("Ads not ready for zone '{0}'", "rewardedVideo"));
            return;
        }

        // Only the rewarded path saves the sleeping state, so HandleShowResult can restore it; the
        // timed path sets sleeping to false after a finished ad.
        if (isRewardedAd)
        {
            tempSleepState = Managers.playerManager.sleeping;
        }
        Managers.playerManager.sleeping = true;

        var options = new ShowOptions { resultCallback = HandleShowResult };
        Advertisement.Show("rewardedVideo", options);
    }

    public void RewardedAdShow()
    {
        isRewardedAd = true;
        // HandleShowResult sets the time scale back to 0 for every rewarded outcome: finished,
        // skipped or failed.
        if(Managers.windowManager.levelName != "Menu")
        {
            Time.timeScale = 1;
        }
        AdShow();
    }

    /// <summary>
    /// Three cases. With ads disabled, the running AdPrepare is stopped. With a count in progress
    /// or no pause, AdPrepare starts unless one is held. With adPause set and the count at zero,
    /// which is how AdPrepare leaves them, BlockScreen starts, but only while the player sleeps.
    /// BlockScreen is not stored in curCoroutine, so disabling ads does not stop it.
    /// </summary>
    public void AdLoad()
    {
        if (adEnable)
        {
            if (timeFromSpawnAd != 0 || !adPause)
            {
                if (curCoroutine == null)
                {
                    curCoroutine = StartCoroutine(AdPrepare());
                }
            }
            else
            {
                if (Managers.playerManager.sleeping)
                {
                    StartCoroutine(BlockScreen());
                }
            }
        }
        else
        {
            if (curCoroutine != null)
            {
                StopCoroutine(curCoroutine);
                curCoroutine = null;
            }
        }
    }

    /// <summary>
    /// Returns the milliseconds since startPauseSystemTime. A stamp ahead of the clock, for example
    /// a stamp of 500000 with the clock at 2000, is reset to 1, and 1999 is returned.
    /// </summary>
    private long ElapsedTime()
    {
        try
        {
            if (jo == null)
            {
                jo = new AndroidJavaObject("android.os.SystemClock");
            }
            long elapsedRealtime = jo.CallStatic<long>("elapsedRealtime");
            if (elapsedRealtime - startPauseSystemTime < 0)
            {
                startPauseSystemTime = 1;
            }
            return elapsedRealtime - startPauseSystemTime;
        }
        catch(Exception ex)
        {
            Debug.Log(ex.Message);
           
            return System.Environment.TickCount - startPauseSystemTime;
        }
    }

    /// <summary>
    /// Ticks once per second of scaled time. When the count passes spawnInterval, or adPause is
    /// already set, it resets the count, sets adPause and clears curCoroutine, which sends the next
    /// AdLoad to the BlockScreen branch.
    /// </summary>
    private IEnumerator AdPrepare()
    {
        while (true)
        {
            if (timeFromSpawnAd > spawnInterval || adPause)
            {
                timeFromSpawnAd = 0;
                adPause = true;
                curCoroutine = null;
                yield break;
            }
            timeFromSpawnAd++;
            yield return new WaitForSeconds(1f);
        }
    }

    public bool rewardedEnable;
    public bool adsChecked;

    /// <summary>
    /// Milliseconds taken from DateTime.Now.Ticks / 10000, since a tick is 100 ns; 0 means not
    /// started.
    /// </summary>
    public long rewardedStartTimer;
    /// <summary>
    /// Minutes; 120 becomes 7,200,000 ms in CheckRewardedState.
    /// </summary>
    public long rewardedInterval = 120;
    public long minsLeft;

    /// <summary>
    /// Runs without end: it refreshes the ad window each second while that window is active, and
    /// refreshes the menu once, when the placement first reports ready.
    /// </summary>
    IEnumerator RewardedAdsState()
    {
        if(rewardedStartTimer == 0)
        {
            rewardedStartTimer = System.DateTime.Now.Ticks / 10000;
        }
        while(true)
        {
            if(Managers.windowManager.windowAd.gameObject.activeSelf)
            {
                Managers.windowManager.windowAd.UpdateState();
            }
            if(!adsChecked)
            {
                if(Advertisement.IsReady("rewardedVideo"))
                {
                    adsChecked = true;
                    Managers.windowManager.windowMenu.UpdateState();
                }
            }
            yield return new WaitForSeconds(1f);
        }
    }

    public void CheckRewardedState()
    {
        // Example: started at T with an interval of 120, the rewarded ad is enabled once now is at
        // least T + 7,200,000 ms.
        if (System.DateTime.Now.Ticks / 10000 >= (rewardedStartTimer + (rewardedInterval * 60 * 1000)))
        {
            rewardedEnable = true;
        }
        else
        {
            // Remaining seconds: after 30 minutes (1,800,000 ms), (7,200,000 - 1,800,000) / 1000 =
            // 5400 s, so minsLeft is 90.
            long temp = System.DateTime.Now.Ticks / 10000 - rewardedStartTimer;
            temp = (rewardedInterval * 60 * 1000 - temp) / 1000;
            // More time left than a full interval means the start stamp is later than now; the
            // timer restarts at now, which leaves exactly 7200 s.
            if(temp > rewardedInterval * 60)
            {
                rewardedStartTimer = System.DateTime.Now.Ticks / 10000;
                temp = System.DateTime.Now.Ticks / 10000 - rewardedStartTimer;
                temp = (rewardedInterval * 60 * 1000 - temp) / 1000;
            }
            long minCount = temp / 60;
            minsLeft = minCount;
            temp = temp - minCount * 60;

            long hours = minCount / 60;
            minCount = minCount - hours * 60;
        }
    }

    /// <summary>
    /// Without saved player data, the timer is reset so RewardedAdsState stamps it with the current
    /// time; each call starts one more polling coroutine.
    /// </summary>
    public void StartRewarder()
    {
        if(!Managers.playerManager.haveData)
        {
            rewardedStartTimer = 0;
        }
        StartCoroutine(RewardedAdsState());
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                // Only finished ads count as views.
                Managers.playerManager.analyticsScript.adViews++;
                if (isRewardedAd)
                {
                    Managers.playerManager.sleeping = tempSleepState;
                    Debug.Log("Rewarded successfull");
                    Managers.windowManager.windowMenu.rewardedAdsText.text = LanguageScript.dynamicTexts[Managers.windowManager.windowSettings.curLanguage, 12];
                    // A rewarded ad pays the full acornForAdvertisement and expForAdvertisement;
                    // the timed path pays half of each.
                    Managers.playerManager.AddCorn(Managers.playerManager.acornForAdvertisement);
                    Managers.playerManager.ExpGain(Managers.playerManager.expForAdvertisement);
                    Managers.windowManager.windowMenu.rewardedAdsPanelObj.gameObject.SetActive(false);
                    Managers.windowManager.windowMenu.rewardedAdsText.gameObject.SetActive(true);
                    isRewardedAd = false;

                    // The cooldown restarts from now, so CheckRewardedState disables the rewarded
                    // ad for another rewardedInterval.
                    rewardedEnable = false;
                    rewardedStartTimer = System.DateTime.Now.Ticks / 10000;

                    Time.timeScale = 0;
                }
                else
                {
                    // The timed path wakes the player and removes the ad window's current ad.
                    Managers.playerManager.sleeping = false;
                    Managers.playerManager.AddCorn(Managers.playerManager.acornForAdvertisement / 2);
                    Managers.playerManager.ExpGain(Managers.playerManager.expForAdvertisement / 2);
                    Managers.windowManager.windowAd.DestroyCurAd();
                }
                // Totals are recomputed before the menu labels are refreshed, on both finished
                // paths.
                Managers.playerManager.UpdateTotalCorn();
                Managers.windowManager.windowMenu.cornAmountText.text = string.Format(" x {0}", Managers.playerManager.totalCornAmount);
                Managers.windowManager.windowMenu.goldCornAmountText.text = string.Format(" {0}/{1}", Managers.playerManager.curGoldCorns, Managers.playerManager.maxGoldCorns);
                Managers.windowManager.windowMenu.levelText.text = Managers.playerManager.level.ToString();
                break;
            // Skipped and failed ads are handled alike: no reward and no cooldown restart, and on
            // the timed path the player stays sleeping.
            case ShowResult.Skipped:
                if (isRewardedAd)
                {
                    Time.timeScale = 0;
                    isRewardedAd = false;
                    Managers.playerManager.sleeping = tempSleepState;
                }
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                if(isRewardedAd)
                {
                    Time.timeScale = 0;
                    isRewardedAd = false;
                    Managers.playerManager.sleeping = tempSleepState;
                }
                Debug.Log("The ad failed to be shown.");
                break;
        }
    }
}
