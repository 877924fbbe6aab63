// Stand-in for UNet's UnityEngine.Networking.ClientScene (no Unity here): the host's client side. AddPlayer hands the
// extra message, written and read back, straight to the in-process server's OnServerAddPlayer.
namespace UnityEngine.Networking
{
    public static class ClientScene
    {
        public static bool Ready(NetworkConnection conn)
        {
            if (conn == null)
                return false;
            conn.isReady = true;
            return true;
        }

        public static bool AddPlayer(NetworkConnection readyConn, short playerControllerId, MessageBase extraMessage)
        {
            if (readyConn == null || !readyConn.isReady || !NetworkServer.active || NetworkServer.s_Manager == null)
                return false;

            NetworkReader reader = null;
            if (extraMessage != null)
            {
                var writer = new NetworkWriter();
                extraMessage.Serialize(writer);
                reader = new NetworkReader(writer);
            }
            NetworkServer.s_Manager.OnServerAddPlayer(readyConn, playerControllerId, reader);
            return true;
        }
    }
}
