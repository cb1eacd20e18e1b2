/*
 * Presents a received Lidgren NetIncomingMessage through the shared NetworkIncomingMessaging
 * interface, forwarding its type, sender and read calls. Each Read call advances through the
 * payload, so fields must be read in the same order and types that NetworkOutgoingMessage wrote
 * them.
 */
using System.Net;
using Fentato.Dwergheim.Shared.Network;
using Lidgren.Network;
using NetworkConnecting = Fentato.Dwergheim.Shared.Network.NetworkConnecting;
using NetworkIncomingMessageType = Fentato.Dwergheim.Shared.Network.NetworkIncomingMessageType;

namespace Fentato.Dwergheim.Network
{
  internal class NetworkIncomingMessage : NetworkIncomingMessaging
  {
    internal NetIncomingMessage NetIncomingMessage { get; }

    internal NetworkIncomingMessage(NetIncomingMessage netIncomingMessage) => NetIncomingMessage = netIncomingMessage;

    /// <summary>
    /// The cast maps by numeric value, so the shared enum must mirror Lidgren's
    /// NetIncomingMessageType values.
    /// </summary>
    public NetworkIncomingMessageType MessageType => (NetworkIncomingMessageType)NetIncomingMessage.MessageType;

    public IPEndPoint SenderEndPoint => NetIncomingMessage.SenderEndPoint;

    /// <summary>
    /// A fresh wrapper is built on each access.
    /// </summary>
    public NetworkConnecting SenderConnection => new NetworkConnection(NetIncomingMessage.SenderConnection);

    public int LengthBytes => NetIncomingMessage.LengthBytes;

    public byte ReadByte() => NetIncomingMessage.ReadByte();

    public int ReadInt32() => NetIncomingMessage.ReadInt32();

    public byte[] ReadBytes(int count) => NetIncomingMessage.ReadBytes(count);

    public string ReadString() => NetIncomingMessage.ReadString();

    /// <summary>
    /// Unlike ReadString, this leaves the read position where it was, so the string can be
    /// inspected before deciding how to read the rest.
    /// </summary>
    public string PeekString() => NetIncomingMessage.PeekString();
  }
}
