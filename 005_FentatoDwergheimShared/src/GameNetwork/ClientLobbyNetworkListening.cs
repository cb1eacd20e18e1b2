/*
 * Callbacks a client lobby's listener receives: found servers, waiting for the host, host loss,
 * game start and network errors.
 */
namespace Fentato.Dwergheim.Shared.GameNetwork
{
    public interface ClientLobbyNetworkListening
    {
        void ReceiveServerDescription(byte[] serverDescription, string serverAddress, int serverPort);
        void WaitingForHostToStartGame();
        void HostDidDisconnect();
        void OnStartClientGame();
        void OnNetworkError();
    }
}
