/*
 * Runs the host side of a game lobby over a peer network: a background task reads server messages,
 * answers discovery, approves and tracks peers, and tells connected clients about each other's ids
 * and game endpoints. The server loop and the caller's thread share the connections dictionary and
 * the private endpoint map, which are changed together under a lock on the map. Changes meant for
 * the caller (the peer list and listener callbacks) are queued by the server thread and run only
 * when the caller calls Update. Call SetupServer first, pump Update, call OnStartGame when play
 * begins so clients get each other's identities, and call Shutdown last.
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

namespace Fentato.Dwergheim.Server {
    public class HostLobbyNetworker : HostLobbyNetworking, LobbyNetworking {
        private readonly NetworkCreating networkMaker;
        private readonly int lobbyPort;
        private readonly int gamePort;
        private readonly byte[] serverDescription;
        private readonly TaskScheduler scheduler;
        /// <summary>
        /// Set by OnStartGame; once set, peers that join or leave are announced to the other
        /// clients straight away.
        /// </summary>
        private bool isGameRunning;
        private NetworkPeering server;
        private Task serverThread;
        /// <summary>
        /// Read by the server loop on each pass, so setting it in Shutdown ends RunServer and the
        /// message loop.
        /// </summary>
        private bool wasShutdownRequested;
        /// <summary>
        /// Filled on the server thread and drained one action per Update call on the caller's
        /// thread.
        /// </summary>
        private readonly ConcurrentQueue<Action> queuedActions = new ConcurrentQueue<Action>();
        /// <summary>
        /// Keyed by each peer's id and lobby sender endpoint; RemoveConnection finds entries by
        /// matching that endpoint's address and port.
        /// </summary>
        private readonly ConcurrentDictionary<PeerIdentity, NetworkConnecting> connections = new ConcurrentDictionary<PeerIdentity, NetworkConnecting>();
        /// <summary>
        /// Maps peer id to the game endpoint sent to other clients; it also serves as the lock
        /// object for changes to both this map and connections.
        /// </summary>
        private readonly Dictionary<string, IPEndPoint> privateEndpointsForGame = new Dictionary<string, IPEndPoint>();

        public string LocalPeerId { get; private set; }

        public string HostPeerIpAddress => "127.0.0.1";

        public HostLobbyNetworkListening Listener { get; set; }

        public HostLobbyNetworker(NetworkCreating networkMaker, int lobbyPort, int gamePort, string localPeerId, byte[] serverDescription) : this(networkMaker, lobbyPort, gamePort, localPeerId, serverDescription, TaskScheduler.Default) { }

        public HostLobbyNetworker(NetworkCreating networkMaker, int lobbyPort, int gamePort, string localPeerId, byte[] serverDescription, TaskScheduler scheduler) {
            this.networkMaker = networkMaker;
            this.lobbyPort = lobbyPort;
            this.gamePort = gamePort;
            LocalPeerId = localPeerId;
            this.serverDescription = serverDescription;
            this.scheduler = scheduler;
        }

        /// <summary>
        /// Replaced only through queued actions from QueueClientsChange or directly by Shutdown, so
        /// readers see it change on the thread that calls Update.
        /// </summary>
        public PeerIdentities RemotePeerIdentities { get; private set; } = new PeerIdentities();

        public void SetupServer() {
            wasShutdownRequested = false;
            server = networkMaker.CreateHostLobbyServer(lobbyPort);
            // StartServer runs on the given scheduler. With the default constructor this is the
            // thread pool, so the server loop stays off the caller's thread.
            serverThread = Task.Factory.StartNew(StartServer, CancellationToken.None, TaskCreationOptions.None, scheduler);
        }

        public void UpdateInGame() {
            Update();
        }

        /// <summary>
        /// Dequeues at most one action per call, so QueueClientsChange's two actions need two
        /// Update calls; because the queue is FIFO, RemotePeerIdentities is already set when the
        /// listener hears of the change.
        /// </summary>
        public void Update() {
            if (queuedActions.Count > 0) {
                var success = queuedActions.TryDequeue(out var queue);
                if (success) queue();
            }
        }

        /// <summary>
        /// Identities are sent before the flag is set, so joins handled after this point use the
        /// incremental NewPeerId path instead.
        /// </summary>
        public void OnStartGame() {
            lock (privateEndpointsForGame) SendPeerIdentitiesToClients();
            isGameRunning = true;
        }

        /// <summary>
        /// Each client gets the ids of every other client plus the host, and the game endpoints of
        /// the other clients.
        /// </summary>
        private void SendPeerIdentitiesToClients() {
            // Sorting by id gives every client the same order; for clients "a" and "b" with host
            // "h", ids is [a, b, h] and client "a" receives [b, h].
            var clients = connections.Keys.OrderBy(x=>x.Id).ToList();
            var peers = clients.Select(lobbyPeer => new PeerIdentity(lobbyPeer.Id, privateEndpointsForGame[lobbyPeer.Id])).ToList();
            var ids = clients.Select(x=>x.Id).ToList();
            ids.Add(LocalPeerId);
            foreach (var client in clients) {
                var otherIds = ids.Where(otherPeerId => otherPeerId != client.Id).ToList();
                var others = peers.Where(otherPeer => otherPeer.Id != client.Id).ToList();
                var identities = new PeerIdentities(otherIds, others);
                
                var message = MakePeerIdentitiesMessage(identities);
                
                // The indexers here and on privateEndpointsForGame are safe because the caller
                // holds the lock that guards changes to both collections.
                server.SendMessage(message, connections[client]);

                var lobbyClient = new PeerIdentity(client.Id, privateEndpointsForGame[client.Id]);
                peers.Remove(lobbyClient);
            }
        }

        /// <summary>
        /// The flag is set first so the server loop stops reading before connections are dropped
        /// and the server is shut down.
        /// </summary>
        public void Shutdown() {
            wasShutdownRequested = true;
            foreach (var connection in connections.Values)
            {
                connection.Disconnect("Exiting");
            }
            lock (privateEndpointsForGame) {
                connections.Clear();
                privateEndpointsForGame.Clear();
            }

            RemotePeerIdentities = new PeerIdentities();
            // The three 75 ms pauses give the network layer time to send disconnect messages
            // before the server object is shut down and released.
            Thread.Sleep(75); // wait for final messages to send
            server?.Shutdown("Exiting");
            Thread.Sleep(75);
            server = null;
            Thread.Sleep(75);
            serverThread = null;
        }

        /// <summary>
        /// Runs on the scheduler task; if the server fails to start, the task ends without
        /// processing any messages.
        /// </summary>
        private void StartServer() {
            if (TryStartServer()) RunServer();
        }

        /// <summary>
        /// On a socket error the server is nulled, which also makes later null-conditional calls in
        /// the message loop do nothing.
        /// </summary>
        private bool TryStartServer() {
            try {
                server.Start();
            } catch (SocketException error) {
                Log.Trace("Failed to start server" + error.Message);
                server = null;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Repeats ProcessServerMessages until Shutdown sets the flag or a start failure has
        /// cleared the server.
        /// </summary>
        private void RunServer() {
            while (server != null && !wasShutdownRequested)
            {
                ProcessServerMessages();
            }
        }

        internal void ProcessServerMessages() {
            NetworkIncomingMessaging message;
            // Drains every message currently available; the null-conditional read ends the loop if
            // Shutdown clears the server mid-loop.
            while ((message = server?.ReadMessage()) != null && !wasShutdownRequested) {
                Log.Trace("LobbyServer:- MessageType: " + message.MessageType);
                
                switch (message.MessageType) {
                    case NetworkIncomingMessageType.DiscoveryRequest:
                        SendDiscoveryResponseTo(message.SenderEndPoint);
                        break;
                    case NetworkIncomingMessageType.DiscoveryResponse:
                        ConnectToNewPeer(message);
                        break;
                    case NetworkIncomingMessageType.StatusChanged:
                        HandleStatusChange(message);
                        break;
                    case NetworkIncomingMessageType.Data:
                        Log.Trace("    LobbyServer:- Unexpected data from: (" + message.SenderEndPoint.Address.ToString().SanitiseForLogging() + ")");
                        break;
                    case NetworkIncomingMessageType.Error:
                        Log.Trace("    LobbyServer:- Error: " + message.ReadString());
                        break;
                    case NetworkIncomingMessageType.WarningMessage:
                        Log.Trace("    LobbyServer:- Warning: " + message.ReadString());
                        break;
                    case NetworkIncomingMessageType.VerboseDebugMessage:
                        break;
                    default:
                        Log.Trace("    LobbyServer:- Unrecognized message type! (" + message.MessageType + ")");
                        break;
                }

                // Each handled message is returned to the server for reuse once its handlers have
                // finished reading it.
                server?.Recycle(message);
            }
        }

        private void SendDiscoveryResponseTo(IPEndPoint endPoint) {
            Log.Trace("    LobbyServer:- Sending Discovery Response to " + endPoint.Address.ToString().SanitiseForLogging());
            var message = server.CreateMessage();
            // The length goes first so the receiver knows how many description bytes follow.
            message.Write(serverDescription.Length);
            message.Write(serverDescription);
            server.SendDiscoveryResponse(message, endPoint);
        }

        /// <summary>
        /// A discovery response from an address not already connected triggers an outgoing
        /// connection hailed with the local peer id.
        /// </summary>
        private void ConnectToNewPeer(NetworkIncomingMessaging message) {
            if (!server.IsConnectedToAddress(message.SenderEndPoint)) {
                var otherAddress = message.ReadString();
                Log.Trace("    LobbyServer:- Received discovery response from: " + otherAddress.SanitiseForLogging());
                Log.Trace("    LobbyServer:- Attempting to connect to client at " + message.SenderEndPoint.Address.ToString().SanitiseForLogging());
                ConnectTo(message.SenderEndPoint);
            }
        }

        /// <summary>
        /// Only three statuses lead to action: initiation is approved, connected adds the peer,
        /// disconnected removes it; others are only logged.
        /// </summary>
        private void HandleStatusChange(NetworkIncomingMessaging message) {
            var status = message.SenderConnection.Status;
            Log.Trace("    LobbyServer:- Remote: " + message.SenderConnection.ToString().SanitiseForLogging());
            Log.Trace("    LobbyServer:- Status change to: " + status);
            
            if (status == NetworkConnectionStatus.ReceivedInitiation) {
                ApproveValidPeerConnection(message.SenderConnection);
            } else if (status == NetworkConnectionStatus.Connected) {
                AddConnection(message);
            } else if (status == NetworkConnectionStatus.Disconnected) {
                RemoveConnection(message.SenderEndPoint);
            }
        }

        private void RemoveConnection(IPEndPoint endPoint) {
            var ip = endPoint.Address.ToString();
            var port = endPoint.Port;
            // Compares the address as a string plus the port, so an entry matches only the exact
            // sender endpoint stored when the peer connected.
            var remoteIdentity = connections.Keys.FirstOrDefault(pid => pid.EndPoint.Port == port && pid.EndPoint.Address.ToString() == ip);
            if (remoteIdentity != null) {
                Log.Trace("    LobbyServer:- peer-id: " + remoteIdentity.Id + " Disconnected");
                lock (privateEndpointsForGame) {
                    connections.TryRemove(remoteIdentity, out _);
                    privateEndpointsForGame.Remove(remoteIdentity.Id);
                }
                QueueClientsChange();
                // Clients are told of the departure only after play has started; before that, the
                // queued change is the only effect.
                if (isGameRunning) SendRemovePeerIdToExistingClients(remoteIdentity.Id);
            } else {
                Log.Trace("    LobbyServer:- Unknown Disconnected");
            }
        }

        /// <summary>
        /// Builds snapshots on the server thread so the queued actions use the peer list as it
        /// stood now, not when Update runs.
        /// </summary>
        private void QueueClientsChange() {
            // Game endpoints here reuse the lobby address with the game port, whereas
            // privateEndpointsForGame takes its address from the peer's hail state.
            var gamePeers = connections.Keys.Select(lobbyPeer => new PeerIdentity(lobbyPeer.Id, new IPEndPoint(lobbyPeer.EndPoint.Address, gamePort))).ToList();
            var peerIdentities = new PeerIdentities(
                connections.Keys.Select(peer => peer.Id).ToList(),
                gamePeers);
            var peerEndpoints = connections.Keys.Select(peer => peer.EndPoint).ToList();
    
            queuedActions.Enqueue(() => RemotePeerIdentities = peerIdentities);
            queuedActions.Enqueue(() => Listener?.ClientsChanged(peerEndpoints));
        }

        private void SendRemovePeerIdToExistingClients(string disconnectedPeerId) {
            if (connections.Count > 0) {
                Log.Trace("    LobbyServer:- SendRemovePeerIdToExistingClients: " + disconnectedPeerId.SanitiseForLogging());
            
                var message = server.CreateMessage();
                message.Write((byte)LobbyNetCommandId.RemovePeerId);
                message.Write(disconnectedPeerId);
            
                var existingClients = connections.Values.ToList();
                server.SendMessage(message, existingClients);
            }
        }

        private void AddConnection(NetworkIncomingMessaging message) {
            var remoteHailMessage = message.SenderConnection.RemoteHailMessage;
            if (remoteHailMessage != null) {
                // The whole hail payload is deserialized as the peer's identity state, which
                // carries its id and an endpoint.
                var peerState = SimpleSerializer.Deserialize<PeerIdentityState>(remoteHailMessage.ReadBytes(remoteHailMessage.LengthBytes));
                var remoteId = new PeerIdentity(peerState);
                var newPeerId = peerState.Id;
                lock (privateEndpointsForGame) {
                // Refuses a missing id, the host's own id, or an id already registered; the check
                // and the later Add sit in one lock so two peers can't both pass with the same id.
                if (newPeerId == null || newPeerId == LocalPeerId || privateEndpointsForGame.ContainsKey(newPeerId)) {
                    message.SenderConnection.Disconnect("Peer id already in use");
                    Log.Trace("    LobbyServer:- Refused peer with unavailable peer-id: " + (newPeerId ?? string.Empty).SanitiseForLogging());
                    return;
                }
                Log.Trace("    LobbyServer:- Connected peer-id: " + newPeerId.SanitiseForLogging());
                
                // These sends happen before the new peer is added to connections, so its identity
                // list excludes itself and the NewPeerId broadcast goes only to peers already
                // present.
                if (isGameRunning) {
                    SendPeerIdentitiesToNewClient(newPeerId, message.SenderConnection);
                    SendNewPeerIdToExistingClients(newPeerId);
                }

                // The key uses the lobby sender endpoint so RemoveConnection can find this peer
                // from a later disconnect message.
                connections.AddOrUpdate(new PeerIdentity(newPeerId, message.SenderEndPoint), message.SenderConnection, (_, __) => message.SenderConnection);
              
                // Add throws on a duplicate key, which the refusal check above prevents for ids
                // seen under this lock.
                privateEndpointsForGame.Add(newPeerId, new IPEndPoint(remoteId.EndPoint.Address, gamePort));
                }
             
                QueueClientsChange();
            }
        }

        /// <summary>
        /// Sends the newcomer every existing client's id and game endpoint plus the host id, the
        /// same data OnStartGame sends in bulk.
        /// </summary>
        private void SendPeerIdentitiesToNewClient(string newPeerId, NetworkConnecting newPeerConnection) {
            Log.Trace("    LobbyServer:- SendPeerIdentitiesToNewClient: " + newPeerId.SanitiseForLogging());
        
            // Called inside AddConnection's lock, so each key here has a matching entry in
            // privateEndpointsForGame.
            var clients = connections.Keys;
            var peers = clients.Select(lobbyPeer => new PeerIdentity(lobbyPeer.Id, privateEndpointsForGame[lobbyPeer.Id])).ToList();
            var ids = clients.Select(x=>x.Id).ToList();
            ids.Add(LocalPeerId);
            var peerIdentities = new PeerIdentities(ids, peers);
            
            var message = MakePeerIdentitiesMessage(peerIdentities);
            
            server.SendMessage(message, newPeerConnection);
        }

        private void SendNewPeerIdToExistingClients(string newPeerId) {
            if (connections.Count > 0) {
                Log.Trace("    LobbyServer:- SendNewPeerIdToExistingClients: " + newPeerId.SanitiseForLogging());
            
                var message = server.CreateMessage();
                message.Write((byte)LobbyNetCommandId.NewPeerId);
                message.Write(newPeerId);
            
                var existingClients = connections.Values.ToList();
                server.SendMessage(message, existingClients);
            }
        }

        /// <summary>
        /// Message layout is one command byte followed by the serialized identity state.
        /// </summary>
        private NetworkOutgoingMessaging MakePeerIdentitiesMessage(PeerIdentities peerIdentities) {
            var peerState = SimpleSerializer.Serialize(peerIdentities.State());
            
            // Capacity is the payload plus one byte for the command id; a 40-byte state gives a
            // 41-byte message.
            var message = server.CreateMessage(peerState.Length + 1);
            message.Write((byte)LobbyNetCommandId.PeerIdentities);
            message.Write(peerState);
            
            return message;
        }

        /// <summary>
        /// A peer that sends no hail is disconnected at initiation and never reaches AddConnection.
        /// </summary>
        private void ApproveValidPeerConnection(NetworkConnecting connection) {
            var remoteHailMessage = connection.RemoteHailMessage;
            if (remoteHailMessage != null) {
                var peerId = remoteHailMessage.ReadString();
                Approve(connection, peerId);
            } else {
                connection.Disconnect("Please don't hurt me :-)");
                Log.Trace("    LobbyServer: Refused peer without a hail");
            }
        }

        /// <summary>
        /// The approval carries the host's peer id so the client learns who it connected to.
        /// </summary>
        private void Approve(NetworkConnecting connection, string peerId) {
            var localPeerId = server.CreateMessage();
            localPeerId.Write(LocalPeerId);
            connection.Approve(localPeerId);
            Log.Trace("    LobbyServer:- Approved peer-id: " + peerId.SanitiseForLogging());
        }

        /// <summary>
        /// The outgoing hail holds the local id, matching what Approve sends for incoming
        /// connections.
        /// </summary>
        private void ConnectTo(IPEndPoint endPoint) {
            var localPeerId = server.CreateMessage();
            localPeerId.Write(LocalPeerId);
            server.Connect(endPoint, localPeerId);
        }
    }
}
