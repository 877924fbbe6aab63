// Stand-in for UNet's UnityEngine.Networking.Types.NetworkID (no Unity here): id of a match on the matchmaker.
namespace UnityEngine.Networking.Types
{
    public enum NetworkID : ulong
    {
        Invalid = ulong.MaxValue
    }
}
