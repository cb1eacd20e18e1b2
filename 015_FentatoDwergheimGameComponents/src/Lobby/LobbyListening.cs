/*
 * Declares a single callback that implementers receive when a lobby is exited.
 */
namespace Fentato.Dwergheim.GameComponents.Lobby
{
    internal interface LobbyListening
    {
        void OnLobbyExited();
    }
}
