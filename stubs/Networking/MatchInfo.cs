// Stand-in for UNet's UnityEngine.Networking.Match.MatchInfo (no Unity here): a created or joined match.
using UnityEngine.Networking.Types;

namespace UnityEngine.Networking.Match
{
    public class MatchInfo
    {
        public NetworkID networkId { get; internal set; }
        public NodeID nodeId { get; internal set; }
        public NetworkAccessToken accessToken { get; internal set; }
    }
}
