// Stand-in for UNet's UnityEngine.Networking.NetworkServer (no Unity here): the server half of a host in this process.
// Its only connection is the host's own client, so a player added for it is the local player.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace UnityEngine.Networking
{
    /// <summary>
    /// Keeps the host's one local connection and a table from netId to NetworkIdentity, and
    /// StartHost clears any earlier state before recording the new ones. Unlike UNet, Spawn and
    /// AddPlayerForConnection only number and record the object and send nothing to any client.
    /// </summary>
    public static class NetworkServer
    {
        static readonly List<NetworkConnection> s_Connections = new List<NetworkConnection>();
        static readonly Dictionary<uint, NetworkIdentity> s_Objects = new Dictionary<uint, NetworkIdentity>();
        static uint s_LastNetId;
        static NetworkConnection s_LocalConnection;

        // The manager that started the host; it handles the players its client adds.
        internal static NetworkManager s_Manager;

        public static bool active { get; private set; }

        public static bool localClientActive { get; private set; }

        public static ReadOnlyCollection<NetworkConnection> connections => s_Connections.AsReadOnly();

        internal static void StartHost(NetworkManager manager, NetworkConnection localConnection)
        {
            Shutdown();
            s_Manager = manager;
            s_LocalConnection = localConnection;
            s_Connections.Add(localConnection);
            active = true;
            localClientActive = true;
        }

        internal static void Shutdown()
        {
            s_Connections.Clear();
            s_Objects.Clear();
            s_LocalConnection = null;
            s_Manager = null;
            active = false;
            localClientActive = false;
        }

        /// <summary>
        /// This gives the NetworkIdentity, where UNet's public FindLocalObject gives the
        /// GameObject.
        /// </summary>
        internal static NetworkIdentity FindLocalObject(NetworkInstanceId netId)
        {
            NetworkIdentity identity;
            return s_Objects.TryGetValue(netId.Value, out identity) ? identity : null;
        }

        public static bool AddPlayerForConnection(NetworkConnection conn, GameObject player, short playerControllerId)
        {
            NetworkIdentity identity = Register(player);
            if (identity == null)
                return false;
            identity.isLocalPlayer = conn == s_LocalConnection;
            conn.playerControllers.Add(new PlayerController { playerControllerId = playerControllerId, unetView = identity, gameObject = player });
            return true;
        }

        public static void Spawn(GameObject obj)
        {
            Register(obj);
        }

        static NetworkIdentity Register(GameObject obj)
        {
            if (!active)
            {
                Debug.LogError("NetworkServer is not active.");
                return null;
            }
            NetworkIdentity identity = obj.GetComponent<NetworkIdentity>();
            if (identity == null)
            {
                Debug.LogError("Object " + obj.name + " has no NetworkIdentity.");
                return null;
            }
            identity.netId = new NetworkInstanceId(++s_LastNetId);
            s_Objects[identity.netId.Value] = identity;
            return identity;
        }
    }
}
