/*
 * Factory for networkers. It builds a single-player one, a host lobby and a client lobby, and a
 * peer-to-peer one built on top of an existing lobby of either kind.
 */
namespace Fentato.Dwergheim.Shared.GameNetwork
{
    public interface GameNetworkCreating
    {
        string LocalPeerId { get; set; }

        PeerToPeerNetworking SinglePlayerNetworker();
        /// <summary>
        /// Any LobbyNetworking fits here, because both host and client lobbies extend it.
        /// </summary>
        PeerToPeerNetworking PeerToPeerNetworker(LobbyNetworking lobbyNetworking, bool isHost, bool isClientCloudGame);
        HostLobbyNetworking HostLobbyNetworker(byte[] serverDescription);
        ClientLobbyNetworking ClientLobbyNetworker(string localPeerId);
    }
}
