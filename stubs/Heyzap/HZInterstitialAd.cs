// Stand-in for the Heyzap ads SDK's interstitial (no ad network here): an ad it shows closes at once; a shown ad must be fetched again.
namespace Heyzap
{
    public static class HZInterstitialAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        static readonly HZAdSlot slot = new HZAdSlot();

        public static void SetDisplayListener(AdDisplayListener displayListener) => slot.listener = displayListener == null ? null : displayListener.Invoke;

        public static void Fetch() => slot.Fetch();

        public static bool IsAvailable() => slot.IsAvailable();

        public static void Show() => slot.Show("[heyzap] interstitial shown and closed", "hide");
    }
}
