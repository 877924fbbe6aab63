// Stand-in for the Heyzap ads SDK's banner (no ad network here): showing and hiding only say so.
namespace Heyzap
{
    public class HZBannerShowOptions
    {
        public const string POSITION_TOP = "top";
        public const string POSITION_BOTTOM = "bottom";

        public string Position = POSITION_BOTTOM;
    }

    public static class HZBannerAd
    {
        public static void ShowWithOptions(HZBannerShowOptions showOptions)
        {
            UnityEngine.Debug.Log("[heyzap] banner shown at " + (showOptions == null ? HZBannerShowOptions.POSITION_BOTTOM : showOptions.Position));
        }

        public static void Hide()
        {
            UnityEngine.Debug.Log("[heyzap] banner hidden");
        }

        public static void Destroy()
        {
            UnityEngine.Debug.Log("[heyzap] banner destroyed");
        }
    }
}
