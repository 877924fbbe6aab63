// Stand-in for UNet's UnityEngine.Networking.NetworkConnection (no Unity here): the host's link between its server and
// its own client; in one process both ends are this one object.
using System.Collections.Generic;

namespace UnityEngine.Networking
{
    public class NetworkConnection
    {
        public bool isReady;

        readonly List<PlayerController> m_PlayerControllers = new List<PlayerController>();

        public List<PlayerController> playerControllers => m_PlayerControllers;
    }
}
