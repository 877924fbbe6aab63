// Stand-in for UNet's UnityEngine.Networking.NetworkCRC (no Unity here): UNet compared the registered scripts'
// channels with the peer's on connect; host and client here are one process, so there is nothing to compare.
namespace UnityEngine.Networking
{
    public class NetworkCRC
    {
        public static void RegisterBehaviour(string name, int channel)
        {
        }
    }
}
