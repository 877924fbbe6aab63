// Stand-in for UNet's UnityEngine.Networking.NetworkClient (no Unity here): only whether a client runs in this process.
namespace UnityEngine.Networking
{
    public class NetworkClient
    {
        public static bool active { get; internal set; }
    }
}
