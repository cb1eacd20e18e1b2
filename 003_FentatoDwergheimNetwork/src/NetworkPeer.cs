/*
 * Adapts a Lidgren NetPeer to the shared NetworkPeering interface for starting, discovery,
 * connecting, sending and reading. Each method that takes a shared message or connection casts it
 * back to this assembly's wrapper to reach the Lidgren object, so only objects from CreateMessage,
 * ReadMessage or the connection wrappers fit. Callers start the peer, poll ReadMessage until it
 * returns null and recycle each message once read.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Fentato.Dwergheim.Shared.Network;
using Lidgren.Network;
using NetworkConnecting = Fentato.Dwergheim.Shared.Network.NetworkConnecting;
using NetworkIncomingMessaging = Fentato.Dwergheim.Shared.Network.NetworkIncomingMessaging;
using NetworkPeering = Fentato.Dwergheim.Shared.Network.NetworkPeering;

namespace Fentato.Dwergheim.Network
{
  internal class NetworkPeer : NetworkPeering
  {
    /// <summary>
    /// Protected so NetworkServer can supply a NetServer through the protected constructor.
    /// </summary>
    protected readonly NetPeer peer;

    internal NetworkPeer(NetPeerConfiguration netPeerConfiguration) : this(new NetPeer(netPeerConfiguration))
    {
    }

    protected NetworkPeer(NetPeer peer) => this.peer = peer;

    public void Start() => peer.Start();

    public void DiscoverLocalPeers(int port) => peer.DiscoverLocalPeers(port);

    public void DiscoverKnownPeer(IPEndPoint endPoint) => peer.DiscoverKnownPeer(endPoint);

    public void SendDiscoveryResponse(NetworkOutgoingMessaging message, IPEndPoint endPoint)
    {
      var netOutgoingMessage = (message as NetworkOutgoingMessage).NetOutgoingMessage;
      peer.SendDiscoveryResponse(netOutgoingMessage, endPoint);
    }

    public void SendUnconnectedMessage(NetworkOutgoingMessaging message, string ipAddress, int port)
    {
      var netOutgoingMessage = (message as NetworkOutgoingMessage).NetOutgoingMessage;
      peer.SendUnconnectedMessage(netOutgoingMessage, ipAddress, port);
    }

    public NetworkOutgoingMessaging CreateMessage() => new NetworkOutgoingMessage(peer.CreateMessage());

    public NetworkOutgoingMessaging CreateMessage(int length) => new NetworkOutgoingMessage(peer.CreateMessage(length));

    /// <summary>
    /// Endpoints are compared with Equals, so both address and port must match; the same address on
    /// another port does not count.
    /// </summary>
    public bool IsConnectedToAddress(IPEndPoint endPoint) => peer.Connections.Any(conn => Equals(conn.RemoteEndPoint, endPoint));

    public void Connect(IPEndPoint endPoint, NetworkOutgoingMessaging hail)
    {
      var netOutgoingMessage = (hail as NetworkOutgoingMessage).NetOutgoingMessage;
      peer.Connect(endPoint, netOutgoingMessage);
    }

    public void SendMessage(NetworkOutgoingMessaging message, NetworkConnecting connection)
    {
      var netOutgoingMessage = (message as NetworkOutgoingMessage).NetOutgoingMessage;
      var netConnection = (connection as NetworkConnection).NetConnection;
      // Every connected send uses ReliableOrdered, so each message arrives once and in send order
      // on that connection.
      peer.SendMessage(netOutgoingMessage, netConnection, NetDeliveryMethod.ReliableOrdered);
    }

    public void SendMessage(NetworkOutgoingMessaging message, IList<NetworkConnecting> connections)
    {
      var netOutgoingMessage = (message as NetworkOutgoingMessage).NetOutgoingMessage;
      var netConnections = connections.Select(connection => (connection as NetworkConnection).NetConnection).ToList();
      // One message goes to every listed connection on sequence channel 0.
      peer.SendMessage(netOutgoingMessage, netConnections, NetDeliveryMethod.ReliableOrdered, 0);
    }

    public NetworkIncomingMessaging ReadMessage()
    {
      var netIncomingMessage = peer.ReadMessage();
      // Null means the queue is empty, which ends a caller's read loop.
      return netIncomingMessage != null ? new NetworkIncomingMessage(netIncomingMessage) : null;
    }

    public void Recycle(NetworkIncomingMessaging message)
    {
      var netIncomingMessage = (message as NetworkIncomingMessage).NetIncomingMessage;
      // Hands the buffer back to Lidgren's pool, so the wrapper must not be read afterwards.
      peer.Recycle(netIncomingMessage);
    }

    public void FlushSendQueue() => peer.FlushSendQueue();

    public void DisconnectAll(string message)
    {
      // Only the connections are closed; the peer keeps running, unlike Shutdown.
      foreach (var netConnection in peer.Connections)
        netConnection.Disconnect(message);
    }

    public void Shutdown(string message) => peer.Shutdown(message);
  }
}
