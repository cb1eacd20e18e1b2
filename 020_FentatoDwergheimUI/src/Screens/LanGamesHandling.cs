/*
 * LAN menu callbacks: host a game, join one, or lobby exited.
 */
namespace Fentato.Dwergheim.UI.Screens
{
    public interface LanGamesHandling
    {
        void OnHostLanGame();
        
        void OnJoinLanGame();

        void OnLobbyExited();
    }
}
