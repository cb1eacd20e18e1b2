// Stand-in for Lidgren.Network (not the original library): one connection to a remote peer. The
// owning NetPeer runs its handshake and reliable ordered delivery under its lock.
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace Lidgren.Network
{
    public class NetConnection
    {
        internal readonly NetPeer Peer;

        /// <summary>
        /// The status the protocol has reached; Status lags behind it until the application reads
        /// the StatusChanged message that reports each step.
        /// </summary>
        internal NetConnectionStatus ActualStatus = NetConnectionStatus.None;
        internal volatile NetConnectionStatus VisibleStatus = NetConnectionStatus.None;

        /// <summary>The hail this side sends: with Connect, or with the approval.</summary>
        internal byte[] LocalHail = new byte[0];
        internal double HandshakeStarted;
        internal double LastHandshakeSend;
        internal double LastHeard;
        internal double LastPing;
        internal double RoundtripTime;

        internal int NextSendSequence;
        internal readonly Queue<KeyValuePair<int, byte[]>> Waiting = new Queue<KeyValuePair<int, byte[]>>();
        internal readonly Dictionary<int, InFlight> Unacknowledged = new Dictionary<int, InFlight>();
        internal int NextExpectedSequence;
        internal readonly Dictionary<int, KeyValuePair<bool, byte[]>> OutOfOrder = new Dictionary<int, KeyValuePair<bool, byte[]>>();
        internal readonly MemoryStream Assembling = new MemoryStream();

        internal NetConnection(NetPeer peer, IPEndPoint remoteEndPoint)
        {
            Peer = peer;
            RemoteEndPoint = remoteEndPoint;
        }

        public IPEndPoint RemoteEndPoint { get; }

        public NetConnectionStatus Status => VisibleStatus;

        /// <summary>
        /// The other side's hail: its Connect hail on the accepting side, its approval hail on the
        /// connecting side. The same message on every read, so reads go on from where they left.
        /// </summary>
        public NetIncomingMessage RemoteHailMessage { get; internal set; }

        /// <summary>Seconds, averaged over the pings answered.</summary>
        public float AverageRoundtripTime => (float)RoundtripTime;

        public void Approve(NetOutgoingMessage localHail) => Peer.Approve(this, localHail);

        public void Disconnect(string byeMessage) => Peer.Disconnect(this, byeMessage);

        public override string ToString() => "[NetConnection to " + RemoteEndPoint + "]";

        internal class InFlight
        {
            internal byte[] Packet;
            internal double FirstSent;
            internal double LastSent;
            internal bool WasResent;
        }
    }
}
