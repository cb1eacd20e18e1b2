/*
 * Host side of a lobby: it is set up as a server, pumped by Update and told when the game starts.
 */
namespace Fentato.Dwergheim.Shared.GameNetwork
{
    public interface HostLobbyNetworking : LobbyNetworking
    {
        HostLobbyNetworkListening Listener { get; set; }

        void SetupServer();
        void Update();
        void OnStartGame();
    }
}
