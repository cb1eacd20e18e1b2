/*
 * Implements PeerToPeerNetworking with no remote peers: it reports itself as host, local and fully
 * connected, with a peer count of zero and no network game. Sends, setup, shutdown and
 * connectivity updates do nothing, and the peer list and round-trip times come back empty. Only
 * the local peer id, given to the constructor, and the data receiver hold state.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fentato.Dwergheim.Shared.GameNetwork;

namespace Fentato.Dwergheim.Server
{
    class SinglePlayerNetworker : PeerToPeerNetworking
    {
        /// <summary>
        /// Stored but never invoked here, since nothing is ever received.
        /// </summary>
        public DataReceiving DataReceiver { get; set; }

        public bool IsHost { get { return true; } }

        public int PeerCount { get { return 0; } }

        public string LocalPeerId { get; private set; }

        public IReadOnlyCollection<string> RemotePeerIds
        {
            // Returns a fresh empty read-only list on each read.
            get { return new ReadOnlyCollection<string>(new List<string>()); }
        }

        public SinglePlayerNetworker(string localPeerId)
        {
            LocalPeerId = localPeerId;
        }

        public Dictionary<string, float> PeerRoundTripTimes()
        {
            return new Dictionary<string, float>();
        }

        public void SendData(byte[] data)
        {
        }

        public void SendDataToPeer(string peerId, byte[] data)
        {
        }

        public void SendDataToPeers(IEnumerable<string> peerIds, byte[] data)
        {
        }

        public void SetupServer()
        {
        }

        public void Shutdown()
        {
        }

        public bool IsNetworkFullyConnected { get { return true; } }

        public bool IsLocal { get { return true; } }

        public bool IsNetworkGame { get { return false; } }

        public string HostIpAddress { get { return ""; } }

        public bool IsClientCloudGame { get { return false; } }

        public void UpdateConnectivity(float deltaSeconds)
        {
        }
    }
}
