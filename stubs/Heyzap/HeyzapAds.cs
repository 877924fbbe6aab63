// Stand-in for the Heyzap ads SDK's HeyzapAds (no ad network here): start flags and the calls the game makes.
namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        public static void Start(string publisherId, int options)
        {
            UnityEngine.Debug.Log("[heyzap] start (stand-in ad network)");
        }

        public static void PauseExpensiveWork()
        {
        }

        public static void ResumeExpensiveWork()
        {
        }

        // No native ad is ever on screen to take the back button.
        public static bool OnBackPressed() => false;
    }
}
