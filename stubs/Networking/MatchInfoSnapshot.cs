// Stand-in for UNet's UnityEngine.Networking.Match.MatchInfoSnapshot (no Unity here): one entry of a match listing.
using UnityEngine.Networking.Types;

namespace UnityEngine.Networking.Match
{
    public class MatchInfoSnapshot
    {
        public NetworkID networkId { get; internal set; }
        public int currentSize { get; internal set; }
    }
}
