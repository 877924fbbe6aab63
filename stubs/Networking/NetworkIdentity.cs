// Stand-in for UNet's UnityEngine.Networking.NetworkIdentity (no Unity here): gives a GameObject its netId once
// NetworkServer adds or spawns it, and marks the local player's object.
namespace UnityEngine.Networking
{
    public class NetworkIdentity : MonoBehaviour
    {
        public NetworkInstanceId netId { get; internal set; }

        public bool isLocalPlayer { get; internal set; }
    }
}
