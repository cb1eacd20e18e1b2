// Stand-in for Lidgren.Network (not the original library): a received message, read in the order
// it was written (see NetOutgoingMessage for the encoding).
using System;
using System.Net;
using System.Text;

namespace Lidgren.Network
{
    /// <summary>
    /// Reads a received message from front to back through one cursor: integers are little-endian,
    /// and strings are a 7-bit-encoded byte count followed by UTF-8. PeekString reads a string and
    /// then restores the cursor. A read that would pass the end throws InvalidOperationException.
    /// </summary>
    public class NetIncomingMessage
    {
        private readonly byte[] data;
        private int position;

        /// <summary>
        /// For a StatusChanged message: the status it reports. Reading the message makes this the
        /// connection's Status.
        /// </summary>
        internal readonly NetConnectionStatus ReportedStatus;

        public NetIncomingMessageType MessageType { get; }

        public IPEndPoint SenderEndPoint { get; }

        public NetConnection SenderConnection { get; }

        public int LengthBytes => data.Length;

        internal NetIncomingMessage(NetIncomingMessageType messageType, IPEndPoint senderEndPoint, NetConnection senderConnection,
            byte[] data, NetConnectionStatus reportedStatus = NetConnectionStatus.None)
        {
            MessageType = messageType;
            SenderEndPoint = senderEndPoint;
            SenderConnection = senderConnection;
            this.data = data;
            ReportedStatus = reportedStatus;
        }

        public byte ReadByte()
        {
            Need(1);
            return data[position++];
        }

        public int ReadInt32()
        {
            Need(4);
            var value = data[position] | data[position + 1] << 8 | data[position + 2] << 16 | data[position + 3] << 24;
            position += 4;
            return value;
        }

        public byte[] ReadBytes(int numberOfBytes)
        {
            Need(numberOfBytes);
            var bytes = new byte[numberOfBytes];
            Array.Copy(data, position, bytes, 0, numberOfBytes);
            position += numberOfBytes;
            return bytes;
        }

        public string ReadString()
        {
            uint count = 0;
            var shift = 0;
            byte part;
            do
            {
                if (shift > 28)
                {
                    throw new InvalidOperationException("Malformed string length");
                }
                part = ReadByte();
                count |= (uint)(part & 0x7f) << shift;
                shift += 7;
            } while ((part & 0x80) != 0);
            var bytes = ReadBytes((int)count);
            return Encoding.UTF8.GetString(bytes);
        }

        public string PeekString()
        {
            var start = position;
            try
            {
                return ReadString();
            }
            finally
            {
                position = start;
            }
        }

        private void Need(int count)
        {
            if (count < 0 || position + count > data.Length)
            {
                throw new InvalidOperationException("Trying to read past the end of the message");
            }
        }
    }
}
