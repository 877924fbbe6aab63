// Stand-in for Unity's UnityEngine.Application (no Unity here): settable platform facts; Quit only raises a flag.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string s_PersistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");

        /// <summary>
        /// Settable here, unlike Unity; a new path also calls PlayerPrefs.Unload.
        /// </summary>
        public static string persistentDataPath
        {
            get { return s_PersistentDataPath; }
            set { s_PersistentDataPath = value; PlayerPrefs.Unload(); }
        }

        /// <summary>
        /// Unlike Unity's read-only facts, these are settable and start from fixed defaults.
        /// </summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static int targetFrameRate { get; set; } = -1;
        public static string identifier { get; set; } = "com.example.game";

        public static void Quit()
        {
            EngineLoop.QuitRequested = true;
            Debug.Log("[app] Quit requested");
        }

        /// <summary>No browser here: says which page would open.</summary>
        public static void OpenURL(string url)
        {
            Debug.Log("[app] OpenURL " + url);
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
    }
}
