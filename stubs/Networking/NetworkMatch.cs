// Stand-in for UNet's UnityEngine.Networking.Match.NetworkMatch (no Unity here): the matchmaker was Unity's server,
// so this one is local and empty. It lists no open match, so a player never joins one; CreateMatch always succeeds
// and the player hosts alone. Callbacks run at once, inside the call.
using System;
using System.Collections.Generic;
using UnityEngine.Networking.Types;

namespace UnityEngine.Networking.Match
{
    public class NetworkMatch
    {
        public delegate void BasicResponseDelegate(bool success, string extendedInfo);

        public delegate void DataResponseDelegate<T>(bool success, string extendedInfo, T responseData);

        static ulong s_LastNetworkId;

        public void ListMatches(int startPageNumber, int resultPageSize, string matchNameFilter, bool filterOutPrivateMatchesFromResults,
            int eloScoreTarget, int requestDomain, DataResponseDelegate<List<MatchInfoSnapshot>> callback)
        {
            callback(true, string.Empty, new List<MatchInfoSnapshot>());
        }

        public void CreateMatch(string matchName, uint matchSize, bool matchAdvertise, string matchPassword, string publicClientAddress,
            string privateClientAddress, int eloScoreForMatch, int requestDomain, DataResponseDelegate<MatchInfo> callback)
        {
            var info = new MatchInfo
            {
                networkId = (NetworkID)(++s_LastNetworkId),
                nodeId = (NodeID)1,
                accessToken = new NetworkAccessToken(Guid.NewGuid().ToByteArray())
            };
            callback(true, string.Empty, info);
        }

        // No match is ever listed, so any id asked for is unknown.
        public void JoinMatch(NetworkID netId, string matchPassword, string publicClientAddress, string privateClientAddress,
            int eloScoreForClient, int requestDomain, DataResponseDelegate<MatchInfo> callback)
        {
            callback(false, "Match not found", null);
        }

        public void DropConnection(NetworkID netId, NodeID dropNodeId, int requestDomain, BasicResponseDelegate callback)
        {
            callback(true, string.Empty);
        }
    }
}
