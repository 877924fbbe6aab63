// Stand-in for Unity's UnityEngine.Social (no game service here): forwards to the active platform, which is the
// Play Games stand-in (what PlayGamesPlatform.Activate installs; also the default so nothing is ever null).
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        static ISocialPlatform active;

        public static ISocialPlatform Active
        {
            get { return active ?? (active = GooglePlayGames.PlayGamesPlatform.Instance); }
            set { active = value; }
        }

        public static ILocalUser localUser => Active.localUser;

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);

        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);

        public static void LoadAchievements(Action<IAchievement[]> callback) => Active.LoadAchievements(callback);

        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
    }
}
