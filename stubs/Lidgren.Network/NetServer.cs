// Stand-in for Lidgren.Network (not the original library): the peer the lobby host runs; it
// behaves as any NetPeer.
namespace Lidgren.Network
{
    public class NetServer : NetPeer
    {
        public NetServer(NetPeerConfiguration configuration) : base(configuration)
        {
        }
    }
}
