using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using Fentato.Dwergheim.Main;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.GameNetwork;
using Fentato.Dwergheim.Shared.UI;
using Xunit;

namespace Fentato.Dwergheim.Server.Tests
{
    /// <summary>
    /// A LAN game over real UDP on loopback, joined as the programs join it: the host as the
    /// dedicated server does (no tribe, peer id DedicatedServerPeerId) on 127.0.0.1, the client as
    /// the game does (its own tribe) on 127.0.0.2. Both are updated on one thread, frame by frame.
    /// </summary>
    internal sealed class LanGame : HostLobbyNetworkListening, ClientLobbyNetworkListening, IDisposable
    {
        internal const string ClientId = "client-peer";
        private const string LocalAddressSetting = "LIDGREN_LOCAL_ADDRESS";

        private readonly DwergheimFactory factory = new DwergheimFactory("Fentato.Dwergheim.Server.Tests", new NullDwergheimAudioPlayer(), new NullAnalytics());
        private readonly SimCreating simFactory;
        private readonly GameNetworkCreating hostNetwork;
        private readonly GameNetworkCreating clientNetwork;
        private readonly HostLobbyNetworking hostLobby;
        private readonly ClientLobbyNetworking clientLobby;
        /// <summary>
        /// The field initializer runs before the constructor installs its own context, so this
        /// holds the caller's context for Dispose.
        /// </summary>
        private readonly SynchronizationContext previousContext = SynchronizationContext.Current;
        /// <summary>
        /// Each timer measures real time between updates of one server and is restarted while that
        /// server is missing or not connected.
        /// </summary>
        private readonly Stopwatch hostTimer = new Stopwatch();
        private readonly Stopwatch clientTimer = new Stopwatch();
        /// <summary>
        /// These stay null until the game starts; Frame checks them to tell which phase each side
        /// is in.
        /// </summary>
        private PeerToPeerNetworking hostPeer;
        private PeerToPeerNetworking clientPeer;
        /// <summary>
        /// Set by ClientsChanged; Start waits for it to reach 1.
        /// </summary>
        private int clientCount;
        private bool hasClientGameStarted;

        internal DwergheimServing Host { get; private set; }
        internal DwergheimServing Client { get; private set; }

        internal LanGame(int lobbyPort, int gamePort)
        {
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            simFactory = factory.CreateSimFactory();
            hostNetwork = factory.CreateGameNetworkFactory(factory.CreateNetworkFactory(), lobbyPort, gamePort);
            // Set before any networker is created from hostNetwork.
            hostNetwork.LocalPeerId = PeerIdentity.DedicatedServerPeerId;
            clientNetwork = factory.CreateGameNetworkFactory(factory.CreateNetworkFactory(), lobbyPort, gamePort);
            hostLobby = OnAddress("127.0.0.1", () => hostNetwork.HostLobbyNetworker(SimpleSerializer.Serialize(new ServerDescription { Name = "Test" })));
            hostLobby.Listener = this;
            OnAddress("127.0.0.1", hostLobby.SetupServer);
            clientLobby = clientNetwork.ClientLobbyNetworker(ClientId);
            clientLobby.Listener = this;
            OnAddress("127.0.0.2", clientLobby.SetupClient);
            // Connects by address straight away rather than waiting for discovery.
            clientLobby.ConnectToHostLobby("127.0.0.1");
        }

        /// <summary>
        /// Joins, starts the game on the first client as the dedicated server does, and runs both
        /// until each has the client's tribe and is playing.
        /// </summary>
        internal void Start(int seed)
        {
            RunUntil(() => clientCount == 1);
            // The world comes from the given seed at the first size in the size table.
            var sim = simFactory.CreateGeneratedSim(WorldSizeConfiguration.Sizes[0], seed, new NullUIEventHandler(), new NullDwergheimAudioPlayer());
            hostLobby.OnStartGame();
            // Built from the lobby after OnStartGame and bound on the host address.
            hostPeer = hostNetwork.PeerToPeerNetworker(hostLobby, true, false);
            OnAddress("127.0.0.1", hostPeer.SetupServer);
            Host = factory.CreateDwergheimServer(sim, simFactory, ScriptRunner(), hostPeer, new NullUIEventHandler(), new NullDwergheimAudioPlayer(), true);
            // Data that arrives at the host peer is handed to the host server.
            hostPeer.DataReceiver = Host;
            // Done only when the client server exists and runs, neither side is paused, and each
            // simulation holds exactly one tribe.
            RunUntil(() => Client != null && Client.IsGameRunning && !Client.IsPaused && !Host.IsPaused
                           && Client.Simulation.TribeCount == 1 && Host.Simulation.TribeCount == 1);
        }

        /// <summary>
        /// Calls Frame every 5 ms and fails with "timed out" after timeoutSeconds, which defaults
        /// to 30.
        /// </summary>
        internal void RunUntil(Func<bool> isDone, int timeoutSeconds = 30)
        {
            var clock = Stopwatch.StartNew();
            while (!isDone())
            {
                Assert.True(clock.Elapsed < TimeSpan.FromSeconds(timeoutSeconds), "timed out");
                Frame();
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// One frame of each program: the host as Dedicated.Update, the client as Gameplay.Update.
        /// </summary>
        private void Frame()
        {
            hostLobby.Update();
            if (hostPeer != null)
            {
                // 0.005 seconds is passed as elapsed time, the length of RunUntil's sleep between
                // frames.
                hostPeer.UpdateConnectivity(0.005f);
                UpdateServer(Host, hostPeer, hostTimer);
            }

            if (clientPeer == null)
            {
                clientLobby.Update(0.005f);
                if (hasClientGameStarted)
                {
                    // Once OnStartClientGame has fired, the client lobby gives way to a
                    // peer-to-peer networker, and its listener is detached so no more lobby
                    // callbacks reach this object.
                    clientPeer = clientNetwork.PeerToPeerNetworker(clientLobby, false, false);
                    clientLobby.Listener = null;
                    OnAddress("127.0.0.2", clientPeer.SetupServer);
                }
            }
            else
            {
                clientPeer.UpdateConnectivity(0.005f);
                // Created at most once, because Client is no longer null afterwards, and only once
                // the client's network is fully connected.
                if (Client == null && clientPeer.IsNetworkFullyConnected)
                {
                    // Unlike the host, the client passes no sim and brings its own tribe for
                    // ClientId.
                    Client = factory.CreateDwergheimServerWithLocalTribe(null, simFactory, ScriptRunner(), Tribe(), clientPeer, new NullUIEventHandler(), new NullDwergheimAudioPlayer(), false);
                    clientPeer.DataReceiver = Client;
                    // Restarted so the client's first tick does not include time from before it
                    // existed.
                    clientTimer.Restart();
                }
                UpdateServer(Client, clientPeer, clientTimer);
            }
        }

        private static void UpdateServer(DwergheimServing server, PeerToPeerNetworking network, Stopwatch timer)
        {
            if (server == null || !network.IsNetworkFullyConnected)
            {
                // Restarting here keeps time from building up while a server is missing or
                // disconnected.
                timer.Restart();
                return;
            }
            // At most one networked tick a frame, so a tick can be told from the frame that ran it.
            var ticks = Math.Min(timer.ElapsedTicks, Stopwatch.Frequency / 10);
            // The cap is a tenth of a second. With a Frequency of 10,000,000, a 250 ms gap of
            // 2,500,000 ticks is cut to 1,000,000.
            timer.Restart();
            if (server.IsGameRunning)
            {
                // Running servers get raw Stopwatch ticks, while UpdateStartGame gets the same
                // span converted to seconds.
                server.Update(ticks);
            }
            else
            {
                server.UpdateStartGame((float)ticks / Stopwatch.Frequency);
                // Only the host unpauses, and only once its game is running and paused.
                if (server.IsGameRunning && server.IsPaused && network.IsHost)
                {
                    server.TogglePause();
                }
            }
        }

        private StoriedTribeState Tribe()
        {
            // The pool is created with null and the chosen tribe is taken, then each member gets
            // an empty story keyed by its entity id.
            var tribeCreator = simFactory.CreateTribeFactory(ClientId);
            tribeCreator.CreatePool(null);
            var tribe = new StoriedTribeState { Tribe = tribeCreator.GetChosenTribe() };
            foreach (var agent in tribe.Tribe.Members)
            {
                tribe.Stories.Add(StoryState.Empty(agent.EntityState.Id));
            }
            return tribe;
        }

        private ScriptRunning ScriptRunner() => factory.CreateScriptRunner(Path.Combine(AppContext.BaseDirectory, "Content", "Scripts"));

        /// <summary>
        /// Sets the local address only while create runs, and clears it in finally even if create
        /// throws.
        /// </summary>
        private static T OnAddress<T>(string address, Func<T> create)
        {
            Environment.SetEnvironmentVariable(LocalAddressSetting, address);
            try
            {
                return create();
            }
            finally
            {
                Environment.SetEnvironmentVariable(LocalAddressSetting, null);
            }
        }

        /// <summary>
        /// Wraps an action as a function that returns 0, so the generic overload can be reused.
        /// </summary>
        private static void OnAddress(string address, Action create) => OnAddress(address, () => { create(); return 0; });

        /// <summary>
        /// Stores only the count of client endpoints.
        /// </summary>
        public void ClientsChanged(List<IPEndPoint> clientEndpoints) => clientCount = clientEndpoints.Count;

        public void OnStartClientGame() => hasClientGameStarted = true;

        /// <summary>
        /// The remaining lobby callbacks are left empty.
        /// </summary>
        public void ReceiveServerDescription(byte[] serverDescription, string serverAddress, int serverPort) { }

        public void WaitingForHostToStartGame() { }

        public void HostDidDisconnect() { }

        public void OnNetworkError() { }

        public void Dispose()
        {
            // Peers are shut down before lobbies, and each peer only if it was created.
            clientPeer?.Shutdown();
            hostPeer?.Shutdown();
            clientLobby.Shutdown();
            hostLobby.Shutdown();
            SynchronizationContext.SetSynchronizationContext(previousContext);
        }
    }
}
