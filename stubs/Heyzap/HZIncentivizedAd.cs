// Stand-in for the Heyzap ads SDK's rewarded video (no ad network here): a video it shows closes at once and
// reports that it was watched to the end; a shown video must be fetched again.
namespace Heyzap
{
    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        static readonly HZAdSlot slot = new HZAdSlot();

        public static void SetDisplayListener(AdDisplayListener displayListener) => slot.listener = displayListener == null ? null : displayListener.Invoke;

        public static void Fetch() => slot.Fetch();

        public static bool IsAvailable() => slot.IsAvailable();

        public static void Show() => slot.Show("[heyzap] rewarded video shown, watched to the end and closed",
            "incentivized_result_complete", "hide");
    }
}
