/*
 * Runs a direct peer-to-peer game mesh: each participant opens its own game peer, connects to
 * every remote peer the lobby lists, and then exchanges raw byte payloads with them. SetupServer
 * must run first. It creates the peer and starts a message loop (StartServer, RunServer,
 * ProcessServerMessages) as a task on the supplied scheduler. The caller then invokes
 * UpdateConnectivity repeatedly with elapsed seconds. That method sends heartbeats, discovers one
 * peer at a time on a one-second timer, and applies endpoint corrections that the message loop has
 * stored in the concurrent dictionaries. When a client cannot discover a peer, it asks the host
 * for that peer's public endpoint. The host answers and tells the unreachable peer to send NAT
 * punch packets back, deferring the instruction until that peer is connected.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Models.Network;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.GameNetwork;
using Fentato.Dwergheim.Shared.Network;

namespace Fentato.Dwergheim.Server
{
    /// <summary>
    /// Server transport implementation specific to a client hosting a game. This implementation is specific to what Dwergheim needs, and not generally reusable.
    /// Peer to peer networking configured in such a way that the network communication bottleneck may be eased. Clients connect to each other directly, and no relay
    /// server is required.
    /// Host is also special here as they have extra responsibility with respect to networking. The code is split in 3 regions:
    /// * Common, used by host and clients both.
    /// * Host specific, logic that only applies to the host.
    /// * Client specific, logic that only applies to the clients.
    /// </summary>
    public class PeerToPeerNetworker : PeerToPeerNetworking
    {
        /// <summary>
        /// Number of discovery rounds a client spends on one peer. Each eligible UpdateConnectivity
        /// tick that finds discoveringPeer still set increments failedToDiscoverPeerCount. When the
        /// count reaches this value, the peer is moved to failedToDiscoverPeers and the count
        /// resets to zero.
        /// </summary>
        internal const int MaxLocalDiscoveryAttempts = 2;
        /// <summary>
        /// Seconds without a broadcast before UpdateHeartbeat sends a one-byte Heartbeat command to
        /// every connection.
        /// </summary>
        internal const float HeartbeatDuration = 9f;
        private readonly int port;
        private readonly TaskScheduler scheduler;
        private readonly NetworkCreating networkMaker;
        private readonly LobbyNetworking lobbyNetworking;
        /// <summary>
        /// Established connections keyed by peer id plus the endpoint the connection came from.
        /// Entries are added in AddConnection, removed in RemoveConnection and cleared in Shutdown.
        /// Lookups by id or by endpoint scan the whole dictionary.
        /// </summary>
        private readonly ConcurrentDictionary<PeerIdentity, NetworkConnecting> connections;
        /// <summary>
        /// Game payloads that arrived while DataReceiver was null. They are handed over in arrival
        /// order as soon as a receiver is assigned.
        /// </summary>
        private readonly ConcurrentQueue<ReceivedData> receivedDataBuffer;
        /// <summary>
        /// Length of each of the three pauses Shutdown makes. With the default of 75 ms, Shutdown
        /// blocks the caller for 225 ms in total.
        /// </summary>
        private readonly int connectivityWaitDurationInMilliseconds;
        private DataReceiving _dataReceiver;
        /// <summary>
        /// Serialises the receiver swap and buffer drain in the DataReceiver setter against
        /// ReceiveData on the message loop. Without it, a payload could be enqueued just after the
        /// drain finished and then sit in the buffer undelivered, or be delivered ahead of older
        /// buffered data.
        /// </summary>
        private readonly object receiveLock = new object();
        private NetworkPeering server;
        private Task serverThread;
        /// <summary>
        /// Seconds since the last discovery action. Code that wants discovery to run on the very
        /// next UpdateConnectivity call sets it to 1.
        /// </summary>
        private float discoverTimer;
        private float heartbeatTimer;
        /// <summary>
        /// Non-null while a discovery response or connect attempt is outstanding.
        /// UpdateConnectivity starts no new discovery until AddConnection or RemoveConnection
        /// clears it.
        /// </summary>
        private IPEndPoint connectingToEndpoint;
        /// <summary>
        /// Id of the peer most recently sent a discovery request. It is cleared when that peer's
        /// discovery response arrives, or when the peer is given up on.
        /// </summary>
        private string discoveringPeer;
        private bool wasShutdownRequested;
        private int failedToDiscoverPeerCount;
        /// <summary>
        /// Peer ids a client stopped trying to discover. Discovery skips them until
        /// SendRequestForPublicEndpointsToHost sends them to the host and clears the list.
        /// </summary>
        private readonly List<string> failedToDiscoverPeers = new List<string>();
        /// <summary>
        /// Client side: endpoints the host reported for peers, keyed by peer id, with the latest
        /// report winning. Filled on the message loop and applied to the lobby list by
        /// UpdateRemotePeerIdentities.
        /// </summary>
        private readonly ConcurrentDictionary<string, PeerIdentityState> updatedIdentities = new ConcurrentDictionary<string, PeerIdentityState>();
        /// <summary>
        /// Host side: for each punch target identity, the ids of peers that still have to be told
        /// to punch toward it. Those peers were not connected to the host when the request arrived,
        /// so the instruction is sent when they connect.
        /// </summary>
        private readonly Dictionary<PeerIdentity, List<string>> delayedSendDoNatPunches = new Dictionary<PeerIdentity, List<string>>();
        /// <summary>
        /// Client side: endpoints the host told this peer to punch toward, keyed by peer id.
        /// UpdateNatPunches re-sends to each one on every update until a connection with that id
        /// exists.
        /// </summary>
        private readonly ConcurrentDictionary<string, PeerIdentityState> natPunchDestinations = new ConcurrentDictionary<string, PeerIdentityState>();
        /// <summary>
        /// Host side: the source port the host actually saw on a client's unconnected packet, kept
        /// only when it differs from the port the lobby recorded for that client.
        /// </summary>
        private readonly ConcurrentDictionary<string, int> updatedPorts = new ConcurrentDictionary<string, int>();

        /// <summary>
        /// Assigning a non-null receiver first flushes every buffered payload into it under
        /// receiveLock. As a result, data that ReceiveData delivers later can never overtake older
        /// buffered data. Assigning null makes later payloads buffer again.
        /// </summary>
        public DataReceiving DataReceiver
        {
            get => _dataReceiver;
            set
            {
                lock (receiveLock)
                {
                    _dataReceiver = value;
                    if (_dataReceiver != null)
                    {
                        while (receivedDataBuffer.TryDequeue(out var receivedData))
                        {
                            _dataReceiver.ReceiveData(receivedData.Data, receivedData.SenderId);
                        }
                    }
                }
            }
        }

        public bool IsHost { get; private set; }

        /// <summary>
        /// IsLocal is always false here, so this is simply the number of remote peers the lobby
        /// lists.
        /// </summary>
        public int PeerCount => IsLocal ? 0 : RemotePeerIds.Count;

        public string LocalPeerId { get; private set; }

        public IReadOnlyCollection<string> RemotePeerIds => lobbyNetworking.RemotePeerIdentities.PeerIds;

        /// <summary>
        /// True when there are at least as many connections as lobby peers and every connection
        /// reports Connected. With no peers and no connections it is also true. Example: 3 lobby
        /// peers and 2 connections gives false. Only counts are compared, not which ids are
        /// connected.
        /// </summary>
        public bool IsNetworkFullyConnected =>
            connections.Count >= RemotePeerIds.Count && (connections.Count == 0 || connections.All(c => c.Value.Status == NetworkConnectionStatus.Connected));

        public bool IsLocal => false;

        public bool IsNetworkGame => true;

        public string HostIpAddress => lobbyNetworking.HostPeerIpAddress;

        public bool IsClientCloudGame { get; private set; }

        /// <summary>
        /// Captures the lobby's local id once. No network peer exists until SetupServer is called,
        /// and the send methods and UpdateConnectivity use that peer.
        /// </summary>
        public PeerToPeerNetworker(TaskScheduler scheduler, NetworkCreating networkMaker, LobbyNetworking lobbyNetworking, bool isHost, bool isClientCloudGame, int port,
            int connectivityWaitDurationInMilliseconds = 75)
        {
            LocalPeerId = lobbyNetworking.LocalPeerId;
            this.scheduler = scheduler;
            this.networkMaker = networkMaker;
            this.lobbyNetworking = lobbyNetworking;
            this.port = port;
            this.connectivityWaitDurationInMilliseconds = connectivityWaitDurationInMilliseconds;
            IsHost = isHost;
            IsClientCloudGame = isClientCloudGame;
            connections = new ConcurrentDictionary<PeerIdentity, NetworkConnecting>();
            receivedDataBuffer = new ConcurrentQueue<ReceivedData>();
        }

        /// <summary>
        /// Perform the first of two main steps required to discover peers. Create a server for the client and have
        /// it start receiving data. This is required as the server will then be responsible for data receiving and
        /// will establish direct client-to-client connections without using a third-party. While this is
        /// fundamentally a peer for client-to-server and client-to-client connectivity, it uses a
        /// server to receive the data.
        /// </summary>
        public void SetupServer()
        {
            // The same port number is also the destination SendUnconnectedPacketToHost uses when
            // addressing the host.
            server = networkMaker.CreateGamePeer(port);

            // StartServer loops until shutdown, so this task stays busy on the supplied scheduler
            // for the peer's lifetime.
            serverThread = Task.Factory.StartNew(() =>
            {
                StartServer();
            }, CancellationToken.None, TaskCreationOptions.None, scheduler);

            // Starting at the one-second threshold makes the first UpdateConnectivity call act
            // without waiting.
            discoverTimer = 1;
        }

        /// <summary>
        /// Perform the second of two main steps required to discover peers. This is required as the server will then
        /// be responsible for data receiving and will establish direct client-to-client connections without using a
        /// third-party. While this is fundamentally a peer for client-to-server and client-to-client
        /// connectivity, it uses a server to receive the data.
        /// </summary>
        public void UpdateConnectivity(float deltaSeconds)
        {
            // The lobby is updated first, so RemotePeerIds and PeersToConnectTo are current for
            // the discovery checks below.
            lobbyNetworking.UpdateInGame();
            UpdateHeartbeat(deltaSeconds);

            // Client-to-client network updates
            if (IsHost)
            {
                // Corrections are applied before the discovery step below reads PeersToConnectTo,
                // so a peer is discovered at its corrected endpoint in the same call.
                if (updatedPorts.Count > 0)
                {
                    UpdatePortsOnHost();
                }
            }
            else
            {
                // Host-supplied endpoints replace the lobby entries before discovery picks its
                // next target.
                if (updatedIdentities.Count > 0)
                {
                    UpdateRemotePeerIdentities();
                }
                // Punch packets are re-sent on every call while any requested destination is still
                // unconnected.
                if (natPunchDestinations.Count > 0)
                {
                    UpdateNatPunches();
                }
            }

            // Client-to-server network updates
            if (wasShutdownRequested || IsNetworkFullyConnected)
            {
            }
            else
            {
                // Discovery is gated three ways: nothing may be in flight, at least a second must
                // have passed since the last attempt, and fewer connections than lobby peers must
                // exist.
                discoverTimer += deltaSeconds;
                if (connectingToEndpoint == null && discoverTimer >= 1 && connections.Count < RemotePeerIds.Count)
                {
                    // A client must be connected to the host before it discovers other peers. The
                    // host counts as always connected.
                    if (IsConnectedToHost())
                    {
                        var remotePeers = lobbyNetworking.RemotePeerIdentities.PeersToConnectTo;
                        PeerIdentity remotePeerIdentity = null;
                        // Retry path: the previous target is still set, so no discovery response
                        // has come back from it since the request.
                        if (!IsHost && discoveringPeer != null)
                        {
                            failedToDiscoverPeerCount++;
                            if (failedToDiscoverPeerCount >= MaxLocalDiscoveryAttempts)
                            {
                                // Once the retry limit is reached, the peer is excluded from
                                // normal discovery and later reported to the host as unreachable.
                                failedToDiscoverPeers.Add(discoveringPeer);
                                discoveringPeer = null;
                                failedToDiscoverPeerCount = 0;
                            }
                            else
                            {
                                remotePeerIdentity =
                                    remotePeers.FirstOrDefault(identity => identity.Id == discoveringPeer);
                            }
                        }

                        if (remotePeerIdentity == null)
                        {
                            // Otherwise, pick the first lobby peer that has not failed and has no
                            // connection under its id yet.
                            remotePeerIdentity = remotePeers.FirstOrDefault(identity =>
                                !failedToDiscoverPeers.Contains(identity.Id) &&
                                connections
                                    .Keys
                                    .FirstOrDefault(id => id.Id == identity.Id) == null);
                        }

                        if (remotePeerIdentity != null)
                        {
                            // discoverTimer is reset here, so the next attempt waits at least
                            // another second unless a connection event sets it back to 1.
                            Log.Trace("     Peer:- Discovering peer: " + remotePeerIdentity.EndPoint.Address.ToString().SanitiseForLogging());
                            discoverTimer = 0;
                            discoveringPeer = remotePeerIdentity.Id;
                            server?.DiscoverKnownPeer(remotePeerIdentity.EndPoint);
                        }
                        else if (failedToDiscoverPeers.Count > 0 && !IsHost)
                        {
                            SendRequestForPublicEndpointsToHost();
                        }
                    }
                    else
                    {
                        // Until the host connection exists, the client sends the host one
                        // unconnected packet per second.
                        discoverTimer = 0;
                        SendUnconnectedPacketToHost();
                    }
                }
            }

            // A quick client validation when not in Lobby
            if (!IsHost && RemotePeerIds.Count == 0 && !wasShutdownRequested)
            {
                // Due to a packet loss when sending Lobby Identities to peers, a client may become isolated pre-game.
                // When the disconnect message does not arrive, or the host fails to disconnect the remote peer,
                // make sure we're not in an isolated state.
                // This is a low cost check, as peers are very ready and in the networking subsystem.
                DataReceiver?.HostDisconnected();
                // Dropping the receiver after notifying it means HostDisconnected fires only once,
                // and any later data is buffered rather than delivered.
                DataReceiver = null;
            }
        }

        private void UpdateHeartbeat(float deltaSeconds)
        {
            // The timer is reset only by SendDataToAllConnected. Sends to single peers or subsets
            // do not postpone the heartbeat.
            heartbeatTimer += deltaSeconds;
            if (heartbeatTimer >= HeartbeatDuration)
            {
                // The command is sent through the broadcast path, which also resets
                // heartbeatTimer, even when there are no connections to send to.
                SendDataToAllConnected(new byte[] {(byte) NetCommandId.Heartbeat});
            }
        }

        /// <summary>
        /// Host side: applies the ports recorded by HandleUnconnectedDataOnHost to the lobby's
        /// connection list, keeping each entry's address and id. Ids no longer in the lobby are
        /// skipped. The whole dictionary is cleared afterwards.
        /// </summary>
        private void UpdatePortsOnHost()
        {
            Log.Trace("XX   UpdatePortsOnHost");
            var remoteIdentities = lobbyNetworking.RemotePeerIdentities;
            foreach (var updatedPort in updatedPorts)
            {
                var peerId = updatedPort.Key;
                var newPort = updatedPort.Value;
                if (remoteIdentities.PeerIds.Contains(peerId))
                {
                    // The entry is replaced with a new PeerIdentity rather than mutated, so the
                    // list holds the corrected endpoint at the same index.
                    var peersToConnectToIndex =
                        remoteIdentities.PeersToConnectTo.FindIndex(identity => identity.Id == peerId);
                    if (peersToConnectToIndex != -1)
                    {
                        var currentPeerIdentity = remoteIdentities.PeersToConnectTo[peersToConnectToIndex];
                        var newPeerIdentity = new PeerIdentity(peerId,
                            new IPEndPoint(currentPeerIdentity.EndPoint.Address, newPort));
                        Log.Trace("XX   Replacing port for peer: " + peerId.SanitiseForLogging());
                        Log.Trace("XX   Address: " + currentPeerIdentity.EndPoint.Address.ToString().SanitiseForLogging());
                        Log.Trace(
                            $"XX   From: {currentPeerIdentity.EndPoint.Port} To: {newPort}");
                        remoteIdentities.PeersToConnectTo[peersToConnectToIndex] = newPeerIdentity;
                    }
                }
            }

            updatedPorts.Clear();
        }

        /// <summary>
        /// Client side: identities that already have a connection are removed first. An unconnected
        /// packet is then sent to each remaining destination from this peer's own port. The
        /// receiving client does not read the content, because clients ignore unconnected data in
        /// ProcessServerMessages.
        /// </summary>
        private void UpdateNatPunches()
        {
            Log.Trace("XX   UpdateNatPunches");
            foreach (var connection in connections.Keys)
            {
                natPunchDestinations.TryRemove(connection.Id, out _);
            }

            foreach (var destination in natPunchDestinations.Values)
            {
                var message = server.CreateMessage();
                message.Write(127);
                Log.Trace("XX   Sending NAT punch to: " + destination.IpAddress.SanitiseForLogging() + ":" + destination.Port);
                server.SendUnconnectedMessage(message, destination.IpAddress, destination.Port);
            }
        }

        /// <summary>
        /// The host connection is found by matching its address against the lobby's host address.
        /// The message is the RequestPublicIdentities command byte followed by the serialized list
        /// of failed ids. The list is cleared only when the message is sent, which makes those
        /// peers eligible for discovery again.
        /// </summary>
        private void SendRequestForPublicEndpointsToHost()
        {
            Log.Trace("XX   SendRequestForPublicEndpointsToHost");
            var hostConnection = connections.FirstOrDefault(peerIdentity =>
                peerIdentity.Key.EndPoint.Address.ToString() == lobbyNetworking.HostPeerIpAddress).Value;
            if (hostConnection != null)
            {
                var peerIdList = new PeerIdList();
                peerIdList.PeerIds.AddRange(failedToDiscoverPeers);
                var bytes = SimpleSerializer.Serialize(peerIdList);
                // The capacity is the payload length plus one for the leading command byte.
                var message = server.CreateMessage(bytes.Length + 1);
                message.Write((byte) NetCommandId.RequestPublicIdentities);
                message.Write(bytes);
                Log.Trace("XX   Requesting: " + string.Join(", ", peerIdList.PeerIds.Select(s => s.SanitiseForLogging())));
                server.SendMessage(message, hostConnection);
                failedToDiscoverPeers.Clear();
            }
        }

        /// <summary>
        /// The primary method by which the rest of the application puts data on the network (in this implementation)
        /// </summary>
        /// <param name="data">a byte array of the data to send</param>
        public void SendData(byte[] data)
        {
            // Sends are dropped with a trace, not queued, until every lobby peer is connected.
            if (IsNetworkFullyConnected)
            {
                SendDataToAllConnected(data);
            }
            else
            {
                Log.Trace("XX   Attempted to SendData while not fully connected");
            }
        }

        /// <summary>
        /// Builds one message and sends it to every current connection at once. The heartbeat timer
        /// is reset here because any broadcast also tells the peers this side is alive.
        /// </summary>
        private void SendDataToAllConnected(byte[] data)
        {
            if (connections.Count > 0)
            {
                var message = server.CreateMessage(data.Length);
                message.Write(data);
                server.SendMessage(message, connections.Values.ToList());
            }

            heartbeatTimer = 0;
        }

        public void SendDataToPeer(string peerId, byte[] data)
        {
            if (IsNetworkFullyConnected)
            {
                // The peer is found by id with a linear scan. If no connection has that id,
                // nothing is sent and a trace is logged.
                var peerConnection = connections.FirstOrDefault(x => x.Key.Id == peerId).Value;
                if (peerConnection != null)
                {
                    var message = server.CreateMessage(data.Length);
                    message.Write(data);
                    server.SendMessage(message, peerConnection);
                }
                else
                {
                    Log.Trace("XX   Attempted to SendData to not-connected peer");
                    Log.Trace("XX   peerId: " + peerId.SanitiseForLogging());
                }
            }
            else
            {
                Log.Trace("XX   Attempted to SendDataToPeer while not fully connected");
            }
        }

        public void SendDataToPeers(IEnumerable<string> peerIds, byte[] data)
        {
            if (IsNetworkFullyConnected)
            {
                // Only connections whose id appears in peerIds are selected. peerIds is enumerated
                // again for the count check below, so it is read more than once.
                var destinationPeers = connections
                    .Where(peerIdentity => peerIds.Contains(peerIdentity.Key.Id))
                    .Select(kv => kv.Value)
                    .ToList();
                if (destinationPeers.Count > 0)
                {
                    var message = server.CreateMessage(data.Length);
                    message.Write(data);
                    server.SendMessage(message, destinationPeers);
                }

                // A mismatch traces the requested ids. Duplicate ids in peerIds also cause a
                // mismatch. Unlike SendDataToPeer, nothing is logged when the network is not fully
                // connected.
                if (peerIds.Count() != destinationPeers.Count)
                {
                    Log.Trace("XX   Attempted to SendDataToPeers to not-connected peer(s)");
                    Log.Trace("XX   peerIds: " + string.Join(", ", peerIds.Select(s => s.SanitiseForLogging())));
                    Log.Trace($"XX   Expected: {peerIds.Count()} Actual: {destinationPeers.Count}");
                }
            }
        }

        /// <summary>
        /// Returns each connection's average round-trip time as the connection reports it, keyed by
        /// peer id.
        /// </summary>
        public Dictionary<string, float> PeerRoundTripTimes()
        {
            var result = new Dictionary<string, float>();
            foreach (var connection in connections)
            {
                var x = connection.Value;
                result.Add(connection.Key.Id, x.AverageRoundtripTime);
            }

            return result;
        }

        /// <summary>
        /// Called by the application when it is closing. Performs cleanup to shutdown the server, stop threads and other resources.
        /// </summary>
        public void Shutdown()
        {
            // The flag is set first so that the message loop and UpdateConnectivity stop acting on
            // the network during the teardown.
            wasShutdownRequested = true;
            lobbyNetworking.Shutdown();
            foreach (var connection in connections.Values)
            {
                connection.Disconnect("Exiting");
            }

            // Connection records and deferred punch instructions are discarded straight after the
            // disconnect requests. No later status change can add them back to this instance's
            // bookkeeping, because the loop checks the flag.
            connections.Clear();
            delayedSendDoNatPunches.Clear();

            Thread.Sleep(connectivityWaitDurationInMilliseconds);
            server?.Shutdown("Exiting");
            Thread.Sleep(connectivityWaitDurationInMilliseconds);
            // Clearing the reference also ends RunServer's loop condition, and turns every later
            // server?. call into a no-op.
            server = null;
            Thread.Sleep(connectivityWaitDurationInMilliseconds);
        }

        private void StartServer()
        {
            // If the peer cannot start, the task ends here and no messages are ever processed.
            if (TryStartServer())
            {
                RunServer();
            }
        }

        /// <summary>
        /// A SocketException during Start, for example a port already in use, leaves server null
        /// and returns false. Calls that use server?. then do nothing instead of throwing.
        /// </summary>
        private bool TryStartServer()
        {
            try
            {
                server.Start();
            }
            catch (SocketException)
            {
                // If the discovery port is in use, lobby will need to be retried
                server = null;
                return false;
            }

            return true;
        }

        private void RunServer()
        {
            // Polls for messages continuously until the server reference is dropped or shutdown is
            // requested.
            while (server != null && !wasShutdownRequested)
            {
                ProcessServerMessages();
            }
        }

        private bool IsConnectedToHost()
        {
            if (IsHost) {return true;}
            // The client counts as connected to the host when any connection's address string
            // equals the host address. The port is not checked.
            return connections.Count > 0 && connections.Keys.Select(peerIdentity => peerIdentity.EndPoint.Address.ToString()).Contains(lobbyNetworking.HostPeerIpAddress);
        }

        /// <summary>
        /// The packet carries LocalPeerId. The host compares its source port with the lobby record
        /// in HandleUnconnectedDataOnHost, so this packet is how a translated port reaches the
        /// host.
        /// </summary>
        private void SendUnconnectedPacketToHost()
        {
            Log.Trace("     Peer:- Client sending unconnected data to host at: " + lobbyNetworking.HostPeerIpAddress);
            var message = server?.CreateMessage(1);
            // If the server failed to start or has been shut down, there is nothing to send with.
            if (message == null) return;
            message.Write(LocalPeerId);
            server.SendUnconnectedMessage(message, lobbyNetworking.HostPeerIpAddress, port);
        }

        internal void ProcessServerMessages()
        {
            // Drains every message currently available, then returns to RunServer's loop. The loop
            // stops early once shutdown is requested.
            while (server?.ReadMessage() is { } message && !wasShutdownRequested)
            {
                Log.Trace("Peer:- MessageType: " + message.MessageType.ToString());
                switch (message.MessageType)
                {
                    case NetworkIncomingMessageType.UnconnectedData:
                        Log.Trace("Unconnected data from: " + message.SenderEndPoint.ToString().SanitiseForLogging());
                        // Clients ignore unconnected data, including the NAT punch packets other
                        // clients send them.
                        if (IsHost)
                        {
                            HandleUnconnectedDataOnHost(message);
                        }

                        break;
                    case NetworkIncomingMessageType.DiscoveryRequest:
                        // Although local loopback should be immediately accessible and we don't necessarily need to
                        // send a discovery response back, it keeps the logic for clients consistent
                        SendDiscoveryResponseTo(message.SenderEndPoint);
                        break;
                    // A discovery response carries the responder's peer id, which ConnectToNewPeer
                    // checks before connecting.
                    case NetworkIncomingMessageType.DiscoveryResponse:
                        ConnectToNewPeer(message);
                        break;
                    case NetworkIncomingMessageType.StatusChanged:
                        HandleStatusChange(message);
                        break;
                    case NetworkIncomingMessageType.Data:
                        ReceiveData(message);
                        break;
                    case NetworkIncomingMessageType.Error:
                        Log.Trace("    Peer:- Error: " + message.ReadString());
                        break;
                    case NetworkIncomingMessageType.WarningMessage:
                        Log.Trace("    Peer:- Warning: " + message.ReadString());
                        break;
                    case NetworkIncomingMessageType.ConnectionApproval:
                        break;
                    default:
                        Log.Trace("    Peer:- Unrecognized message type! (" + message.MessageType + ")");
                        break;
                }

                // Each message is returned to the peer after handling, unless the server has been
                // dropped meanwhile.
                server?.Recycle(message);
            }
        }

        /// <summary>
        /// Host side: the sender is matched against the lobby list by both peer id and address.
        /// When the source port differs from the recorded one, the new port is stored. Example: a
        /// client recorded at port 7777 sends from port 51000, so updatedPorts receives that id
        /// mapped to 51000. UpdatePortsOnHost applies it on the next update.
        /// </summary>
        private void HandleUnconnectedDataOnHost(NetworkIncomingMessaging message)
        {
            Log.Trace("XX   HandleUnconnectedDataOnHost");
            var senderAddress = message.SenderEndPoint.Address.ToString();
            var senderPort = message.SenderEndPoint.Port;
            var senderPeerId = message.ReadString();
            var peersToConnectTo = lobbyNetworking.RemotePeerIdentities.PeersToConnectTo;
            var discoveredPeerIdentity = peersToConnectTo.FirstOrDefault(identity =>
                identity.Id == senderPeerId &&
                identity.EndPoint.Address.ToString() == senderAddress);
            Log.Trace("XX   senderPeerId: " + senderPeerId.SanitiseForLogging());
            Log.Trace("XX   peersToConnectTo: ");
            foreach (var identity in peersToConnectTo)
            {
                Log.Trace("XX   id: " + identity.Id.SanitiseForLogging());
                Log.Trace("XX   Address: " + identity.EndPoint.Address.ToString().SanitiseForLogging());
                Log.Trace("XX   Port: " + identity.EndPoint.Port);
            }

            if (discoveredPeerIdentity != null && discoveredPeerIdentity.EndPoint.Port != senderPort)
            {
                Log.Trace("XX   Found port change");
                Log.Trace($"XX   Old: {discoveredPeerIdentity.EndPoint.Port} New: {senderPort}");
                updatedPorts.AddOrUpdate(senderPeerId, senderPort, (_, currentPort) => senderPort);
            }
        }

        private void SendDiscoveryResponseTo(IPEndPoint endPoint)
        {
            Log.Trace("    Peer:- Sending Discovery Response");
            // Answering counts as a connection in progress, which pauses this side's own discovery
            // until the other side connects or disconnects.
            connectingToEndpoint = endPoint;
            var message = server.CreateMessage();
            message.Write(LocalPeerId);
            server.SendDiscoveryResponse(message, endPoint);
        }

        private void ConnectToNewPeer(NetworkIncomingMessaging message)
        {
            // A discovery response from an address this peer is already connected to is ignored.
            if (!server.IsConnectedToAddress(message.SenderEndPoint))
            {
                try
                {
                    var remotePeerId = message.ReadString();
                    // Only peers the lobby lists are connected to. An unknown id is silently
                    // ignored.
                    if (RemotePeerIds.Contains(remotePeerId))
                    {
                        if (discoveringPeer == remotePeerId)
                        {
                            // The awaited target has answered, so the retry logic in
                            // UpdateConnectivity no longer counts it as pending.
                            discoveringPeer = null;
                        }

                        Log.Trace($"    Peer:- (ID: {LocalPeerId}) Attempting to connect to peer (ID: {remotePeerId.SanitiseForLogging()})");
                        ConnectTo(message.SenderEndPoint);
                    }
                }
                catch (Exception)
                {
                    // If a peer fails to give us a peer ID, ignore them. This may not be a game network.
                    Log.Trace("    Peer:- Unable to read peer id from client responding to discovery. Ignoring.");
                }
            }
        }

        /// <summary>
        /// Only three statuses change state here: awaiting approval, connected and disconnected.
        /// Any other status is only logged.
        /// </summary>
        private void HandleStatusChange(NetworkIncomingMessaging message)
        {
            var status = message.SenderConnection.Status;

            Log.Trace("    Peer:- Remote: " + message.SenderConnection.ToString().SanitiseForLogging());
            Log.Trace("    Peer:- Status change to: " + status.ToString());
            if (status == NetworkConnectionStatus.RespondedAwaitingApproval)
            {
                ApproveValidPeerConnection(message.SenderConnection);
            }
            else if (status == NetworkConnectionStatus.Connected)
            {
                AddConnection(message);
            }
            else if (status == NetworkConnectionStatus.Disconnected)
            {
                RemoveConnection(message.SenderEndPoint);
            }
        }

        /// <summary>
        /// Reads the whole payload and identifies the sender by exact address and port among the
        /// established connections. Unknown senders are dropped. The four control commands are
        /// consumed here and never reach DataReceiver. All other payloads go to the receiver, or
        /// into the buffer while no receiver is set.
        /// </summary>
        private void ReceiveData(NetworkIncomingMessaging message)
        {
            var senderData = message.ReadBytes(message.LengthBytes);
            var senderAddress = message.SenderEndPoint.Address.ToString();
            var senderPort = message.SenderEndPoint.Port;

            Log.Trace("    Peer:- Received Data Size: " + senderData.Length + " bytes");

            var kvp = connections.FirstOrDefault(pid =>
                pid.Key.EndPoint.Port == senderPort && pid.Key.EndPoint.Address.ToString() == senderAddress);
            if (kvp.Key == null)
            {
                Log.Trace("    Peer:- Received data from Unknown, ignored");
                return;
            }

            if (senderData.Length > 0 &&
                (senderData[0] == (byte) NetCommandId.RequestPublicIdentities ||
                 senderData[0] == (byte) NetCommandId.PublicIdentities
                 || senderData[0] == (byte) NetCommandId.DoNatPunch ||
                 senderData[0] == (byte) NetCommandId.Heartbeat))
            {
                var messageType = (NetCommandId) senderData[0];
                switch (messageType)
                {
                    case NetCommandId.RequestPublicIdentities:
                        if (!IsHost)
                        {
                            return;
                        }

                        // The list of ids this client could not discover follows the command byte.
                        var requestedIdentities =
                            SimpleSerializer.Deserialize<PeerIdList>(senderData, 1, senderData.Length - 1);
                        // The peers this client could not reach are told to punch toward the
                        // requester's endpoint as the host sees it. The requester is then sent
                        // those peers' endpoints.
                        SendDoNatPunch(requestedIdentities.PeerIds, kvp.Key);
                        SendPublicIdentities(requestedIdentities, kvp.Value);
                        return;
                    case NetCommandId.PublicIdentities:
                        // Accepted only by clients, and only when the payload comes from the
                        // host's address.
                        if (IsHost || message.SenderEndPoint.Address.ToString() != lobbyNetworking.HostPeerIpAddress)
                        {
                            return;
                        }

                        Log.Trace("XX   Received public identities from host");
                        var peerIdentities =
                            SimpleSerializer.Deserialize<PeerIdentityStates>(senderData, 1, senderData.Length - 1);
                        foreach (var state in peerIdentities.States)
                        {
                            // The update is stored here and applied to the lobby list by
                            // UpdateRemotePeerIdentities during the next UpdateConnectivity call.
                            updatedIdentities.AddOrUpdate(state.Id, state, (_, current) => state);
                        }

                        Log.Trace("XX   New public identities:");
                        foreach (var state in peerIdentities.States)
                        {
                            Log.Trace("XX       Id: " + state.Id.SanitiseForLogging());
                            Log.Trace("XX       Address: " + state.IpAddress.SanitiseForLogging());
                            Log.Trace("XX       Port: " + state.Port);
                        }

                        return;
                    case NetCommandId.DoNatPunch:
                        if (IsHost || message.SenderEndPoint.Address.ToString() != lobbyNetworking.HostPeerIpAddress)
                        {
                            return;
                        }

                        // The host names the peer whose endpoint this client should punch toward.
                        var punchToIdentity =
                            SimpleSerializer.Deserialize<PeerIdentityState>(senderData, 1, senderData.Length - 1);
                        var punchMessage = server.CreateMessage();
                        punchMessage.Write(127);
                        Log.Trace("XX   Received DoNatPunch");
                        Log.Trace($"XX   Sending to: {punchToIdentity.IpAddress.SanitiseForLogging()}:{punchToIdentity.Port.ToString()}");
                        // One packet is sent immediately, and the destination is registered so
                        // that UpdateNatPunches repeats it until that peer is connected.
                        server.SendUnconnectedMessage(punchMessage, punchToIdentity.IpAddress, punchToIdentity.Port);
                        natPunchDestinations.AddOrUpdate(punchToIdentity.Id, punchToIdentity, (_, current) => punchToIdentity);
                        return;
                    default:
                        // Heartbeat ends here as well, so it only refreshes the connection and is
                        // never passed to the game.
                        return;
                }
            }

            // The null check and the enqueue or delivery happen under the same lock as the
            // DataReceiver setter, so no payload slips past a receiver being assigned.
            lock (receiveLock)
            {
                if (DataReceiver == null)
                {
                    receivedDataBuffer.Enqueue(new ReceivedData(kvp.Key.Id, senderData));
                    return;
                }

                DataReceiver.ReceiveData(senderData, kvp.Key.Id);
            }
        }

        /// <summary>
        /// Host side: each id in natPunchers is a peer the requester could not discover. Each of
        /// those peers is told to punch toward punchToIdentity. A peer without a connection to the
        /// host has its instruction deferred under that identity, and SendDelayedDoNatPunch sends
        /// it when that peer connects.
        /// </summary>
        private void SendDoNatPunch(List<string> natPunchers, PeerIdentity punchToIdentity)
        {
            Log.Trace("XX   SendDoNatPunch");
            var message = CreateDoNatPunchMessage(punchToIdentity);

            foreach (var puncherId in natPunchers)
            {
                var connection = connections.FirstOrDefault(peer => peer.Key.Id == puncherId).Value;
                if (connection == null)
                {
                    if (!delayedSendDoNatPunches.TryGetValue(punchToIdentity, out var padPuncherIds))
                    {
                        padPuncherIds = new List<string>();
                        delayedSendDoNatPunches.Add(punchToIdentity, padPuncherIds);
                    }

                    padPuncherIds.Add(puncherId);
                    Log.Trace("XX   Delaying send of DoNatPunch, target not connected");
                    Log.Trace("XX   Target: " + puncherId.SanitiseForLogging());
                }
                else
                {
                    Log.Trace("XX   Sending DoNatPunch to: " + puncherId.SanitiseForLogging());
                    Log.Trace("XX   Punch to id: " + punchToIdentity.Id.SanitiseForLogging());
                    Log.Trace("XX   Punch to address: " + punchToIdentity.EndPoint.Address.ToString().SanitiseForLogging());
                    server.SendMessage(message, connection);
                }
            }
        }

        /// <summary>
        /// The message is the DoNatPunch command byte followed by the serialized state of the
        /// target identity. The receiving client deserializes it as a PeerIdentityState for its id,
        /// address and port.
        /// </summary>
        private NetworkOutgoingMessaging CreateDoNatPunchMessage(PeerIdentity punchToIdentity)
        {
            var message = server.CreateMessage();
            var puncheroonie = SimpleSerializer.Serialize(punchToIdentity.State());
            message.Write((byte) NetCommandId.DoNatPunch);
            message.Write(puncheroonie);
            return message;
        }

        /// <summary>
        /// Client side: each lobby entry is replaced with the endpoint the host reported for it.
        /// Ids the lobby no longer lists, or that have no connection entry, are skipped. All
        /// pending updates are discarded afterwards.
        /// </summary>
        private void UpdateRemotePeerIdentities()
        {
            Log.Trace("XX   UpdateRemotePeerIdentities");
            var remoteIdentities = lobbyNetworking.RemotePeerIdentities;
            foreach (var newIdentity in updatedIdentities.Values)
            {
                if (remoteIdentities.PeerIds.Contains(newIdentity.Id))
                {
                    var peersToConnectToIndex =
                        remoteIdentities.PeersToConnectTo.FindIndex(identity => identity.Id == newIdentity.Id);
                    if (peersToConnectToIndex != -1)
                    {
                        var currentPeerIdentity = remoteIdentities.PeersToConnectTo[peersToConnectToIndex];
                        Log.Trace("XX   Replacing identity of peer: " + currentPeerIdentity.Id.SanitiseForLogging());
                        Log.Trace("XX   Address: " + currentPeerIdentity.EndPoint.Address.ToString().SanitiseForLogging() + " To: " + newIdentity.IpAddress.SanitiseForLogging());
                        Log.Trace(
                            $"XX   Port: {currentPeerIdentity.EndPoint.Port} To: {newIdentity.Port}");
                        remoteIdentities.PeersToConnectTo[peersToConnectToIndex] = new PeerIdentity(newIdentity);
                    }
                }
            }

            updatedIdentities.Clear();
        }

        /// <summary>
        /// Host side: each requested id is looked up in the host's own connection list, which may
        /// already hold ports corrected by UpdatePortsOnHost. Ids the host does not know are
        /// skipped. If none is found, no message is sent.
        /// </summary>
        private void SendPublicIdentities(PeerIdList peerIdList, NetworkConnecting connection)
        {
            Log.Trace("XX   SendPublicIdentities");
            var peersToConnectTo = lobbyNetworking.RemotePeerIdentities.PeersToConnectTo;
            var peerIdentities = new PeerIdentityStates();
            foreach (var peerId in peerIdList.PeerIds)
            {
                var identityToUpdate =
                    peersToConnectTo.FirstOrDefault(identity => identity.Id == peerId);
                if (identityToUpdate != null)
                {
                    Log.Trace("XX   Sending public identity of: " + peerId.SanitiseForLogging());
                    Log.Trace("XX   Address: " + identityToUpdate.EndPoint.ToString().SanitiseForLogging());
                    peerIdentities.PeerIds.Add(peerId);
                    peerIdentities.States.Add(identityToUpdate.State());
                }
            }

            if (peerIdentities.PeerIds.Count > 0)
            {
                var message = server.CreateMessage();
                var peerIdentitiesBytes = SimpleSerializer.Serialize(peerIdentities);
                message.Write((byte) NetCommandId.PublicIdentities);
                message.Write(peerIdentitiesBytes);
                server.SendMessage(message, connection);
            }
        }

        /// <summary>
        /// The connect request carries LocalPeerId as its hail. The remote side checks it in
        /// ApproveValidPeerConnection and records it in AddConnection. Discovery stays paused until
        /// the attempt resolves.
        /// </summary>
        private void ConnectTo(IPEndPoint endPoint)
        {
            var message = server.CreateMessage();
            connectingToEndpoint = endPoint;
            message.Write(LocalPeerId);
            server.Connect(endPoint, message);
        }

        /// <summary>
        /// The approval carries this side's id as well, so the connecting side can also learn who
        /// it is talking to.
        /// </summary>
        private void Approve(NetworkConnecting connection, string peerId)
        {
            var message = server.CreateMessage();
            message.Write(LocalPeerId);
            connection.Approve(message);
            Log.Trace("    Peer:- Approved peer-id: " + peerId.SanitiseForLogging());
        }

        /// <summary>
        /// Approves a connecting peer only if its hail names a peer id the lobby lists. A missing
        /// hail, an unknown id, or a hail that cannot be read is disconnected. The id is peeked,
        /// not read, so that AddConnection can still read it from the same hail later.
        /// </summary>
        private void ApproveValidPeerConnection(NetworkConnecting connection)
        {
            var hailMessage = connection.RemoteHailMessage;
            if (hailMessage != null)
            {
                try
                {
                    var peerId = hailMessage.PeekString();
                    Log.Trace("    Peer:- Hailed by peer-id: " + peerId.SanitiseForLogging());
                    if (RemotePeerIds.Contains(peerId))
                    {
                        Approve(connection, peerId);
                    }
                    else
                    {
                        connection.Disconnect("Unrecognised Peer Id");
                        Log.Trace("    Peer: Refused peer-id: " + peerId.SanitiseForLogging());
                    }
                }
                catch (Exception)
                {
                    // Risking unwanted clients sending messages to us, in case they are trying to break our code. We do not need to announce malformed hail messages
                    connection.Disconnect("Invalid Peer Id");
                }
            }
            else
            {
                // Our clients always hail at the connection point, so this is not a client
                connection.Disconnect("Missing hail");
                Log.Trace("    Peer: Refused peer without a hail");
            }
        }

        /// <summary>
        /// Records the connection under the hailed id and sender endpoint, replacing any connection
        /// stored under the same key. It then clears the in-flight marker and sets discoverTimer so
        /// the next peer is discovered immediately. A connection without a hail is not recorded.
        /// </summary>
        private void AddConnection(NetworkIncomingMessaging message)
        {
            if (message.SenderConnection.RemoteHailMessage != null)
            {
                var pid = message.SenderConnection.RemoteHailMessage.ReadString();
                Log.Trace("    Peer:- Connected peer-id: " + pid.SanitiseForLogging());

                // Keep track of connected Peers
                connections.AddOrUpdate(new PeerIdentity(pid, message.SenderEndPoint), message.SenderConnection,
                    (_, __) => message.SenderConnection);

                Log.Trace("    Peer:- Not Connecting");
                connectingToEndpoint = null;
                discoverTimer = 1; // Immediate discover new peers required now

                // The host now sends any punch instructions that were waiting for this peer to
                // connect.
                if (IsHost && delayedSendDoNatPunches.Count > 0)
                {
                    SendDelayedDoNatPunch(message, pid);
                }

                // The receiver hears about new peers only once a game is running. Before that, the
                // connection is just recorded.
                if (DataReceiver != null && DataReceiver.IsGameRunning)
                {
                    DataReceiver.NewPeerConnected(pid);   
                }
            }
        }

        /// <summary>
        /// Host side: for each deferred target whose waiting list contains the newly connected
        /// peer, the punch instruction is sent to that peer and the id is removed from the list.
        /// Lists left empty are collected and removed after the loop, since a dictionary cannot be
        /// modified while it is being enumerated.
        /// </summary>
        private void SendDelayedDoNatPunch(NetworkIncomingMessaging message, string newRemotePeerId)
        {
            Log.Trace("XX   SendDelayedDoNatPunch");
            var removeTheseEntries = new List<PeerIdentity>();
            foreach (var delayEntry in delayedSendDoNatPunches)
            {
                if (delayEntry.Value.Contains(newRemotePeerId))
                {
                    var natPunchMessage = CreateDoNatPunchMessage(delayEntry.Key);
                    delayEntry.Value.Remove(newRemotePeerId);
                    Log.Trace("XX   Sending DoNatPunch to: " + newRemotePeerId.SanitiseForLogging());
                    Log.Trace("XX   Punch to id: " + delayEntry.Key.Id.SanitiseForLogging());
                    Log.Trace("XX   Punch to address: " + delayEntry.Key.EndPoint.ToString().SanitiseForLogging());
                    server.SendMessage(natPunchMessage, message.SenderConnection);
                    if (delayEntry.Value.Count == 0)
                    {
                        removeTheseEntries.Add(delayEntry.Key);
                    }
                }
            }

            if (removeTheseEntries.Count > 0)
            {
                foreach (var removeThis in removeTheseEntries)
                {
                    delayedSendDoNatPunches.Remove(removeThis);
                }
            }
        }

        /// <summary>
        /// The identity is found by exact address and port and removed. The host then drops
        /// deferred punches and pending port corrections involving that id. A client drops that
        /// id's punch destination and pending identity update. In both cases the receiver is told
        /// which peer left.
        /// </summary>
        private void RemoveConnection(IPEndPoint endPoint)
        {
            var removalAddress = endPoint.Address.ToString();
            var removalPort = endPoint.Port;
            var identity = connections.Keys.FirstOrDefault(pid =>
                pid.EndPoint.Port == removalPort && pid.EndPoint.Address.ToString() == removalAddress);
            if (identity != null)
            {
                Log.Trace("    Peer:- peer-id: " + identity.Id.SanitiseForLogging() + " Disconnected");
                connections.TryRemove(identity, out _);
                if (IsHost)
                {
                    RemoveReferencesToDelayedSendDoNatPunch(identity.Id);
                    if (updatedPorts.TryRemove(identity.Id, out _))
                    {
                        Log.Trace("XX   Removed from updatedPorts: " + identity.Id.SanitiseForLogging());
                    }
                }
                else
                {
                    if (natPunchDestinations.TryRemove(identity.Id, out _))
                    {
                        Log.Trace("XX   Removed from natPunchDestinations: " + identity.Id.SanitiseForLogging());
                    }
                    if (updatedIdentities.TryRemove(identity.Id, out _))
                    {
                        Log.Trace("XX   Removed from updatedIdentities: " + identity.Id.SanitiseForLogging());
                    }
                }

                DataReceiver?.PeerDisconnected(identity.Id);
            }

            // If the in-flight attempt was with this endpoint, discovery is unblocked and
            // rescheduled for the next update.
            if (connectingToEndpoint == endPoint)
            {
                Log.Trace("     Peer: Connection in progress halted: " + endPoint.Address.ToString().SanitiseForLogging());
                // If we are connecting to this peer and it disconnects us, currently there is:
                // 1 - a discover count that will keep it from trying again for a bit
                // 2 - A cutoff for this host disconnecting and trying to discover it again after a timeout
                connectingToEndpoint = null;
                discoverTimer = 1; // Immediate discover new peers required now
                return;
            }

            // There may be a race condition where remote peers disconnect us before we can add them.
            // Their connection should still have timed out, so until we see, ignore.
            if (identity == null)
            {
                Log.Trace("    Peer:- Unknown Disconnected");
            }
        }

        /// <summary>
        /// Host side: removes every deferred instruction targeting the departed peer. The peer's id
        /// is also removed from the waiting lists of other targets, and any list left empty is
        /// dropped. Removal happens after enumeration.
        /// </summary>
        private void RemoveReferencesToDelayedSendDoNatPunch(string peerId)
        {
            var removeThese = new List<PeerIdentity>();
            foreach (var entry in delayedSendDoNatPunches)
            {
                if (entry.Key.Id == peerId)
                {
                    Log.Trace("XX   Removing DoNatPunch to id: " + peerId.SanitiseForLogging());
                    removeThese.Add(entry.Key);
                }
                else
                {
                    if (entry.Value.Remove(peerId))
                    {
                        Log.Trace("XX   Removing Send DoNatPunch to id: " + peerId.SanitiseForLogging());
                        if (entry.Value.Count == 0)
                        {
                            removeThese.Add(entry.Key);
                        }
                    }
                }
            }

            foreach (var removeThis in removeThese)
            {
                delayedSendDoNatPunches.Remove(removeThis);
            }
        }

        /// <summary>
        /// Pairs a buffered payload with the id of the connection it came from. Equality compares
        /// the id and uses byte[].Equals, which checks array reference, not contents. The hash uses
        /// the id only.
        /// </summary>
        private class ReceivedData : IEquatable<ReceivedData>
        {
            internal readonly string SenderId;
            internal readonly byte[] Data;

            internal ReceivedData(string senderId, byte[] data)
            {
                SenderId = senderId;
                Data = data;
            }

            public override bool Equals(object obj)
            {
                return Equals(obj as ReceivedData);
            }

            public bool Equals(ReceivedData other)
            {
                return other != null && other.SenderId == SenderId && other.Data.Equals(Data);
            }

            public override int GetHashCode()
            {
                return SenderId.GetHashCode();
            }
        }
    }
}
