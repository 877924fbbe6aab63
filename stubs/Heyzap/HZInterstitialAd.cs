// Stand-in for the Heyzap ads SDK's interstitial (no ad network here): an ad it shows closes at once; a shown ad must be fetched again.
namespace Heyzap
{
    public static class HZInterstitialAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        const string Tag = "default";
        static AdDisplayListener listener;
        static bool available;

        public static void SetDisplayListener(AdDisplayListener displayListener)
        {
            listener = displayListener;
        }

        public static void Fetch()
        {
            available = true;
            listener?.Invoke("available", Tag);
        }

        public static bool IsAvailable() => available;

        public static void Show()
        {
            if (!available)
            {
                listener?.Invoke("failed", Tag);
                return;
            }
            available = false;
            UnityEngine.Debug.Log("[heyzap] interstitial shown and closed");
            listener?.Invoke("show", Tag);
            listener?.Invoke("hide", Tag);
        }
    }
}
