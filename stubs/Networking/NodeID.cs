// Stand-in for UNet's UnityEngine.Networking.Types.NodeID (no Unity here): id of one peer within a match.
namespace UnityEngine.Networking.Types
{
    public enum NodeID : ushort
    {
        Invalid = 0
    }
}
