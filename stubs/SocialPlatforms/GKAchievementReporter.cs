// Stand-in for Unity's iOS UnityEngine.SocialPlatforms.GKAchievementReporter (no Game Center here): passes the
// progress to the active social platform.
namespace UnityEngine.SocialPlatforms
{
    public static class GKAchievementReporter
    {
        public static void ReportAchievement(string id, float percent, bool showsCompletionBanner)
        {
            Social.ReportProgress(id, percent, null);
        }
    }
}
