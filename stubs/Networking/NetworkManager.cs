// Stand-in for UNet's UnityEngine.Networking.NetworkManager (no Unity here): starts and stops the matchmaker, a host
// (server and client in this process) or a client, and calls the virtual callbacks a subclass overrides. It has no
// Awake: the subclass sets `singleton` in its own Awake. The host's client connects one frame after StartHost, as over
// a network; a client (StartClient) has no relay to reach, so it is disconnected one frame later.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking.Match;

namespace UnityEngine.Networking
{
    public class NetworkManager : MonoBehaviour
    {
        public static NetworkManager singleton;

        public GameObject playerPrefab;
        public string matchName = "default";
        public uint matchSize = 4;
        public NetworkMatch matchMaker;
        public MatchInfo matchInfo;

        NetworkConnection m_Connection;

        public void StartMatchMaker()
        {
            matchMaker = new NetworkMatch();
        }

        public void StopMatchMaker()
        {
            matchMaker = null;
            matchInfo = null;
        }

        public void StartHost()
        {
            m_Connection = new NetworkConnection();
            NetworkServer.StartHost(this, m_Connection);
            NetworkClient.active = true;
            OnStartHost();
            StartCoroutine(Connect(m_Connection, true));
        }

        public void StartHost(MatchInfo info)
        {
            matchInfo = info;
            StartHost();
        }

        public void StartClient(MatchInfo info)
        {
            matchInfo = info;
            m_Connection = new NetworkConnection();
            NetworkClient.active = true;
            StartCoroutine(Connect(m_Connection, false));
        }

        IEnumerator Connect(NetworkConnection conn, bool host)
        {
            yield return null;
            // Stopped (or restarted) meanwhile.
            if (conn != m_Connection)
                yield break;
            if (host)
            {
                OnServerConnect(conn);
                OnClientConnect(conn);
            }
            else
                OnClientDisconnect(conn);
        }

        public void StopHost()
        {
            NetworkServer.Shutdown();
            StopClient();
        }

        public void StopClient()
        {
            m_Connection = null;
            NetworkClient.active = false;
            matchInfo = null;
        }

        public virtual void OnStartHost()
        {
        }

        public virtual void OnServerConnect(NetworkConnection conn)
        {
        }

        public virtual void OnClientConnect(NetworkConnection conn)
        {
        }

        public virtual void OnServerAddPlayer(NetworkConnection conn, short playerControllerId, NetworkReader extraMessageReader)
        {
        }

        public virtual void OnServerDisconnect(NetworkConnection conn)
        {
        }

        public virtual void OnClientDisconnect(NetworkConnection conn)
        {
        }

        public virtual void OnMatchList(bool success, string extendedInfo, List<MatchInfoSnapshot> matchList)
        {
        }

        public virtual void OnMatchCreate(bool success, string extendedInfo, MatchInfo matchInfo)
        {
        }

        public virtual void OnMatchJoined(bool success, string extendedInfo, MatchInfo matchInfo)
        {
        }
    }
}
