// Stand-in for Lidgren.Network (not the original library): a message being written. Integers are
// little-endian, strings a 7-bit-encoded byte count then UTF-8, byte arrays raw.
using System.IO;
using System.Text;

namespace Lidgren.Network
{
    public class NetOutgoingMessage
    {
        private readonly MemoryStream data;

        internal NetOutgoingMessage(int initialCapacity) => data = new MemoryStream(initialCapacity);

        public void Write(byte source) => data.WriteByte(source);

        public void Write(int source)
        {
            for (var shift = 0; shift < 32; shift += 8)
            {
                data.WriteByte((byte)(source >> shift));
            }
        }

        public void Write(string source)
        {
            var bytes = Encoding.UTF8.GetBytes(source ?? string.Empty);
            var count = (uint)bytes.Length;
            while (count >= 0x80)
            {
                data.WriteByte((byte)(count | 0x80));
                count >>= 7;
            }
            data.WriteByte((byte)count);
            data.Write(bytes, 0, bytes.Length);
        }

        public void Write(byte[] source) => data.Write(source, 0, source.Length);

        internal byte[] ToArray() => data.ToArray();
    }
}
