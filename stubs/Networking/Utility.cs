// Stand-in for UNet's UnityEngine.Networking.Utility (no Unity here): keeps the access token per match network id.
using System.Collections.Generic;
using UnityEngine.Networking.Types;

namespace UnityEngine.Networking
{
    public static class Utility
    {
        static readonly Dictionary<NetworkID, NetworkAccessToken> s_Tokens = new Dictionary<NetworkID, NetworkAccessToken>();

        public static void SetAccessTokenForNetwork(NetworkID netId, NetworkAccessToken accessToken)
        {
            s_Tokens[netId] = accessToken;
        }

        // An unknown id gives an empty (invalid) token.
        public static NetworkAccessToken GetAccessTokenForNetwork(NetworkID netId)
        {
            NetworkAccessToken token;
            return s_Tokens.TryGetValue(netId, out token) ? token : new NetworkAccessToken();
        }
    }
}
