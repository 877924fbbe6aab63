/*
 * Wraps Google Play Games sign-in, achievements and the global leaderboard behind one persistent
 * singleton. Awake activates Play Games as the Unity Social platform, so the Social calls below go
 * to it. Unlocks are first stored as PlayerPrefs flags keyed by the enum member's name, then
 * reported when signed in. SyncOnLogin pushes every stored flag to the server and then pulls
 * completed achievements back into PlayerPrefs. The two ID mapping functions must stay in step for
 * that pull to accept an achievement.
 */
using UnityEngine;
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class GameServicesController : MonoBehaviour
{
    public static GameServicesController Instance { get; private set; }
        
    /// <summary>
    /// True only after a load has returned at least one achievement, so an empty or null load
    /// leaves it false and lets a later call retry.
    /// </summary>
    private bool achievementLoaded;

    void Awake()
    {
        // A second controller, such as one in a reloaded scene, destroys itself at once, so the
        // platform is set up only by the first.
        if (Instance != null)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            Instance = this;

            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
            
            PlayGamesPlatform.InitializeInstance(config);
            
            PlayGamesPlatform.DebugLogEnabled = false;

            // After Activate, Social.localUser and the other Social calls in this class are
            // handled by Play Games.
            PlayGamesPlatform.Activate();

            DontDestroyOnLoad(gameObject);

            achievementLoaded = false;
            

        }
    }

    public void Login(Action<bool> callback)
    {        
        Social.localUser.Authenticate(callback);
    }

    public void SyncOnLogin()
    {
        // The flag is written before anything is reported, and SignOut resets it to 0.
        PlayerPrefs.SetInt(Keys.KEY_SOCIALLOGGED, 1);

        foreach (Achievement ach in Enum.GetValues(typeof(Achievement)))
        {
            // Achievements unlocked while signed out were only saved locally, so each stored flag
            // is reported again here.
            if (PlayerPrefs.GetInt(ach.ToString(), 0) == 1)
            {
                ReportAchievement(ach, null);
            }
        }

        LoadAchievements();
    }

    public void SignOut()
    {
        PlayGamesPlatform.Instance.SignOut();

        PlayerPrefs.SetInt(Keys.KEY_SOCIALLOGGED, 0); 
    }

    public bool isLoggedIn()
    {
        return PlayGamesPlatform.Instance.IsAuthenticated();
    }

    public string GetUserName()
    {
        return PlayGamesPlatform.Instance.localUser.userName;
    }

    // Report achievement unlock to GPGS

    public void ReportAchievement(Achievement achievement, Action<bool> callback)
    {
        // When not authenticated the call returns early and the callback is never invoked.
        if(!isLoggedIn())
        {
            return;
        }

        // Progress 100 reports the achievement as fully unlocked.
        Social.ReportProgress(GetAchievementId(achievement), 100, callback);
    }

    /// <summary>
    /// Sets the achievement's local flag and reports it; SyncOnLogin re-reports flags set while
    /// signed out.
    /// </summary>
    public void UnlockAchievement(Achievement achievement)
    {
        // An achievement already flagged is not reported again here, so a failed report is retried
        // only through SyncOnLogin.
        if (PlayerPrefs.GetInt(achievement.ToString(), 0) == 1)
        {
            return;
        }
        PlayerPrefs.SetInt(achievement.ToString(), 1);
        ReportAchievement(achievement, null);
    }

    public void ReportAchievementIncrement(Achievement ach, float progress)
    {
        // Like ReportAchievement, this does nothing while signed out.
        if (!isLoggedIn())
        {
            return;
        }

        UnityEngine.SocialPlatforms.GKAchievementReporter.ReportAchievement(GetAchievementId(ach), progress, true);
    }

    public void ReportScore(long value, Action<bool> callback)
    {
        if(!isLoggedIn())
        {
            return;
        }

        // The leaderboard ID here must match the one ShowLeaderboadUI opens.
        Social.ReportScore(value, "YOUR_LEADERBOARD_ID_GLOBAL", callback);
    }

    // The achievement IDs are all mangled and these mapping functions convert between
    // the achievement name and the mangled ID.

    private string GetAchievementId(Achievement ach)
    {
        // Members with no case here, such as unlockTheme2 and challenge2, fall to the default.
        switch(ach)
        {
            case Achievement.colors4sec15:  return "YOUR_ACHIEVEMENT_ID_COLORS4SEC15";
            case Achievement.colors5:       return "YOUR_ACHIEVEMENT_ID_COLORS5";
            case Achievement.colors6:       return "YOUR_ACHIEVEMENT_ID_COLORS6";
            case Achievement.colors7:       return "YOUR_ACHIEVEMENT_ID_COLORS7";
            case Achievement.different4:    return "YOUR_ACHIEVEMENT_ID_DIFFERENT4";
            case Achievement.different5:    return "YOUR_ACHIEVEMENT_ID_DIFFERENT5";
            case Achievement.gameover:      return "YOUR_ACHIEVEMENT_ID_GAMEOVER";
            case Achievement.incircle22:    return "YOUR_ACHIEVEMENT_ID_INCIRCLE22";
            case Achievement.plays100:      return "YOUR_ACHIEVEMENT_ID_PLAYS100";
            case Achievement.red5:          return "YOUR_ACHIEVEMENT_ID_RED5";
            case Achievement.score100:      return "YOUR_ACHIEVEMENT_ID_SCORE100";
            case Achievement.score200:      return "YOUR_ACHIEVEMENT_ID_SCORE200";
            case Achievement.score300:      return "YOUR_ACHIEVEMENT_ID_SCORE300";
            case Achievement.score400:      return "YOUR_ACHIEVEMENT_ID_SCORE400";
            case Achievement.yellow10:      return "YOUR_ACHIEVEMENT_ID_YELLOW10";
            default:                        return string.Empty;
        }
    }

    private Achievement GetAchievementByGID(string gid)
    {
        switch (gid)
        {
            case "YOUR_ACHIEVEMENT_ID_COLORS4SEC15" : return Achievement.colors4sec15;
            case "YOUR_ACHIEVEMENT_ID_COLORS5" : return Achievement.colors5;
            case "YOUR_ACHIEVEMENT_ID_COLORS6" : return Achievement.colors6;
            case "YOUR_ACHIEVEMENT_ID_COLORS7" : return Achievement.colors7;
            case "YOUR_ACHIEVEMENT_ID_DIFFERENT4" : return Achievement.different4;
            case "YOUR_ACHIEVEMENT_ID_DIFFERENT5" : return Achievement.different5;
            case "YOUR_ACHIEVEMENT_ID_GAMEOVER" : return Achievement.gameover;
            case "YOUR_ACHIEVEMENT_ID_INCIRCLE22" : return Achievement.incircle22;
            case "YOUR_ACHIEVEMENT_ID_PLAYS100" : return Achievement.plays100;
            case "YOUR_ACHIEVEMENT_ID_RED5" : return Achievement.red5;
            case "YOUR_ACHIEVEMENT_ID_SCORE100" : return Achievement.score100;
            case "YOUR_ACHIEVEMENT_ID_SCORE200" : return Achievement.score200;
            case "YOUR_ACHIEVEMENT_ID_SCORE300" : return Achievement.score300;
            case "YOUR_ACHIEVEMENT_ID_SCORE400" : return Achievement.score400;
            case "YOUR_ACHIEVEMENT_ID_YELLOW10" : return Achievement.yellow10;
        }

        // Any ID not listed here maps to yellow10; LoadAchievements skips an ID that does not map
        // back to itself.
        return Achievement.yellow10;
    }
   
    public void ShowAchievemtntUI()
    {
        Social.ShowAchievementsUI();
    }

    public void ShowLeaderboadUI()
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID_GLOBAL");
    }



    public void LoadAchievements()
    {
        if (!achievementLoaded)
        {
            // The lambda runs when the load finishes, so achievementLoaded is set only after this
            // method has returned.
            Social.LoadAchievements(achievements =>
            {
                if (achievements != null && achievements.Length > 0)
                {
                    foreach (IAchievement fetchedAch in achievements)
                    {
                        // The round trip rejects unknown IDs: an unlisted ID maps to yellow10,
                        // yellow10 maps to its own ID, and since that ID differs from the fetched
                        // one the entry is skipped. Flags are only set here, never cleared.
                        if (fetchedAch.completed && GetAchievementId(GetAchievementByGID(fetchedAch.id)) == fetchedAch.id)
                        {
                            PlayerPrefs.SetInt(GetAchievementByGID(fetchedAch.id).ToString(), 1);
                        }
                    }

                    achievementLoaded = true;
                }

            });
        }
    }

    /// <summary>
    /// ToString of each member is its PlayerPrefs key, so renaming a member loses the flag already
    /// saved under the old name.
    /// </summary>
    public enum Achievement
    {        
        score400,
        score300,
        score200,
        score100,
        plays100,
        incircle22,
        different5,
        different4,
        colors7,
        colors6,
        colors5,
        colors4sec15,
        red5,
        yellow10,
        gameover,
        unlockTheme2,
        challenge2
    }
}
