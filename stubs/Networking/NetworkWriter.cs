// Stand-in for UNet's UnityEngine.Networking.NetworkWriter (no Unity here): little-endian binary writer; strings carry
// a length prefix, packed uints are 7-bit variable length. NetworkReader reads the same layout back.
using System.IO;
using System.Text;

namespace UnityEngine.Networking
{
    public class NetworkWriter
    {
        readonly MemoryStream m_Stream = new MemoryStream();
        readonly BinaryWriter m_Writer;

        public NetworkWriter()
        {
            m_Writer = new BinaryWriter(m_Stream, Encoding.UTF8);
        }

        public byte[] ToArray()
        {
            m_Writer.Flush();
            return m_Stream.ToArray();
        }

        public void Write(short value) => m_Writer.Write(value);

        public void Write(int value) => m_Writer.Write(value);

        public void Write(float value) => m_Writer.Write(value);

        // A null string goes out as an empty one.
        public void Write(string value) => m_Writer.Write(value ?? string.Empty);

        public void Write(NetworkInstanceId value) => WritePackedUInt32(value.Value);

        public void WritePackedUInt32(uint value) => m_Writer.Write7BitEncodedInt((int)value);
    }
}
