/*
 * Wraps a Lidgren NetConnection behind the shared NetworkConnecting interface, forwarding status,
 * hail, round-trip time, approval and disconnect so callers work only with shared types.
 */
using Fentato.Dwergheim.Shared.Network;
using Lidgren.Network;

namespace Fentato.Dwergheim.Network
{
  internal class NetworkConnection : NetworkConnecting
  {
    internal NetConnection NetConnection { get; }

    internal NetworkConnection(NetConnection netConnection) => NetConnection = netConnection;

    /// <summary>
    /// The cast maps by numeric value, so the shared status enum must keep the same values as
    /// Lidgren's NetConnectionStatus.
    /// </summary>
    public NetworkConnectionStatus Status => (NetworkConnectionStatus)NetConnection.Status;

    public NetworkIncomingMessaging RemoteHailMessage => new NetworkIncomingMessage(NetConnection.RemoteHailMessage);

    public float AverageRoundtripTime => NetConnection.AverageRoundtripTime;

    public void Approve(NetworkOutgoingMessaging approvalHail)
    {
      // The as-cast works only on this assembly's NetworkOutgoingMessage wrapper, such as one made
      // by NetworkPeer.CreateMessage.
      NetOutgoingMessage netOutgoingMessage = (approvalHail as NetworkOutgoingMessage).NetOutgoingMessage;
      NetConnection.Approve(netOutgoingMessage);
    }

    public void Disconnect(string message) => NetConnection.Disconnect(message);

    public override string ToString() => NetConnection.ToString();
  }
}
