/*
 * Client-side LAN lobby callbacks: connect by address, cancel joining, busy popped.
 */
namespace Fentato.Dwergheim.UI.Screens
{
    public interface ClientLobbyHandling
    {
        void ConnectToHostLobby(string address);
        void CancelJoinLanGame();
        void OnBusyPopped();
    }
}
