/*
 * Runs the peer wrapper on a Lidgren NetServer, used for the host lobby.
 */
using Lidgren.Network;

namespace Fentato.Dwergheim.Network
{
  internal class NetworkServer : NetworkPeer
  {
    internal NetworkServer(NetPeerConfiguration netPeerConfiguration) : base(new NetServer(netPeerConfiguration))
    {
    }
  }
}
