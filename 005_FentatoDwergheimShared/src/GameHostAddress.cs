/*
 * Holds a host's IP address together with separate lobby and game ports.
 */
namespace Fentato.Dwergheim.Shared
{
    public class GameHostAddress
    {
        public string IpAddress;
        public int LobbyPort;
        public int GamePort;
    }
}
