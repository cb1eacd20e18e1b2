/*
 * Runs the client side of a local-network game lobby: it finds hosts by discovery, asks a chosen
 * host to connect, approves the host's incoming connection and tracks the peer list the host
 * sends. SetupClient creates the peer and starts a blocking read loop on the given task scheduler.
 * That loop handles network messages, and for anything that touches RemotePeerIdentities or
 * Listener it enqueues an action instead of acting directly. The owner calls Update in the lobby,
 * or UpdateInGame afterwards, on its own thread to run those actions and drive the discovery and
 * reconnect timers. Shutdown sets a flag that ends the read loop and tears down the peer.
 */
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Models.Network;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.GameNetwork;
using Fentato.Dwergheim.Shared.Network;

namespace Fentato.Dwergheim.Server
{

    public class ClientLobbyNetworker: ClientLobbyNetworking
    {
        private readonly NetworkCreating networkMaker;
        private readonly int port;
        private readonly TaskScheduler scheduler;
        private NetworkPeering client;
        private Task clientThread;
        private string hostPeerId;
        private float discoverTimer;
        private float connectTimer;
        private bool wasShutdownRequested;
        private bool hasGameStarted;
        /// <summary>
        /// Hands work from the read-loop thread to the thread that calls Update or UpdateInGame;
        /// the actions run in the order they were enqueued.
        /// </summary>
        private readonly ConcurrentQueue<Action> queuedActions = new ConcurrentQueue<Action>();
        /// <summary>
        /// Empty when not connecting; RediscoverHosts resets it.
        /// </summary>
        private string connectingTo = "";
        public string LocalPeerId { get; private set; }
        public string HostPeerIpAddress { get; private set; }
        public ClientLobbyNetworkListening Listener { get; set; }
        public bool IsConnecting { get; private set; }

        /// <summary>
        /// The public constructor runs the network read loop on the default task scheduler, off the
        /// calling thread.
        /// </summary>
        public ClientLobbyNetworker(NetworkCreating networkMaker, int port, string localPeerId): this(networkMaker, port, localPeerId, TaskScheduler.Default)
        {
        }

        /// <summary>
        /// The scheduler decides where StartClient, and so the blocking read loop, runs.
        /// </summary>
        internal ClientLobbyNetworker(NetworkCreating networkMaker, int port,  string localPeerId, TaskScheduler scheduler)
        {
            this.networkMaker = networkMaker;
            this.port = port;
            this.LocalPeerId = localPeerId;
            this.scheduler = scheduler;
        }

        public void SetupClient()
        {
            Log.Trace("ClientLobbyNetwork: SetupClient");
            // Resets every per-session flag, so the networker can be set up again after Shutdown.
            didHostRespond = false;
            IsConnecting = false;
            wasShutdownRequested = false;
            hasGameStarted = false;
            client = networkMaker.CreateClientLobbyPeer(port);
            // StartClient occupies this task for the whole session, looping on incoming messages
            // until shutdown or a failed start.
            clientThread = Task.Factory.StartNew(StartClient, CancellationToken.None, TaskCreationOptions.None, scheduler);
            // Starting at the 1 s threshold makes the first Update with a positive delta broadcast
            // discovery at once.
            discoverTimer = 1.0f;
            connectTimer = 0.0f;
        }

        public void UpdateInGame()
        {
            ServiceQueuedActions();
        }

        public void Update(float deltaSeconds)
        {
            ServiceQueuedActions();

            discoverTimer += deltaSeconds;

            // Discovery is broadcast roughly once per second, and never while a connection attempt
            // is marked as in progress.
            const float DiscoveryDelayThreshold = 1.0f;
            if (discoverTimer > DiscoveryDelayThreshold && !IsConnecting)
            {
                discoverTimer = 0.0f;
                client?.DiscoverLocalPeers(port);
            }

            // The connection request is resent every 3 s until Approve accepts the host's
            // connection and sets didHostRespond.
            if (IsConnecting && connectingTo != null && !didHostRespond)
            {
                connectTimer += deltaSeconds;
                const float ttl = 3.0f;
                if (connectTimer >= ttl)
                {
                    connectTimer = 0;
                    InternalConnectToHostLobby();
                }
            }
        }

        public void ConnectToHostLobby(string address)
        {
            didHostRespond = false;
            IsConnecting = true;
            connectingTo = address;
            connectTimer = 0;
            InternalConnectToHostLobby();
        }

        private void InternalConnectToHostLobby()
        {
            // connectingTo must be a literal IP address; IPAddress.Parse throws for host names or
            // an empty string.
            var endpoint = new IPEndPoint(IPAddress.Parse(connectingTo), port);
            var message = client?.CreateMessage();
            if (message == null) return;
            message.Write(LocalPeerId);
            // The request goes out as a discovery response whose only content is this peer's id.
            client.SendDiscoveryResponse(message, endpoint);
        }

        /// <summary>
        /// Written on the read-loop thread in Approve and read by the retry check in Update.
        /// </summary>
        bool didHostRespond;

        public bool IsConnectingTo(string address)
        {
            return IsConnecting && connectingTo == address;
        }

        public void RediscoverHosts()
        {
            // Acts only during a connection attempt. Clearing IsConnecting also lets Update resume
            // periodic discovery.
            if (!IsConnecting) return;

            Log.Trace("     ClientLobby:- Disconnecting from all");
            client?.DisconnectAll("Bye");
            IsConnecting = false;
            connectingTo = "";
        }

        public void Shutdown()
        {
            Log.Trace("ClientLobbyNetwork: Shutdown");
            // Setting the flag first stops RunClient and ProcessServerMessages even while client
            // is still non-null.
            wasShutdownRequested = true;
            client?.DisconnectAll("Exiting");
            RemotePeerIdentities = new PeerIdentities();
            // The three 75 ms sleeps block the caller for about 225 ms in total.
            Thread.Sleep(75);
            client?.Shutdown("Exiting");
            Thread.Sleep(75);
            client = null;
            Thread.Sleep(75);
            clientThread = null;
        }

        public PeerIdentities RemotePeerIdentities { get; private set; } = new PeerIdentities();

        private void StartClient()
        {
            if (TryStartClient())
            {
                RunClient();
            }
        }

        private void ServiceQueuedActions()
        {
            // Runs at most one queued action per call, so a backlog drains one action per Update
            // or UpdateInGame call.
            if (queuedActions.Count <= 0) return;
            if (queuedActions.TryDequeue(out var action))
            {
                action();
            }
        }

        private bool TryStartClient()
        {
            try
            {
                client.Start();
            }
            catch (System.Net.Sockets.SocketException)
            {
                // After a failed start, StartClient returns without looping, and later client?.
                // calls do nothing.
                client = null;
                return false;
            }

            return true;
        }

        private void RunClient()
        {
            // Busy-polls: ProcessServerMessages returns as soon as no message is waiting, and this
            // loop calls it again immediately.
            while (client != null && !wasShutdownRequested)
            {
                ProcessServerMessages();
            }
        }

        internal void ProcessServerMessages()
        {
            // Drains every message that is currently waiting, and each one is handed back to
            // Recycle after handling.
            for (NetworkIncomingMessaging message = client?.ReadMessage(); message != null && !wasShutdownRequested; message = client?.ReadMessage())
            {
                Log.Trace("LobbyClient:- MessageType: " + message.MessageType);
                switch (message.MessageType)
                {
                    // Ignored here; incoming connections are approved through the StatusChanged
                    // path instead.
                    case NetworkIncomingMessageType.ConnectionApproval:
                        break;
                    case NetworkIncomingMessageType.StatusChanged:
                        HandleStatusChange(message);
                        break;
                    case NetworkIncomingMessageType.DiscoveryResponse:
                        UpdateHostList(message);
                        break;
                    case NetworkIncomingMessageType.Data:
                        HandleData(message);
                        break;
                    case NetworkIncomingMessageType.Error:
                        Log.Trace("    LobbyClient:- Error: " + message.ReadString());
                        HandleError();
                        break;
                    case NetworkIncomingMessageType.WarningMessage:
                        Log.Trace("    LobbyClient:- Warning: " + message.ReadString());
                        break;
                    case NetworkIncomingMessageType.DiscoveryRequest:
                        break;
                    default:
                        Log.Trace("    LobbyClient:- Unrecognized message type! (" + message.MessageType + ")");
                        break;
                }

                client?.Recycle(message);
            }
        }

        private void HandleData(NetworkIncomingMessaging message)
        {
            int messageLength = message.LengthBytes;
            // The first byte of each data message selects the lobby command.
            var lobbyCmd = (LobbyNetCommandId)message.ReadByte();
            Log.Trace("LobbyCmd: " + lobbyCmd);
            switch (lobbyCmd)
            {
                case LobbyNetCommandId.PeerIdentities:
                {
                    // The peer list fills the rest of the message: a 41-byte message yields 40
                    // bytes after the command byte.
                    byte[] data = message.ReadBytes(messageLength - 1);
                    HandleGamePeersChanged(data);
                    break;
                }
                case LobbyNetCommandId.NewPeerId:
                    string newPeerId = message.ReadString();
                    HandleNewPeerJoining(newPeerId);
                    break;
                case LobbyNetCommandId.RemovePeerId:
                    string leavingPeerId = message.ReadString();
                    HandlePeerLeaving(leavingPeerId);
                    break;
                // Unknown commands are ignored.
                default:
                    break;
            }

        }

        private void HandlePeerLeaving(string leavingPeerId)
        {
            Log.Trace("     LobbyClient:- HandlePeerLeaving: " + leavingPeerId.SanitiseForLogging());
            // The change is applied on the owner's thread through the queue, not on the read loop.
            queuedActions.Enqueue(() =>
            {
                RemotePeerIdentities.PeerIds.Remove(leavingPeerId);
            });
        }

        private void HandleNewPeerJoining(string newPeerId)
        {
            Log.Trace("     LobbyClient:- HandleNewPeerJoining: " + newPeerId.SanitiseForLogging());
            queuedActions.Enqueue(() =>
            {
                RemotePeerIdentities.PeerIds.Add(newPeerId);
            });
        }

        private void UpdateHostList(NetworkIncomingMessaging message)
        {
            byte[] serverDescriptionData;
            // A missing or malformed length-prefixed description falls back to one named Unknown,
            // so the host is still reported.
            try
            {
                int messageLength = message.ReadInt32();
                serverDescriptionData = message.ReadBytes(messageLength);
            }
            catch
            {
                var serverDescription = new ServerDescription { Name = "Unknown" };
                serverDescriptionData = SimpleSerializer.Serialize(serverDescription);
            }

            // The sender address and port are read here on the read-loop thread, before the
            // message is recycled, and captured for the queued call.
            var serverAddress = message.SenderEndPoint.Address.ToString();
            var serverPort = message.SenderEndPoint.Port;
            queuedActions.Enqueue(() =>
            {
                Listener.ReceiveServerDescription(serverDescriptionData, serverAddress, serverPort);
            });
        }

        private void HandleStatusChange(NetworkIncomingMessaging message)
        {
            NetworkConnectionStatus status = message.SenderConnection.Status;
            Log.Trace("    LobbyClient:- Remote: " + message.SenderConnection.ToString().SanitiseForLogging());
            Log.Trace("    LobbyClient:- Status change to: " + status);
            switch (status)
            {
                // An incoming connection awaiting approval is accepted or refused depending on its
                // hail.
                case NetworkConnectionStatus.RespondedAwaitingApproval:
                    ApproveValidPeerConnection(message.SenderConnection);
                    break;
                case NetworkConnectionStatus.Connected:
                    // Set directly on the read-loop thread, unlike the listener call, which is
                    // queued.
                    HostPeerIpAddress = message.SenderEndPoint.Address.ToString();
                    queuedActions.Enqueue(() =>
                    {
                        Listener.WaitingForHostToStartGame();
                    });
                    break;
                case NetworkConnectionStatus.Disconnected:
                    // IsConnecting stays true after the host connects, because only
                    // RediscoverHosts and SetupClient clear it, so host disconnects during a
                    // session are still reported.
                    if (IsConnecting)
                    {
                        queuedActions.Enqueue(HostDidDisconnect);
                    }

                    break;
            }
        }

        private void HostDidDisconnect()
        {
            // Clears the peer list before notifying, so the listener sees no remote peers.
            RemotePeerIdentities = new PeerIdentities();
            Listener?.HostDidDisconnect();
        }

        private void HandleGamePeersChanged(byte[] data)
        {
            PeerIdentityStates states = SimpleSerializer.Deserialize<PeerIdentityStates>(data);
            var peerIdentities = new PeerIdentities(states);
            // Because the queue is first-in first-out, this assignment runs before
            // OnStartClientGame, and the listener sees the new peer list.
            queuedActions.Enqueue(() =>
            {
                RemotePeerIdentities = peerIdentities;
            });
            // The first peer list received marks the game start; later lists only update peers.
            // hasGameStarted is reset only by SetupClient.
            if (!hasGameStarted)
            {
                queuedActions.Enqueue(() =>
                {
                    Listener.OnStartClientGame();
                });
                // The flag is set on the read-loop thread right away, not inside the queued
                // action, so a second list arriving before the queue drains does not queue another
                // start.
                hasGameStarted = true;
            }
        }

        private void ApproveValidPeerConnection(NetworkConnecting connection)
        {
            // The hail must begin with the host's peer id as a string; a connection without a hail
            // is refused.
            NetworkIncomingMessaging hail = connection.RemoteHailMessage;
            if (hail != null)
            {
                this.hostPeerId = hail.ReadString();
                Log.Trace("    LobbyClient:- Hailed by peer-id: " + this.hostPeerId.SanitiseForLogging());
                Approve(connection, this.hostPeerId);
            }
            else
            {
                connection.Disconnect("Please don't hurt me :-)");
                Log.Trace("    LobbyClient: Refused peer without a hail");
            }
        }

        private void Approve(NetworkConnecting connection, string peerId)
        {
            NetworkOutgoingMessaging response = client.CreateMessage();

            NetworkUtilising networkUtility = networkMaker.CreateNetworkUtility();
            IPAddress myAddress = networkUtility.GetMyAddress();
            // The approval reply carries this peer's id, the address reported by the network
            // utility and the lobby port, serialized with SimpleSerializer.
            var identity = new PeerIdentityState { Id = LocalPeerId, IpAddress = myAddress.ToString(), Port = port };
            byte[] data = SimpleSerializer.Serialize(identity);
            // Marks the host as having responded, which stops the 3 s reconnect retries in Update.
            didHostRespond = true;
            response.Write(data);
            connection.Approve(response);
            Log.Trace("    LobbyClient:- Approved peer-id: " + peerId.SanitiseForLogging());
        }

        private void HandleError()
        {
            // Errors are passed to the listener only before the game has started; after that they
            // are only logged.
            if (!hasGameStarted)
            {
                queuedActions.Enqueue(() =>
                {
                    Listener?.OnNetworkError();
                });
            }
        }
    }
}
