// Stand-in for Google Play Games' GooglePlayGames.PlayGamesPlatform (no game service here): a plain sign-in of one
// local player; reported scores and achievements are kept in memory and given back by LoadAchievements; the UI
// calls only say what they would show.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;

        readonly LocalPlayer player = new LocalPlayer();
        readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
        readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        PlayGamesPlatform()
        {
        }

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance => instance ?? (instance = new PlayGamesPlatform());

        /// <summary>
        /// The configuration is ignored.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            if (instance == null)
            {
                instance = new PlayGamesPlatform();
            }
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => player;

        public bool IsAuthenticated() => player.authenticated;

        // Like the real library: "0" while nobody is signed in.
        public string GetUserId() => player.authenticated ? player.id : "0";

        public void SignOut()
        {
            player.authenticated = false;
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (!player.authenticated || string.IsNullOrEmpty(achievementID))
            {
                callback?.Invoke(false);
                return;
            }
            double old;
            achievements.TryGetValue(achievementID, out old);
            achievements[achievementID] = Math.Max(old, progress);
            callback?.Invoke(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!player.authenticated || string.IsNullOrEmpty(board))
            {
                callback?.Invoke(false);
                return;
            }
            long old;
            // The higher score is always kept, but a Play Games leaderboard can be set to rank
            // lower scores as better.
            scores[board] = scores.TryGetValue(board, out old) ? Math.Max(old, score) : score;
            callback?.Invoke(true);
        }

        public void LoadAchievements(Action<IAchievement[]> callback)
        {
            // Achievements that were never reported are missing from the array; the real call
            // lists every achievement defined for the game, reported or not.
            IAchievement[] loaded = player.authenticated
                ? achievements.Select(a => (IAchievement)new StoredAchievement(a.Key, a.Value)).ToArray()
                : new IAchievement[0];
            callback?.Invoke(loaded);
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("[playgames] would show the achievements UI (" + achievements.Count + " reported)");
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            long score;
            Debug.Log("[playgames] would show leaderboard " + leaderboardId + (scores.TryGetValue(leaderboardId ?? "", out score) ? " (best " + score + ")" : ""));
        }

        class LocalPlayer : ILocalUser
        {
            public string userName => authenticated ? "Player" : string.Empty;
            public string id => "local_player";
            public bool authenticated { get; set; }

            public void Authenticate(Action<bool> callback)
            {
                // Sign-in always succeeds at once, with no dialog or network, so a failed or
                // cancelled sign-in never happens here.
                authenticated = true;
                callback?.Invoke(true);
            }
        }

        class StoredAchievement : IAchievement
        {
            public StoredAchievement(string id, double percentCompleted)
            {
                this.id = id;
                this.percentCompleted = percentCompleted;
            }

            public string id { get; private set; }
            public double percentCompleted { get; private set; }
            public bool completed => percentCompleted >= 100;
        }
    }
}
