// Stand-in for UNet's UnityEngine.Networking.PlayerController (no Unity here): a player object added for a connection.
namespace UnityEngine.Networking
{
    public class PlayerController
    {
        public short playerControllerId = -1;
        public NetworkIdentity unetView;
        public GameObject gameObject;
    }
}
