// Stand-in for UNet's UnityEngine.Networking.NetworkInstanceId (no Unity here): the id NetworkServer gives a spawned object.
namespace UnityEngine.Networking
{
    public struct NetworkInstanceId
    {
        readonly uint m_Value;

        public NetworkInstanceId(uint value)
        {
            m_Value = value;
        }

        public uint Value => m_Value;

        public override string ToString() => m_Value.ToString();
    }
}
