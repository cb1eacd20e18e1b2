/*
 * Host lobby callbacks: cancel the lobby or start the game.
 */
namespace Fentato.Dwergheim.UI.Screens
{
    public interface HostLobbyHandling
    {
        void CancelHostLobby();

        void OnStartGame();
    }
}
