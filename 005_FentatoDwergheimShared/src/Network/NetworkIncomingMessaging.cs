/*
 * Defines message-type bit values and a read interface for received messages. A message gives its
 * type, sender and length, and reads back bytes, ints, byte runs and strings.
 */
using System.Net;

namespace Fentato.Dwergheim.Shared.Network
{
    /// <summary>
    /// Bit flags
    /// </summary>
    public enum NetworkIncomingMessageType
    {
        /// <summary>
        /// Error is 0, so it has no bit and matches no mask test. Warning aliases WarningMessage,
        /// which is 1 &lt;&lt; 9 = 512, and a mask such as Data | Receipt is 8 | 16 = 24.
        /// </summary>
        Error = 0,
        StatusChanged = 1 << 0,
        UnconnectedData = 1 << 1,
        ConnectionApproval = 1 << 2,
        Data = 1 << 3,
        Receipt = 1 << 4,
        DiscoveryRequest = 1 << 5,
        DiscoveryResponse = 1 << 6,
        VerboseDebugMessage = 1 << 7,
        DebugMessage = 1 << 8,
        WarningMessage = 1 << 9,
        ErrorMessage = 1 << 10,
        NatIntroductionSuccess = 1 << 11,
        ConnectionLatencyUpdated = 1 << 12,
        Warning = WarningMessage,
    }
    
    /// <summary>
    /// Wraps an incoming message, abstracted from any actual implementation.
    /// </summary>
    public interface NetworkIncomingMessaging
    {
        NetworkIncomingMessageType MessageType { get; }
        IPEndPoint SenderEndPoint { get; }
        NetworkConnecting SenderConnection { get; }
        int LengthBytes { get; }

        byte ReadByte();
        int ReadInt32();
        /// <summary>
        /// ReadBytes needs a count, while the outgoing Write(byte[]) takes none. A reader must
        /// learn the length separately, for instance from an int written before the bytes and read
        /// with ReadInt32.
        /// </summary>
        byte[] ReadBytes(int count);
        string ReadString();
        string PeekString();
    }
}
