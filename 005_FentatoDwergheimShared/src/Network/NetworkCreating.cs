/*
 * Factory for the transport layer. It creates peers for the host lobby, the client lobby and the
 * game, each bound by port, plus an address utility.
 */
namespace Fentato.Dwergheim.Shared.Network
{
    /// <summary>
    /// A host-client connection
    /// </summary>
    public interface NetworkCreating
    {
        NetworkPeering CreateHostLobbyServer(int port);
        NetworkPeering CreateClientLobbyPeer(int port);
        NetworkPeering CreateGamePeer(int port);
        NetworkUtilising CreateNetworkUtility();
    }
}
