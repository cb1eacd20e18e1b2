/*
 * Transport peer. After Start it discovers peers locally or at a known endpoint and connects with
 * a hail message. It sends created messages to one connection or a list, and yields received
 * messages from ReadMessage; Recycle takes messages back.
 */
using System.Collections.Generic;
using System.Net;

namespace Fentato.Dwergheim.Shared.Network
{
    public interface NetworkPeering
    {
        void Start();
        void DiscoverLocalPeers(int port);
        void DiscoverKnownPeer(IPEndPoint endPoint);
        void SendDiscoveryResponse(NetworkOutgoingMessaging message, IPEndPoint endPoint);

        /// <summary>
        /// Unconnected sends name the target by IP string and port rather than by a connection.
        /// </summary>
        void SendUnconnectedMessage(NetworkOutgoingMessaging message, string ipAddress, int port);
        NetworkOutgoingMessaging CreateMessage();
        NetworkOutgoingMessaging CreateMessage(int length);
        bool IsConnectedToAddress(IPEndPoint endPoint);
        void Connect(IPEndPoint endPoint, NetworkOutgoingMessaging hail);
        void SendMessage(NetworkOutgoingMessaging message, NetworkConnecting connection);
        void SendMessage(NetworkOutgoingMessaging message, IList<NetworkConnecting> connections);
        void FlushSendQueue();
        /// <summary>
        /// The returned messages are of the same type Recycle accepts.
        /// </summary>
        NetworkIncomingMessaging ReadMessage();
        void Recycle(NetworkIncomingMessaging message);
        void DisconnectAll(string message);
        void Shutdown(string message);
    }
}
