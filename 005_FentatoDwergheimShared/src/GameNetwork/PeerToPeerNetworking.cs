/*
 * In-game transport between peers. Raw bytes go out to all peers, to one peer or to several, each
 * named by a string id. Incoming data and peer changes go to the assigned DataReceiver.
 */
using System.Collections.Generic;

namespace Fentato.Dwergheim.Shared.GameNetwork
{
    public interface PeerToPeerNetworking
    {
        DataReceiving DataReceiver { get; set; }
        bool IsHost { get; }
        int PeerCount { get; }
        string LocalPeerId { get; }
        IReadOnlyCollection<string> RemotePeerIds { get; }
        bool IsNetworkFullyConnected { get; }
        bool IsLocal { get; }
        bool IsNetworkGame { get; }
        string HostIpAddress { get; }
        bool IsClientCloudGame { get; }

        void SetupServer();
        void UpdateConnectivity(float deltaSeconds);

        void SendData(byte[] data);
        /// <summary>
        /// Peer ids are strings of the kind RemotePeerIds lists.
        /// </summary>
        void SendDataToPeer(string peerId, byte[] data);
        void SendDataToPeers(IEnumerable<string> peerIds, byte[] data);

        /// <summary>
        /// Keyed by peer id string, with one float round-trip value per peer.
        /// </summary>
        Dictionary<string, float> PeerRoundTripTimes();
        void Shutdown();
    }
}
