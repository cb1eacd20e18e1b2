// Stand-in for Lidgren.Network (not the original library): a peer on one UDP socket, written from
// what 003 and its callers in 017 use. A background thread receives packets, runs the connection
// handshake, resends unacknowledged data and pings; the application reads what arrived through
// ReadMessage. It sends only to the addresses it is given: DiscoverLocalPeers sends no broadcast,
// but one packet to the address in LIDGREN_DISCOVERY_ADDRESS (default 127.0.0.1).
using System;
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Lidgren.Network
{
    /// <summary>
    /// Every packet begins with the application identifier, written as a string, and then a kind
    /// byte; packets with any other prefix are dropped. Connect, ConnectResponse and
    /// ConnectionEstablished form a handshake that Heartbeat resends every half second and abandons
    /// after five seconds. Data is cut into numbered chunks of up to 1200 bytes, with at most 256
    /// unacknowledged per connection, and each is resent after three round-trip times (0.1 s at
    /// least); the receiver joins the chunks in sequence order before queueing one Data message.
    /// The application's calls and the network thread work on the connection table under one lock,
    /// and incoming messages reach ReadMessage through a concurrent queue.
    /// </summary>
    public class NetPeer
    {
        internal const string DiscoveryAddressSetting = "LIDGREN_DISCOVERY_ADDRESS";

        /// <summary>Data is cut into chunks that fit one unfragmented datagram.</summary>
        private const int ChunkSize = 1200;
        /// <summary>At most this many chunks per connection wait for their acknowledgement.</summary>
        private const int Window = 256;
        private const double HandshakeResendSeconds = 0.5;
        private const double HandshakeTimeoutSeconds = 5;
        private const double PingSeconds = 1;
        private const double ConnectionTimeoutSeconds = 25;

        private readonly NetPeerConfiguration configuration;
        private readonly byte[] packetHeader;
        private readonly object sync = new object();
        private readonly Dictionary<IPEndPoint, NetConnection> connections = new Dictionary<IPEndPoint, NetConnection>();
        private readonly ConcurrentQueue<NetIncomingMessage> received = new ConcurrentQueue<NetIncomingMessage>();
        private readonly AutoResetEvent messageArrived = new AutoResetEvent(false);
        private Socket socket;
        private Thread networkThread;
        private volatile bool isRunning;

        public NetPeer(NetPeerConfiguration configuration)
        {
            this.configuration = configuration;
            var header = new NetOutgoingMessage(32);
            header.Write(configuration.AppIdentifier);
            packetHeader = header.ToArray();
        }

        /// <summary>
        /// A copy, so callers may enumerate it while the network thread changes the connections.
        /// </summary>
        public List<NetConnection> Connections
        {
            get
            {
                lock (sync)
                {
                    return connections.Values.ToList();
                }
            }
        }

        /// <summary>
        /// Binds the socket; throws SocketException when the port is taken.
        /// </summary>
        public void Start()
        {
            var newSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            try
            {
                newSocket.ReceiveBufferSize = 1 << 20;
                newSocket.SendBufferSize = 1 << 20;
                newSocket.Bind(new IPEndPoint(configuration.LocalAddress, configuration.Port));
            }
            catch
            {
                newSocket.Dispose();
                throw;
            }
            socket = newSocket;
            isRunning = true;
            networkThread = new Thread(Run) { IsBackground = true, Name = "Lidgren stand-in :" + configuration.Port };
            networkThread.Start();
        }

        public void DiscoverLocalPeers(int serverPort)
        {
            var setting = Environment.GetEnvironmentVariable(DiscoveryAddressSetting);
            var address = string.IsNullOrWhiteSpace(setting) ? IPAddress.Loopback : IPAddress.Parse(setting.Trim());
            Send(new IPEndPoint(address, serverPort), PacketKind.DiscoveryRequest, new byte[0]);
        }

        public void DiscoverKnownPeer(IPEndPoint endPoint) => Send(endPoint, PacketKind.DiscoveryRequest, new byte[0]);

        public void SendDiscoveryResponse(NetOutgoingMessage message, IPEndPoint recipient) =>
            Send(recipient, PacketKind.DiscoveryResponse, message?.ToArray() ?? new byte[0]);

        public void SendUnconnectedMessage(NetOutgoingMessage message, string host, int port) =>
            Send(new IPEndPoint(IPAddress.Parse(host), port), PacketKind.Unconnected, message.ToArray());

        public NetOutgoingMessage CreateMessage() => new NetOutgoingMessage(16);

        public NetOutgoingMessage CreateMessage(int initialCapacity) => new NetOutgoingMessage(Math.Max(0, initialCapacity));

        /// <summary>
        /// Starts a handshake with the hail as the first thing the other side reads; a connection
        /// that already exists to that endpoint is returned as it is.
        /// </summary>
        public NetConnection Connect(IPEndPoint remoteEndPoint, NetOutgoingMessage hailMessage)
        {
            var endPoint = new IPEndPoint(remoteEndPoint.Address, remoteEndPoint.Port);
            lock (sync)
            {
                if (connections.TryGetValue(endPoint, out var existing))
                {
                    return existing;
                }
                var connection = new NetConnection(this, endPoint) { LocalHail = hailMessage?.ToArray() ?? new byte[0] };
                connections[endPoint] = connection;
                var now = Now();
                connection.HandshakeStarted = now;
                connection.LastHandshakeSend = now;
                SetStatus(connection, NetConnectionStatus.InitiatedConnect, "Connecting");
                Send(endPoint, PacketKind.Connect, connection.LocalHail);
                return connection;
            }
        }

        /// <summary>
        /// Reliable and ordered whatever the method: the only one the callers use.
        /// </summary>
        public void SendMessage(NetOutgoingMessage message, NetConnection recipient, NetDeliveryMethod method)
        {
            var data = message.ToArray();
            lock (sync)
            {
                Queue(recipient, data);
            }
        }

        /// <summary>
        /// One ordered stream per connection, so the sequence channel changes nothing.
        /// </summary>
        public void SendMessage(NetOutgoingMessage message, List<NetConnection> recipients, NetDeliveryMethod method, int sequenceChannel)
        {
            var data = message.ToArray();
            lock (sync)
            {
                foreach (var recipient in recipients)
                {
                    Queue(recipient, data);
                }
            }
        }

        /// <summary>
        /// Returns the next message, or null when none has come (after waiting a millisecond at
        /// most, so polling loops do not spin). Reading a StatusChanged message makes its status the
        /// connection's Status.
        /// </summary>
        public NetIncomingMessage ReadMessage()
        {
            // Lidgren's ReadMessage returns null at once when nothing is queued; this stub first
            // waits up to a millisecond on messageArrived.
            if (!received.TryDequeue(out var message))
            {
                messageArrived.WaitOne(1);
                if (!received.TryDequeue(out message))
                {
                    return null;
                }
            }
            if (message.MessageType == NetIncomingMessageType.StatusChanged)
            {
                message.SenderConnection.VisibleStatus = message.ReportedStatus;
            }
            return message;
        }

        /// <summary>
        /// Messages own their buffers and are collected when dropped, so there is nothing to give
        /// back.
        /// </summary>
        public void Recycle(NetIncomingMessage message)
        {
        }

        /// <summary>
        /// Packets go out as soon as they are queued (or as the window opens), so nothing is held.
        /// </summary>
        public void FlushSendQueue()
        {
        }

        public void Shutdown(string byeMessage)
        {
            lock (sync)
            {
                foreach (var connection in connections.Values)
                {
                    Send(connection.RemoteEndPoint, PacketKind.Disconnect, Reason(byeMessage));
                    connection.ActualStatus = NetConnectionStatus.Disconnected;
                    connection.VisibleStatus = NetConnectionStatus.Disconnected;
                }
                connections.Clear();
            }
            isRunning = false;
            networkThread?.Join(1000);
            socket?.Dispose();
        }

        internal void Approve(NetConnection connection, NetOutgoingMessage localHail)
        {
            lock (sync)
            {
                if (connection.ActualStatus == NetConnectionStatus.ReceivedInitiation
                    || connection.ActualStatus == NetConnectionStatus.RespondedAwaitingApproval)
                {
                    connection.LocalHail = localHail?.ToArray() ?? new byte[0];
                    var now = Now();
                    connection.HandshakeStarted = now;
                    connection.LastHandshakeSend = now;
                    SetStatus(connection, NetConnectionStatus.RespondedConnect, "Approved");
                    Send(connection.RemoteEndPoint, PacketKind.ConnectResponse, connection.LocalHail);
                }
            }
        }

        internal void Disconnect(NetConnection connection, string byeMessage)
        {
            lock (sync)
            {
                if (connection.ActualStatus != NetConnectionStatus.None && connection.ActualStatus != NetConnectionStatus.Disconnected)
                {
                    Drop(connection, byeMessage, true);
                }
            }
        }

        private void Run()
        {
            var buffer = new byte[65536];
            while (isRunning)
            {
                try
                {
                    if (socket.Poll(5000, SelectMode.SelectRead))
                    {
                        do
                        {
                            EndPoint sender = new IPEndPoint(IPAddress.Any, 0);
                            var length = socket.ReceiveFrom(buffer, ref sender);
                            Receive(buffer, length, (IPEndPoint)sender);
                        } while (isRunning && socket.Available > 0);
                    }
                }
                catch (SocketException)
                {
                    // A failed receive loses one datagram; resends cover it.
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                lock (sync)
                {
                    Heartbeat(Now());
                }
            }
        }

        private void Receive(byte[] buffer, int length, IPEndPoint sender)
        {
            // Packets of other applications (or other versions) are ignored.
            if (length <= packetHeader.Length || !buffer.AsSpan(0, packetHeader.Length).SequenceEqual(packetHeader))
            {
                return;
            }
            var kind = (PacketKind)buffer[packetHeader.Length];
            var body = buffer.AsSpan(packetHeader.Length + 1, length - packetHeader.Length - 1).ToArray();
            lock (sync)
            {
                connections.TryGetValue(sender, out var connection);
                if (connection != null)
                {
                    connection.LastHeard = Now();
                }
                switch (kind)
                {
                    case PacketKind.DiscoveryRequest:
                        Deliver(NetIncomingMessageType.DiscoveryRequest, sender, null, body);
                        break;
                    case PacketKind.DiscoveryResponse:
                        Deliver(NetIncomingMessageType.DiscoveryResponse, sender, null, body);
                        break;
                    case PacketKind.Unconnected:
                        Deliver(NetIncomingMessageType.UnconnectedData, sender, null, body);
                        break;
                    case PacketKind.Connect:
                        ReceiveConnect(sender, connection, body);
                        break;
                    case PacketKind.ConnectResponse:
                        ReceiveConnectResponse(connection, body);
                        break;
                    case PacketKind.ConnectionEstablished:
                        if (connection?.ActualStatus == NetConnectionStatus.RespondedConnect)
                        {
                            SetConnected(connection);
                        }
                        break;
                    case PacketKind.Data:
                        if (connection != null && body.Length >= 5)
                        {
                            ReceiveData(connection, BinaryPrimitives.ReadInt32LittleEndian(body), body[4] != 0, body.AsSpan(5).ToArray());
                        }
                        break;
                    case PacketKind.Ack:
                        if (connection != null && body.Length >= 4)
                        {
                            ReceiveAck(connection, BinaryPrimitives.ReadInt32LittleEndian(body));
                        }
                        break;
                    case PacketKind.Ping:
                        if (connection != null)
                        {
                            Send(sender, PacketKind.Pong, body);
                        }
                        break;
                    case PacketKind.Pong:
                        if (connection != null && body.Length >= 8)
                        {
                            var sample = Now() - BitConverter.Int64BitsToDouble(BinaryPrimitives.ReadInt64LittleEndian(body));
                            connection.RoundtripTime = connection.RoundtripTime == 0 ? sample : connection.RoundtripTime * 0.8 + sample * 0.2;
                        }
                        break;
                    case PacketKind.Disconnect:
                        if (connection != null)
                        {
                            var reason = new NetIncomingMessage(NetIncomingMessageType.Data, sender, null, body);
                            Drop(connection, body.Length > 0 ? reason.ReadString() : "Disconnected", false);
                        }
                        break;
                }
            }
        }

        private void ReceiveConnect(IPEndPoint sender, NetConnection connection, byte[] hail)
        {
            if (!configuration.AcceptIncomingConnections)
            {
                return;
            }
            if (connection != null)
            {
                switch (connection.ActualStatus)
                {
                    case NetConnectionStatus.InitiatedConnect:
                        // Both sides connected at once: this side answers the other's connect.
                        BeginAccepting(connection, hail);
                        break;
                    case NetConnectionStatus.RespondedConnect:
                    case NetConnectionStatus.Connected:
                        // The response was lost.
                        Send(sender, PacketKind.ConnectResponse, connection.LocalHail);
                        break;
                }
                return;
            }
            if (connections.Count >= configuration.MaximumConnections)
            {
                Send(sender, PacketKind.Disconnect, Reason("Server full"));
                return;
            }
            connection = new NetConnection(this, sender);
            connections[sender] = connection;
            BeginAccepting(connection, hail);
        }

        private void BeginAccepting(NetConnection connection, byte[] hail)
        {
            var sender = connection.RemoteEndPoint;
            connection.RemoteHailMessage = hail.Length > 0 ? new NetIncomingMessage(NetIncomingMessageType.Data, sender, connection, hail) : null;
            connection.HandshakeStarted = Now();
            connection.LastHeard = connection.HandshakeStarted;
            SetStatus(connection, NetConnectionStatus.ReceivedInitiation, "Connect received");
            if (configuration.IsMessageTypeEnabled(NetIncomingMessageType.ConnectionApproval))
            {
                SetStatus(connection, NetConnectionStatus.RespondedAwaitingApproval, "Awaiting approval");
                Deliver(NetIncomingMessageType.ConnectionApproval, sender, connection, hail);
            }
            else
            {
                connection.ActualStatus = NetConnectionStatus.RespondedAwaitingApproval;
                Approve(connection, null);
            }
        }

        private void ReceiveConnectResponse(NetConnection connection, byte[] hail)
        {
            if (connection == null)
            {
                return;
            }
            switch (connection.ActualStatus)
            {
                case NetConnectionStatus.InitiatedConnect:
                    connection.RemoteHailMessage = hail.Length > 0
                        ? new NetIncomingMessage(NetIncomingMessageType.Data, connection.RemoteEndPoint, connection, hail)
                        : null;
                    Send(connection.RemoteEndPoint, PacketKind.ConnectionEstablished, new byte[0]);
                    SetConnected(connection);
                    break;
                case NetConnectionStatus.RespondedConnect:
                    // Both sides connected at once and both approved.
                    Send(connection.RemoteEndPoint, PacketKind.ConnectionEstablished, new byte[0]);
                    SetConnected(connection);
                    break;
                case NetConnectionStatus.Connected:
                    Send(connection.RemoteEndPoint, PacketKind.ConnectionEstablished, new byte[0]);
                    break;
            }
        }

        private void SetConnected(NetConnection connection)
        {
            var now = Now();
            connection.LastHeard = now;
            connection.LastPing = now;
            SetStatus(connection, NetConnectionStatus.Connected, "Connected");
            Pump(connection, now);
        }

        private void ReceiveData(NetConnection connection, int sequence, bool isLast, byte[] chunk)
        {
            // Data can only come once the other side has its response, so the handshake is done
            // even if the ConnectionEstablished packet was lost.
            if (connection.ActualStatus == NetConnectionStatus.RespondedConnect)
            {
                SetConnected(connection);
            }
            if (connection.ActualStatus != NetConnectionStatus.Connected)
            {
                return;
            }
            var ack = new byte[4];
            BinaryPrimitives.WriteInt32LittleEndian(ack, sequence);
            Send(connection.RemoteEndPoint, PacketKind.Ack, ack);
            if (sequence < connection.NextExpectedSequence || connection.OutOfOrder.ContainsKey(sequence))
            {
                return;
            }
            connection.OutOfOrder[sequence] = new KeyValuePair<bool, byte[]>(isLast, chunk);
            while (connection.OutOfOrder.Remove(connection.NextExpectedSequence, out var next))
            {
                connection.NextExpectedSequence++;
                connection.Assembling.Write(next.Value, 0, next.Value.Length);
                if (next.Key)
                {
                    var data = connection.Assembling.ToArray();
                    connection.Assembling.SetLength(0);
                    Deliver(NetIncomingMessageType.Data, connection.RemoteEndPoint, connection, data);
                }
            }
        }

        private void ReceiveAck(NetConnection connection, int sequence)
        {
            if (connection.Unacknowledged.Remove(sequence, out var inFlight) && !inFlight.WasResent)
            {
                var sample = Now() - inFlight.FirstSent;
                connection.RoundtripTime = connection.RoundtripTime == 0 ? sample : connection.RoundtripTime * 0.8 + sample * 0.2;
            }
            Pump(connection, Now());
        }

        /// <summary>
        /// Cuts the data into numbered chunks; the last one is flagged so the receiver knows where
        /// the message ends.
        /// </summary>
        private void Queue(NetConnection connection, byte[] data)
        {
            if (connection.ActualStatus == NetConnectionStatus.Disconnected)
            {
                return;
            }
            var offset = 0;
            do
            {
                var count = Math.Min(ChunkSize, data.Length - offset);
                var body = new byte[5 + count];
                BinaryPrimitives.WriteInt32LittleEndian(body, connection.NextSendSequence);
                body[4] = (byte)(offset + count == data.Length ? 1 : 0);
                Array.Copy(data, offset, body, 5, count);
                connection.Waiting.Enqueue(new KeyValuePair<int, byte[]>(connection.NextSendSequence, Packet(PacketKind.Data, body)));
                connection.NextSendSequence++;
                offset += count;
            } while (offset < data.Length);
            Pump(connection, Now());
        }

        private void Pump(NetConnection connection, double now)
        {
            if (connection.ActualStatus != NetConnectionStatus.Connected)
            {
                return;
            }
            while (connection.Unacknowledged.Count < Window && connection.Waiting.Count > 0)
            {
                var next = connection.Waiting.Dequeue();
                connection.Unacknowledged[next.Key] = new NetConnection.InFlight { Packet = next.Value, FirstSent = now, LastSent = now };
                SendPacket(connection.RemoteEndPoint, next.Value);
            }
        }

        private void Heartbeat(double now)
        {
            foreach (var connection in connections.Values.ToList())
            {
                switch (connection.ActualStatus)
                {
                    case NetConnectionStatus.InitiatedConnect:
                        if (now - connection.HandshakeStarted > HandshakeTimeoutSeconds)
                        {
                            Drop(connection, "Failed to establish connection - no response from remote host", false);
                        }
                        else if (now - connection.LastHandshakeSend >= HandshakeResendSeconds)
                        {
                            connection.LastHandshakeSend = now;
                            Send(connection.RemoteEndPoint, PacketKind.Connect, connection.LocalHail);
                        }
                        break;
                    case NetConnectionStatus.ReceivedInitiation:
                    case NetConnectionStatus.RespondedAwaitingApproval:
                        if (now - connection.HandshakeStarted > HandshakeTimeoutSeconds)
                        {
                            Drop(connection, "Not approved in time", true);
                        }
                        break;
                    case NetConnectionStatus.RespondedConnect:
                        if (now - connection.HandshakeStarted > HandshakeTimeoutSeconds)
                        {
                            Drop(connection, "Failed to establish connection - no confirmation", true);
                        }
                        else if (now - connection.LastHandshakeSend >= HandshakeResendSeconds)
                        {
                            connection.LastHandshakeSend = now;
                            Send(connection.RemoteEndPoint, PacketKind.ConnectResponse, connection.LocalHail);
                        }
                        break;
                    case NetConnectionStatus.Connected:
                        if (now - connection.LastHeard > ConnectionTimeoutSeconds)
                        {
                            Drop(connection, "Connection timed out", false);
                            break;
                        }
                        var resendAfter = Math.Max(0.1, connection.RoundtripTime * 3);
                        foreach (var inFlight in connection.Unacknowledged.Values)
                        {
                            if (now - inFlight.LastSent >= resendAfter)
                            {
                                inFlight.LastSent = now;
                                inFlight.WasResent = true;
                                SendPacket(connection.RemoteEndPoint, inFlight.Packet);
                            }
                        }
                        Pump(connection, now);
                        if (now - connection.LastPing >= PingSeconds)
                        {
                            connection.LastPing = now;
                            var stamp = new byte[8];
                            BinaryPrimitives.WriteInt64LittleEndian(stamp, BitConverter.DoubleToInt64Bits(now));
                            Send(connection.RemoteEndPoint, PacketKind.Ping, stamp);
                        }
                        break;
                }
            }
        }

        private void Drop(NetConnection connection, string reason, bool tellRemote)
        {
            if (tellRemote)
            {
                Send(connection.RemoteEndPoint, PacketKind.Disconnect, Reason(reason));
            }
            if (connections.TryGetValue(connection.RemoteEndPoint, out var current) && current == connection)
            {
                connections.Remove(connection.RemoteEndPoint);
            }
            SetStatus(connection, NetConnectionStatus.Disconnected, reason);
        }

        private void SetStatus(NetConnection connection, NetConnectionStatus status, string reason)
        {
            connection.ActualStatus = status;
            if (configuration.IsMessageTypeEnabled(NetIncomingMessageType.StatusChanged))
            {
                var body = new NetOutgoingMessage(16);
                body.Write((byte)status);
                body.Write(reason);
                received.Enqueue(new NetIncomingMessage(NetIncomingMessageType.StatusChanged, connection.RemoteEndPoint, connection, body.ToArray(), status));
                messageArrived.Set();
            }
            else
            {
                connection.VisibleStatus = status;
            }
        }

        private void Deliver(NetIncomingMessageType type, IPEndPoint sender, NetConnection connection, byte[] data)
        {
            if (configuration.IsMessageTypeEnabled(type))
            {
                received.Enqueue(new NetIncomingMessage(type, sender, connection, data));
                messageArrived.Set();
            }
        }

        private static byte[] Reason(string reason)
        {
            var message = new NetOutgoingMessage(16);
            message.Write(reason);
            return message.ToArray();
        }

        private byte[] Packet(PacketKind kind, byte[] body)
        {
            var packet = new byte[packetHeader.Length + 1 + body.Length];
            Array.Copy(packetHeader, packet, packetHeader.Length);
            packet[packetHeader.Length] = (byte)kind;
            Array.Copy(body, 0, packet, packetHeader.Length + 1, body.Length);
            return packet;
        }

        private void Send(IPEndPoint recipient, PacketKind kind, byte[] body) => SendPacket(recipient, Packet(kind, body));

        private void SendPacket(IPEndPoint recipient, byte[] packet)
        {
            try
            {
                socket?.SendTo(packet, recipient);
            }
            catch (SocketException)
            {
                // UDP gives no promise: a packet that cannot leave (no route, no broadcast
                // permission) is lost like any other, and resends or timeouts deal with it.
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private static double Now() => Stopwatch.GetTimestamp() / (double)Stopwatch.Frequency;
    }
}
