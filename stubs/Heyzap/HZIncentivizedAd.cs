// Stand-in for the Heyzap ads SDK's rewarded video (no ad network here): a video it shows closes at once and
// reports that it was watched to the end; a shown video must be fetched again.
namespace Heyzap
{
    public static class HZIncentivizedAd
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
            UnityEngine.Debug.Log("[heyzap] rewarded video shown, watched to the end and closed");
            listener?.Invoke("show", Tag);
            listener?.Invoke("incentivized_result_complete", Tag);
            listener?.Invoke("hide", Tag);
        }
    }
}
