/*
 * Callbacks for the receiver assigned to PeerToPeerNetworking.DataReceiver: incoming bytes tagged
 * with a sender string, peer arrivals and departures, and host loss.
 */
namespace Fentato.Dwergheim.Shared.GameNetwork
{
    public interface DataReceiving
    {
        bool IsGameRunning { get; }

        void ReceiveData(byte[] data, string from);
        void PeerDisconnected(string peerId);
        void NewPeerConnected(string newRemotePeerId);
        void HostDisconnected();
    }
}
