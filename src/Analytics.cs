/*
 * AnalyticsData keeps five persistent counters: sessions, endless runs, current level and bonus
 * play counts, and rate-prompt shows. Every change to a counter is saved at once through
 * DataController.SaveAnalytics. Analytics is a scene-surviving singleton MonoBehaviour that sends
 * most events to both Firebase Analytics and a GoogleAnalyticsV4 component. Many events carry a
 * "Session_" label built from DataController.AnalyticsData.SessionCounter as read at call time.
 * Per-session start counts live in public fields that TrackSession reports and then clears.
 */
using System;
using UnityEngine;
using Firebase.Analytics;
[Serializable]
public class AnalyticsData
{
    /// <summary>
    /// These counters change only through the Increase and Reset methods below, each of which saves
    /// right after writing.
    /// </summary>
    int sessionCounter;
    int endlessCounter;
    int currentLevelPlayCount;
    int currentBonusPlayCount;
    int currentRateShowCount;
    /// <summary>
    /// Sets all five counters to zero explicitly, so a fresh object starts every count at 0.
    /// </summary>
    public AnalyticsData()
    {
        this.sessionCounter = 0;
        this.endlessCounter = 0;
        this.currentLevelPlayCount = 0;
        this.currentRateShowCount = 0;
        this.currentBonusPlayCount = 0;
    }
    public int SessionCounter { get { return this.sessionCounter; } }
    public int EndlessCounter { get { return this.endlessCounter; } }
    public int CurrentLevelPlayCount { get { return this.currentLevelPlayCount; } }
    public int CurrentBonusPlayCount { get { return this.currentBonusPlayCount; } }
    public int CurrentRateShowCount { get { return this.currentRateShowCount; } }
    /// <summary>
    /// Each mutator changes one counter and then saves, so every single increment costs one save
    /// call.
    /// </summary>
    public void IncreaseRateShowCount()
    {
        this.currentRateShowCount++;
        DataController.SaveAnalytics();
    }
    public void IncreaseSession()
    {
        this.sessionCounter++;
        DataController.SaveAnalytics();
    }
    public void IncreaseCurrentLevelPlayCount()
    {
        this.currentLevelPlayCount++;
        DataController.SaveAnalytics();
    }
    public void IncreaseCurrentBonusPlayCount()
    {
        this.currentBonusPlayCount++;
        DataController.SaveAnalytics();
    }
    /// <summary>
    /// Clears only the level play count; the bonus count has its own reset.
    /// </summary>
    public void ResetCurrentLevelPlayCount()
    {
        this.currentLevelPlayCount = 0;
        DataController.SaveAnalytics();
    }
    public void ResetCurrentBonusPlayCount()
    {
        this.currentBonusPlayCount = 0;
        DataController.SaveAnalytics();
    }
    public void IncreaseEndlessCount()
    {
        this.endlessCounter++;
        DataController.SaveAnalytics();
    }
}
public class Analytics : MonoBehaviour
{
    /// <summary>
    /// Start counts for each mode within the current reporting window; TrackSession reports the
    /// nonzero ones and sets all four back to 0.
    /// </summary>
    [HideInInspector]
    public int sessionEndlessStarts;
    [HideInInspector]
    public int sessionArcadeStarts;
    [HideInInspector]
    public int sessionBonusStarts;
    [HideInInspector]
    public int sessionMultiplayerStarts;

    /// <summary>
    /// Most Track methods call this directly, so it must be assigned before they run or they throw.
    /// </summary>
    public GoogleAnalyticsV4 googleAnalytics;
    /// <summary>
    /// Held only in memory, so the first-level event is sent at most once per lifetime of this
    /// object.
    /// </summary>
    private bool bFirstLevelSent;

    private static Analytics instance;
    private string text;
    private bool logEnabled;
    /// <summary>
    /// The first instance becomes the singleton and survives scene loads; any later copy destroys
    /// its own GameObject immediately.
    /// </summary>
    void Awake()
    {
        // Unity's bool conversion treats a destroyed object as false, so a replacement can take
        // over after the previous instance is destroyed.
        if (instance)
            DestroyImmediate(gameObject);
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }
    void ResetSessionCounters()
    {
        sessionBonusStarts = 0;
        sessionArcadeStarts = 0;
        sessionEndlessStarts = 0;
        sessionMultiplayerStarts = 0;
    }
    /// <summary>
    /// Example: with sessionArcadeStarts = 3 and SessionCounter = 5, Firebase gets event
    /// "GameStarts_Arcade" with parameter "Session_5" = 3, and GA gets category "Game_starts",
    /// action "Session_5", label "Arcade", value 3.
    /// </summary>
    public void TrackSession()
    {
        if (sessionEndlessStarts>0)
        {
            FirebaseAnalytics.LogEvent("GameStarts_Endless", "Session_" + DataController.AnalyticsData.SessionCounter, sessionEndlessStarts);

            googleAnalytics.LogEvent("Game_starts", "Session_" + DataController.AnalyticsData.SessionCounter, "Endless", sessionEndlessStarts);
        }
        if (sessionArcadeStarts > 0)
        {
            FirebaseAnalytics.LogEvent("GameStarts_Arcade", "Session_" + DataController.AnalyticsData.SessionCounter, sessionArcadeStarts);

            googleAnalytics.LogEvent("Game_starts", "Session_" + DataController.AnalyticsData.SessionCounter, "Arcade", sessionArcadeStarts);
        }
        if (sessionBonusStarts > 0)
        {
            FirebaseAnalytics.LogEvent("GameStarts_Bonus", "Session_" + DataController.AnalyticsData.SessionCounter, sessionBonusStarts);

            googleAnalytics.LogEvent("Game_starts", "Session_" + DataController.AnalyticsData.SessionCounter, "Bonus", sessionBonusStarts);
        }
        if (sessionMultiplayerStarts > 0)
        {
            FirebaseAnalytics.LogEvent("GameStarts_Multiplayer", "Session_" + DataController.AnalyticsData.SessionCounter, sessionMultiplayerStarts);

            googleAnalytics.LogEvent("Game_starts", "Session_" + DataController.AnalyticsData.SessionCounter, "Multiplayer", sessionMultiplayerStarts);
        }
        // Clearing happens after sending, so each call reports only the starts counted since the
        // previous call.
        ResetSessionCounters();
    }

    public void TrackRateUs(string stars)
    {
        // The show count becomes the Firebase parameter name and the star string its value; GA
        // instead uses stars as the action and the show count as the label.
        FirebaseAnalytics.LogEvent("RateUs", "Show_" + DataController.AnalyticsData.CurrentRateShowCount, stars);

        googleAnalytics.LogEvent("Rate_us", stars, "Show_" + DataController.AnalyticsData.CurrentRateShowCount, 1);
    }

    public void TrackButtonClicked(string action)
    {
    }

    /// <summary>
    /// The try number goes into the label and the score is sent as the numeric value.
    /// </summary>
    public void TrackEndlessFinish(int tryCount,int score)
    {
        FirebaseAnalytics.LogEvent("Game_Endless", "Try_" + tryCount, score);

        googleAnalytics.LogEvent("Game", "Endless", "Try_" + tryCount, score);
    }

    public void TrackArcadeLevelCompleted(int level,int tryCount)
    {
        FirebaseAnalytics.LogEvent("Game_Arcade", "Level_" + level, tryCount);

        googleAnalytics.LogEvent("Game", "Arcade", "Level_" + level, tryCount);
    }

    /// <summary>
    /// Firebase labels the event with the stage only, while GA uses both stage and level; stage 2,
    /// level 7 gives "Level_2" and "Level_2_7".
    /// </summary>
    public void TrackBonusLevelCompleted(int stage, int level, int tryCount)
    {
        FirebaseAnalytics.LogEvent("Game_Bonus", "Level_" + stage,  tryCount);

        googleAnalytics.LogEvent("Game", "Bonus", "Level_"+ stage + "_"+level, tryCount);
    }

    /// <summary>
    /// Firebase receives the outcome as the string "1" or "0", while GA receives the integer 1 or
    /// 0.
    /// </summary>
    public void TrackMultiplayerLevelCompleted(bool bot,bool completed)
    {
        FirebaseAnalytics.LogEvent("Game_Multiplayer", bot ? "Bot" : "Man", completed ? "1" : "0");

        googleAnalytics.LogEvent("Game", "Multiplayer", bot ? "Bot" : "Man", (completed ? 1 : 0));
    }

    public void TrackFirstStart()
    {
        FirebaseAnalytics.LogEvent("FirstSteps_FirstOpen", "Session_" + DataController.AnalyticsData.SessionCounter, 1);

        googleAnalytics.LogEvent("First_steps", "First_open", "Session_" + DataController.AnalyticsData.SessionCounter, 1);
    }

    public void TrackInternetConnection()
    {
        FirebaseAnalytics.LogEvent("Internet", "Session_" + DataController.AnalyticsData.SessionCounter, Application.internetReachability.ToString());

        googleAnalytics.LogEvent("Internet", "Session_" + DataController.AnalyticsData.SessionCounter, Application.internetReachability.ToString(),1);
    }

    /// <summary>
    /// The result string is appended to the Firebase event name and used as the GA action.
    /// </summary>
    public void TrackFirstSign(string result)
    {
        FirebaseAnalytics.LogEvent("FirstSteps_"+result, "Session_" + DataController.AnalyticsData.SessionCounter, 1);

        googleAnalytics.LogEvent("First_steps", result, "Session_" + DataController.AnalyticsData.SessionCounter, 1);
    }

    public void TrackNightTheme()
    {
    }

    public void TrackFirstLevel()
    {
        if (!bFirstLevelSent)
        {
            FirebaseAnalytics.LogEvent("FirstSteps_PlayLevel_1", "Session_" + DataController.AnalyticsData.SessionCounter, 1);
            googleAnalytics.LogEvent("First_steps", "Play_level_1", "Session_" + DataController.AnalyticsData.SessionCounter, 1);
            bFirstLevelSent = true;
        }
    }

    /// <summary>
    /// Convert.ToInt64 rounds the float to the nearest whole number, with ties going to even: 12.5
    /// gives 12 and 13.5 gives 14.
    /// </summary>
    public void TrackEndlessTime(int trycount,float time)
    {
        FirebaseAnalytics.LogEvent("GameTime_Endless", "Try_" + trycount,Convert.ToInt64(time));

        googleAnalytics.LogEvent("Game_time", "Endless", "Try_" + trycount, Convert.ToInt64(time));
    }
    public void TrackRemoveAds(string place)
    {
    }
    /// <summary>
    /// GA logs a transaction with a fixed revenue of 1.99 and zero tax and shipping, whatever the
    /// place string is.
    /// </summary>
    public void TrackRemoveAdsCompleted(string place)
    {
        FirebaseAnalytics.LogEvent("Remove_ads", place,0);
        googleAnalytics.LogTransaction("Remove_ads", place, 1.99, 0.00, 0.00);
    }
    /// <summary>
    /// Reads the current lives from DataController.shopData at call time, so the value depends on
    /// whether lives were added before or after this call.
    /// </summary>
    public void TrackVideoLife()
    {
        FirebaseAnalytics.LogEvent("Video_Add_Lives", "Video Lives",  DataController.shopData.currentLives);
        googleAnalytics.LogEvent("Video_Add_Lives", "Video Lives","Current lives: "+ DataController.shopData.currentLives, 0);
    }
    public void TrackCoinsLife()
    {
        FirebaseAnalytics.LogEvent("Coins_Add_Lives", "Coins Lives", DataController.shopData.currentLives);

        googleAnalytics.LogEvent("Coins_Add_Lives", "Coins Lives", "Current lives: " + DataController.shopData.currentLives, 0);
    }
    public void TrackVideoSkipArcade(int level,int count)
    {
        FirebaseAnalytics.LogEvent("Skip_For_Coins", "Level_" + level, count);

        googleAnalytics.LogEvent("Skip_For_Coins", "Arcade", "Level_"+level, count);
    }
    public void TrackVideoSkipBonus(int level,int count)
    {
        FirebaseAnalytics.LogEvent("Video_Skip_Bonus", "Level_" + level, count);

        googleAnalytics.LogEvent("Video_Skip_Bonus", "Bonus", "Level_" + level, count);
    }

    public void TrackLuckyWheelOpened(string from)
    {
        // The count is kept in PlayerPrefs so it carries across app runs; incrementing before
        // sending makes the first open report 1.
        int count = PlayerPrefs.GetInt("Key.LuckyWheelOpened", 0);
        count++;

        FirebaseAnalytics.LogEvent("Lucky_Wheel_Open", from, count);

        googleAnalytics.LogEvent("Lucky_Wheel_Open", from, string.Empty, count); 

        // The new count is stored only after both events are sent.
        PlayerPrefs.SetInt("Key.LuckyWheelOpened", count);
        PlayerPrefs.Save();
    }

    public void TrackVideoRevive(string place)
    {
        FirebaseAnalytics.LogEvent("Video_Revive", place, 0);
        googleAnalytics.LogEvent("Video_Revive", place, string.Empty, 0);
    }
    public void TrackVideoLuckyWheel()
    {
        FirebaseAnalytics.LogEvent("Video_Lucky_Wheel", "Video Ad", 0);
        googleAnalytics.LogEvent("Video_Lucky_Wheel", "Video Ad", string.Empty, 0);
    }
    public void TrackInappClicked(string id)
    {
        FirebaseAnalytics.LogEvent("Inapp_Clicked", id, 0);

        googleAnalytics.LogEvent("Inapp_Clicked", id, string.Empty, 0);
    }


    public void TrackVideo_AddCoinsLost(int stage, int level, int count)
    {
        FirebaseAnalytics.LogEvent("Video_AddCoins_Lost", "Arcade/Bonus Level_" + stage + "_" + level, count);

        googleAnalytics.LogEvent("Video_AddCoins_Lost", "Arcade/Bonus", "Level_" + stage + "_" + level, count);
    }
    public void TrackVideo_AddCoinsWin(int stage, int level, int count)
    {
        FirebaseAnalytics.LogEvent("Video_AddCoins_Win", "Arcade/Bonus Level_" + stage + "_" + level, count);
        googleAnalytics.LogEvent("Video_AddCoins_Win", "Arcade/Bonus", "Level_" + stage + "_" +level, count);
    }
    public void TrackVideo_AddCoinsShop()
    {
        FirebaseAnalytics.LogEvent("Video_AddCoins_Shop", "Shop", 0);

        googleAnalytics.LogEvent("Video_AddCoins_Shop", "Shop", "Shop Video", 0);
    }

    /// <summary>
    /// Sends only to GA; the revive id becomes the numeric value.
    /// </summary>
    public void TrackRevive(int reviveID, string type, int level)
    {
        googleAnalytics.LogEvent("Revive_Click", "Revive Count " + type, "Level " + level, reviveID);
    }
    /// <summary>
    /// Only GA receives screen views.
    /// </summary>
    public void TrackScreen(string scrName)
    {
        googleAnalytics.LogScreen(scrName);
    }
    public void TrackAdState(string label, bool isShown)
    {
        // The label is glued to the Firebase event name without a separator, so label "X" gives
        // event "Ads_showrateX"; GA keeps the label in its own field.
        FirebaseAnalytics.LogEvent("Ads_showrate" + label, "Session_" + DataController.AnalyticsData.SessionCounter, isShown ? 1 : 0);

        googleAnalytics.LogEvent("Ads_showrate", "Session_" + DataController.AnalyticsData.SessionCounter, label, isShown ? 1 : 0);
    }

    public void TrackBotStrength(int level,bool win,int pins)
    {
        // Firebase puts the outcome in the event name ("..._Win" or "..._Lose"), while GA uses it
        // as the label; the pin count is the value in both.
        FirebaseAnalytics.LogEvent("Multiplayer_bot_strength_"+ (win ? "Win" : "Lose"), "Level_" + level, (pins));

        googleAnalytics.LogEvent("Multiplayer_bot_strength", "Level_" + level, win ? "Win" : "Lose", pins);
    }
    private GUIStyle guiStyle = new GUIStyle();
}
