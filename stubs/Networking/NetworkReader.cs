// Stand-in for UNet's UnityEngine.Networking.NetworkReader (no Unity here): reads back what a NetworkWriter wrote.
using System.IO;
using System.Text;

namespace UnityEngine.Networking
{
    /// <summary>
    /// Reads back a NetworkWriter's bytes through BinaryReader, so packed uints use .NET's 7-bit
    /// format, not UNet's own packing.
    /// </summary>
    public class NetworkReader
    {
        readonly BinaryReader m_Reader;

        public NetworkReader(NetworkWriter writer)
        {
            m_Reader = new BinaryReader(new MemoryStream(writer.ToArray()), Encoding.UTF8);
        }

        public short ReadInt16() => m_Reader.ReadInt16();

        public int ReadInt32() => m_Reader.ReadInt32();

        public float ReadSingle() => m_Reader.ReadSingle();

        public string ReadString() => m_Reader.ReadString();

        public NetworkInstanceId ReadNetworkId() => new NetworkInstanceId(ReadPackedUInt32());

        public uint ReadPackedUInt32() => (uint)m_Reader.Read7BitEncodedInt();

        public TMsg ReadMessage<TMsg>() where TMsg : MessageBase, new()
        {
            var msg = new TMsg();
            msg.Deserialize(this);
            return msg;
        }
    }
}
