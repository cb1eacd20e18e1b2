/*
 * Exposes a Lidgren NetOutgoingMessage through the shared NetworkOutgoingMessaging interface so
 * game code can append bytes, integers, strings and byte arrays; peers unwrap it again when
 * sending.
 */
using Lidgren.Network;
using NetworkOutgoingMessaging = Fentato.Dwergheim.Shared.Network.NetworkOutgoingMessaging;

namespace Fentato.Dwergheim.Network
{
  internal class NetworkOutgoingMessage : NetworkOutgoingMessaging
  {
    internal NetOutgoingMessage NetOutgoingMessage { get; }

    internal NetworkOutgoingMessage(NetOutgoingMessage netOutgoingMessage) => NetOutgoingMessage = netOutgoingMessage;

    public void Write(byte byteValue) => NetOutgoingMessage.Write(byteValue);

    public void Write(int intValue) => NetOutgoingMessage.Write(intValue);

    public void Write(string stringValue) => NetOutgoingMessage.Write(stringValue);

    public void Write(byte[] data) => NetOutgoingMessage.Write(data);
  }
}
