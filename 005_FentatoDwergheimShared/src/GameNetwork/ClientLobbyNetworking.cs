/*
 * Client side of a lobby. It is set up, pumped by Update with elapsed seconds, and pointed at a
 * host address. It reports back through its Listener.
 */
namespace Fentato.Dwergheim.Shared.GameNetwork
{
    public interface ClientLobbyNetworking : LobbyNetworking
    {
        ClientLobbyNetworkListening Listener { get; set; }
        bool IsConnecting { get; }

        void SetupClient();
        void Update(float deltaSeconds);
        void ConnectToHostLobby(string address);
        /// <summary>
        /// Takes an address string, the same form ConnectToHostLobby accepts, so it can be checked
        /// before a second connect.
        /// </summary>
        bool IsConnectingTo(string address);
        void RediscoverHosts();
    }
}
