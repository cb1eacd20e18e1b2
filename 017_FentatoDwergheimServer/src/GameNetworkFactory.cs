/*
 * Builds the lobby and game networkers for a session from one shared NetworkCreating and the two
 * ports fixed at construction. The host lobby and single-player networkers read the settable
 * LocalPeerId property, so it should be assigned before those calls. The client lobby networker
 * takes its peer id as an argument instead. The peer-to-peer networker reuses the lobby networking
 * it is given, along with the game port.
 */
using System.Threading.Tasks;
using Fentato.Dwergheim.Shared.GameNetwork;
using Fentato.Dwergheim.Shared.Network;

namespace Fentato.Dwergheim.Server
{
    public class GameNetworkFactory : Shared.GameNetwork.GameNetworkCreating
    {
        private readonly NetworkCreating networkMaker;
        private readonly int lobbyPort;
        private readonly int gamePort;

        public string LocalPeerId { get; set; }

        public GameNetworkFactory(
            NetworkCreating networkMaker, int lobbyPort, int gamePort)
        {
            this.networkMaker = networkMaker;
            this.lobbyPort = lobbyPort;
            this.gamePort = gamePort;
        }

        /// <summary>
        /// The host lobby receives both ports and the caller's description bytes, while the client
        /// lobby gets only the lobby port.
        /// </summary>
        public HostLobbyNetworking HostLobbyNetworker(byte[] serverDescription)
        {
            return new HostLobbyNetworker(
                networkMaker, lobbyPort, gamePort, LocalPeerId, serverDescription);
        }

        public ClientLobbyNetworking ClientLobbyNetworker(string localPeerId)
        {
            return new ClientLobbyNetworker(networkMaker, lobbyPort, localPeerId);
        }

        /// <summary>
        /// Takes no network maker or ports; only the local peer id is passed.
        /// </summary>
        public PeerToPeerNetworking SinglePlayerNetworker()
        {
            return new SinglePlayerNetworker(LocalPeerId);
        }

        public PeerToPeerNetworking PeerToPeerNetworker(
            LobbyNetworking lobbyNetworking,
            bool isHost,
            bool isClientCloudGame)
        {
            // The message loop runs on the default task scheduler, off the calling thread.
            return new PeerToPeerNetworker(
                TaskScheduler.Default,
                networkMaker,
                lobbyNetworking,
                isHost,
                isClientCloudGame,
                gamePort,
                75);
        }
    }
}
