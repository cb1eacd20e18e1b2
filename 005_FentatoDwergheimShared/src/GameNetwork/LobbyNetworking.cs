/*
 * Members shared by host and client lobbies: peer identities, the local id, the host's address,
 * in-game updates and shutdown.
 */
namespace Fentato.Dwergheim.Shared.GameNetwork
{
    public interface LobbyNetworking
    {
        PeerIdentities RemotePeerIdentities { get; }
        string LocalPeerId { get; }
        string HostPeerIpAddress { get; }

        void UpdateInGame();
        void Shutdown();
    }
}
