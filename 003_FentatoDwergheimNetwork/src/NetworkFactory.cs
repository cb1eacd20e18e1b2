/*
 * Builds the Lidgren peers the game uses and returns them as shared interfaces, each from a
 * NetPeerConfiguration named with the application name given to the constructor. The host lobby
 * server, client lobby peer and game peer differ mainly in which incoming message types they
 * enable. All three accept incoming connections on the given port, up to 100 at a time.
 */
using Fentato.Dwergheim.Shared.Network;
using Lidgren.Network;
using NetworkCreating = Fentato.Dwergheim.Shared.Network.NetworkCreating;
using NetworkPeering = Fentato.Dwergheim.Shared.Network.NetworkPeering;
using NetworkUtilising = Fentato.Dwergheim.Shared.Network.NetworkUtilising;

namespace Fentato.Dwergheim.Network
{
  public class NetworkFactory : NetworkCreating
  {
    /// <summary>
    /// Used as the Lidgren application identifier for every configuration this factory builds.
    /// </summary>
    private readonly string appName;

    public NetworkFactory(string appName) => this.appName = appName;

    /// <summary>
    /// Only the host lobby is backed by a NetServer; the client lobby and game peers use a plain
    /// NetPeer.
    /// </summary>
    public NetworkPeering CreateHostLobbyServer(int port) => new NetworkServer(CreateHostLobbyServerConfiguration(port));

    public NetworkPeering CreateClientLobbyPeer(int port) => new NetworkPeer(CreateClientLobbyConfiguration(port));

    public NetworkPeering CreateGamePeer(int port) => new NetworkPeer(CreateGamePeerConfiguration(port));

    public NetworkUtilising CreateNetworkUtility() => new NetworkUtility();

    private NetPeerConfiguration CreateHostLobbyServerConfiguration(int port)
    {
      var netPeerConfiguration = new NetPeerConfiguration(appName);

      // With ConnectionApproval enabled, an incoming connection waits in the read queue until the
      // caller approves it, which NetworkConnection.Approve does with a hail reply.
      netPeerConfiguration.EnableMessageType(NetIncomingMessageType.ConnectionApproval);
      // The server enables discovery requests but not discovery responses, so it answers peers
      // searching for it without receiving answers itself.
      netPeerConfiguration.EnableMessageType(NetIncomingMessageType.DiscoveryRequest);
      netPeerConfiguration.EnableMessageType(NetIncomingMessageType.StatusChanged);

      netPeerConfiguration.AcceptIncomingConnections = true;
      netPeerConfiguration.Port = port;
      // Connection attempts beyond 100 are refused.
      netPeerConfiguration.MaximumConnections = 100;

      return netPeerConfiguration;
    }

    private NetPeerConfiguration CreateClientLobbyConfiguration(int port)
    {
      var netPeerConfiguration = new NetPeerConfiguration(appName);

      netPeerConfiguration.EnableMessageType(NetIncomingMessageType.ConnectionApproval);
      // Unlike the server, the client lobby also enables Data and DiscoveryResponse, so it can
      // receive payloads and discovery answers.
      netPeerConfiguration.EnableMessageType(NetIncomingMessageType.Data);
      netPeerConfiguration.EnableMessageType(NetIncomingMessageType.DiscoveryRequest);
      netPeerConfiguration.EnableMessageType(NetIncomingMessageType.DiscoveryResponse);
      netPeerConfiguration.EnableMessageType(NetIncomingMessageType.StatusChanged);

      netPeerConfiguration.AcceptIncomingConnections = true;
      netPeerConfiguration.Port = port;
      netPeerConfiguration.MaximumConnections = 100;

      return netPeerConfiguration;
    }

    private NetPeerConfiguration CreateGamePeerConfiguration(int port)
    {
      var netPeerConfiguration = new NetPeerConfiguration(appName);

      netPeerConfiguration.EnableMessageType(NetIncomingMessageType.ConnectionApproval);
      netPeerConfiguration.EnableMessageType(NetIncomingMessageType.Data);
      netPeerConfiguration.EnableMessageType(NetIncomingMessageType.DiscoveryRequest);
      netPeerConfiguration.EnableMessageType(NetIncomingMessageType.DiscoveryResponse);
      netPeerConfiguration.EnableMessageType(NetIncomingMessageType.StatusChanged);
      // The game peer additionally enables UnconnectedData, so messages that peers send with
      // SendUnconnectedMessage also arrive through ReadMessage.
      netPeerConfiguration.EnableMessageType(NetIncomingMessageType.UnconnectedData);

      netPeerConfiguration.AcceptIncomingConnections = true;
      netPeerConfiguration.Port = port;
      netPeerConfiguration.MaximumConnections = 100;

      return netPeerConfiguration;
    }
  }
}
