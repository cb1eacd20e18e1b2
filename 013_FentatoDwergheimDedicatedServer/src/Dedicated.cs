/*
 * Runs the game headless as a dedicated host: it opens a lobby, waits for clients, and then drives
 * a server simulation in a loop paced to 60 updates per second. Initialise builds the factories
 * and lobby and registers this instance as the lobby's listener, after which Run calls Update
 * repeatedly until an exit flag is set or cancellation is requested. The lobby's ClientsChanged
 * callback starts the game when clients first appear, pauses it when all leave, and resets an idle
 * timer that can save and shut the server down. Worlds are loaded from and saved to a file whose
 * .drg extension selects plain rather than Base64-encoded storage.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.GameNetwork;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Threading;

namespace Fentato.Dwergheim.DedicatedServer
{
    public class Dedicated : HostLobbyNetworkListening
    {
        /// <summary>
        /// Save target used when no world filename was given.
        /// </summary>
        public const string FallbackSaveFile = "LatestWorld.drg";

        /// <summary>
        /// Smallest wait, in milliseconds, handed to the sleeper; shorter remaining waits are spun
        /// out instead.
        /// </summary>
        private const int ThresholdSleepDurationInMilliseconds = 5;

        /// <summary>
        /// How many seconds before the idle timeout "Stopping" is printed.
        /// </summary>
        private const int NotifyOfStoppingBeforeTimeoutInSeconds = 5;
        
        private readonly DwergheimCreating factory;

        private readonly string worldFilename;
        private readonly int noClientsTimeoutSeconds;
        private readonly int notifyOfStoppingSeconds;
        private readonly long ticksPerSecond;
        private readonly Sleepy sleeper;
        private readonly long ticksPerMilliSecond;
        private readonly long ticksPerUpdate;
        /// <summary>
        /// updateTimer spans one loop pass from its restart in Run; gameTimer spans the time
        /// between simulation steps.
        /// </summary>
        private readonly Stopwatch updateTimer;
        private readonly Stopwatch gameTimer;
        
        private readonly long minTickDifference;
        
        private GameNetworkCreating gameNetworkFactory;
        private SimCreating simFactory;
        private GameStoring gameStorage;
        
        private HostLobbyNetworking hostLobby;
        private PeerToPeerNetworking peerToPeerNetworker;
        private DwergheimServing server;

        /// <summary>
        /// Seconds spent with no clients; reset on every client change.
        /// </summary>
        private float noClientsTimer;

        private int clientCount;

        private bool didNotifyOfStopping;

        /// <summary>
        /// Running total of how far frames ran over (positive) or under (negative) ticksPerUpdate,
        /// used to shorten or lengthen the next wait.
        /// </summary>
        private long tickAccumulator;
        
        internal bool ShouldExit { get; private set; }

        public Dedicated(DwergheimCreating factory)
            : this(factory, null)
        {
        }

        public Dedicated(DwergheimCreating factory, string worldFilename)
            : this(factory, worldFilename, -1)
        {
        }

        /// <summary>
        /// A timeout of zero or less disables the idle shutdown.
        /// </summary>
        public Dedicated(DwergheimCreating factory, string worldFilename, int noClientsTimeoutSeconds)
            : this(factory, worldFilename, noClientsTimeoutSeconds, Stopwatch.Frequency, new Sleeper())
        {
        }

        /// <summary>
        /// Lets the tick rate and sleeper be supplied; the public constructors pass
        /// Stopwatch.Frequency and a new Sleeper.
        /// </summary>
        internal Dedicated(
            DwergheimCreating factory,
            string worldFilename,
            int noClientsTimeoutSeconds,
            long ticksPerSecond,
            Sleepy sleeper)
        {
            this.factory = factory;
            this.worldFilename = worldFilename;
            this.noClientsTimeoutSeconds = noClientsTimeoutSeconds;
            this.ticksPerSecond = ticksPerSecond;
            this.sleeper = sleeper;
            // For a frequency of 10,000,000 this gives 10,000 ticks per millisecond, 166,666 ticks
            // per update (integer division) and a minimum difference of 100 ticks.
            ticksPerMilliSecond = ticksPerSecond / 1000;
            ticksPerUpdate = ticksPerSecond / 60;
            minTickDifference = ticksPerMilliSecond / 100;
            updateTimer = new Stopwatch();
            gameTimer = new Stopwatch();
            ShouldExit = false;
            if (noClientsTimeoutSeconds > 0)
            {
                // A 60 second timeout gives 55; a 3 second timeout clamps to 0, so the notice
                // comes at once.
                notifyOfStoppingSeconds = Math.Max(0, noClientsTimeoutSeconds - NotifyOfStoppingBeforeTimeoutInSeconds);
            }
            
            Log.Trace($"StopWatch frequency: {Stopwatch.Frequency}", 1);
            Log.Trace($"ticksPerUpdate: {ticksPerUpdate}", 1);
            Log.Trace($"minTickDifference: {minTickDifference}", 1);
        }

        /// <summary>
        /// Must run before Run; afterwards the lobby reports client changes through ClientsChanged.
        /// </summary>
        public void Initialise()
        {
            gameNetworkFactory = factory.CreateGameNetworkFactory(
                factory.CreateNetworkFactory(),
                65398,
                65399);
            gameNetworkFactory.LocalPeerId = "DedicatedServerPeerId";
            simFactory = factory.CreateSimFactory();
            gameStorage = factory.CreateGameStorage();
            
            var serverDescription = new ServerDescription
            {
                Name = "Dwerg Saga Dedicated Server",
            };
            hostLobby = gameNetworkFactory.HostLobbyNetworker(SimpleSerializer.Serialize(serverDescription));
            hostLobby.Listener = this;
            hostLobby.SetupServer();
        }

        /// <summary>
        /// Update blocks to pace the loop, so each pass covers one frame; cancellation is checked
        /// only after an update and saves before returning.
        /// </summary>
        public void Run(CancellationToken token)
        {
            while (!ShouldExit)
            {
                var deltaSeconds = (float)updateTimer.Elapsed.TotalSeconds;
                updateTimer.Restart();
                Update(deltaSeconds);
                if (token.IsCancellationRequested)
                {
                    Save();
                    Log.Trace("Exiting", 1);
                    return;
                }
            }
        }

        /// <summary>
        /// Receives the full current client list, not just the change.
        /// </summary>
        public void ClientsChanged(List<IPEndPoint> clientEndpoints)
        {
            Log.Trace($"Clients changed:", 1);
            foreach (var c in clientEndpoints)
            {
                Log.Trace($"Client: {c}", 1);
            }
            
            clientCount = clientEndpoints.Count;
            // A game is started only while no server exists; later reconnects reuse the existing
            // server.
            if (server == null && clientCount > 0)
            {
                StartGame();
            }
            else if (server != null && clientCount == 0)
            {
                // All clients leaving pauses the game rather than ending it.
                if (!server.IsPaused)
                {
                    server.TogglePause();
                }
            }

            // Any change, joining or leaving, restarts the idle countdown.
            noClientsTimer = 0;
            if (didNotifyOfStopping && clientCount > 0)
            {
                System.Console.WriteLine("Running");
                didNotifyOfStopping = false;
            }
        }
        
        internal void Exit()
        {
            ShouldExit = true;
        }

        /// <summary>
        /// Only the lobby runs until StartGame creates the peer networker.
        /// </summary>
        internal void Update(float deltaSeconds)
        {
            hostLobby.Update();

            if (peerToPeerNetworker != null)
            {
                peerToPeerNetworker.UpdateConnectivity(deltaSeconds);
                if (peerToPeerNetworker.IsNetworkFullyConnected)
                {
                    // Stopwatch ticks since the previous simulation step.
                    var tickDelta = gameTimer.ElapsedTicks;
                    gameTimer.Restart();
                    if (server.IsGameRunning)
                    {
                        server.Update(tickDelta);
                    }
                    else
                    {
                        server.UpdateStartGame(deltaSeconds);
                        if (server.IsGameRunning)
                        {
                            // Once the start sequence finishes, the game is unpaused in case
                            // clients left while it was starting.
                            if (server.IsPaused)
                            {
                                server.TogglePause();
                            }
                        }
                    }
                }
                else
                {
                    // Restarting while not fully connected keeps the wait from reaching the server
                    // later as one large tick delta.
                    gameTimer.Restart();
                }
            }
            else
            {
                gameTimer.Restart();
            }
            
            HandleNoClients(deltaSeconds);
            MaintainConstantUpdateDuration();
        }

        /// <summary>
        /// Loads the named world if one was given; with no name or any load failure it generates a
        /// new one.
        /// </summary>
        private void StartGame()
        {
            var uiHandler = new NullUIEventHandler();
            var dwergheimAudio = new NullDwergheimAudioPlayer();
            SimUpdating sim = null;

            if (!string.IsNullOrEmpty(worldFilename))
            {
                string result;
                if (worldFilename.ToLowerInvariant().EndsWith(".drg"))
                {
                    result = gameStorage.LoadGame(worldFilename);
                }
                else
                {
                    result = gameStorage.LoadGameBase64Encoded(worldFilename);
                }
                // Success is recognised only by this exact message; any other text is logged and a
                // world is generated instead.
                if (result == "World loaded OK.")
                {
                    sim = simFactory.CreateSimFromState(gameStorage.GameState, uiHandler, dwergheimAudio);
                    Log.Trace($"Loaded world: {worldFilename}", 1);
                }
                else
                {
                    Log.Trace(result, 1);
                }
            }

            if (sim == null)
            {
                // Uses the first configured size and a seed from current UTC ticks truncated to
                // int.
                sim = simFactory.CreateGeneratedSim(
                    WorldSizeConfiguration.Sizes[0],
                    (int)DateTime.UtcNow.Ticks,
                    uiHandler,
                    dwergheimAudio);
            }
            
            // The lobby is told first, the peer networker is built from it, and setting
            // DataReceiver last routes received data to the new server.
            hostLobby.OnStartGame();
            peerToPeerNetworker = gameNetworkFactory.PeerToPeerNetworker(hostLobby, true, false);
            peerToPeerNetworker.SetupServer();

            var containerPath = Path.Combine("Content", "Scripts");
            var scriptRunner = factory.CreateScriptRunner(containerPath);
            server = factory.CreateDwergheimServer(
                sim,
                simFactory,
                scriptRunner,
                peerToPeerNetworker,
                uiHandler,
                dwergheimAudio,
                true);
            peerToPeerNetworker.DataReceiver = server;
            
            // Keeps setup time out of the first update and game deltas.
            gameTimer.Restart();
            updateTimer.Restart();
        }

        /// <summary>
        /// Counts only while there are no clients and a positive timeout; since clientCount starts
        /// at 0 this also runs before anyone joins, when Save does nothing. With a 60 second
        /// timeout, "Stopping" prints at 55 s and the server saves and exits at 60 s.
        /// </summary>
        private void HandleNoClients(float deltaSeconds)
        {
            if (clientCount == 0)
            {
                if (noClientsTimeoutSeconds > 0)
                {
                    noClientsTimer += deltaSeconds;
                    if (noClientsTimer >= noClientsTimeoutSeconds)
                    {
                        Save();
                        Exit();
                    }
                    else if (!didNotifyOfStopping && noClientsTimer >= notifyOfStoppingSeconds)
                    {
                        System.Console.WriteLine("Stopping");
                        didNotifyOfStopping = true;
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing until a game has been started.
        /// </summary>
        private void Save()
        {
            if (server != null)
            {
                var save = server.Simulation.StateForSave();
                var filename = worldFilename;
                if (string.IsNullOrEmpty(filename))
                {
                    filename = FallbackSaveFile;
                }
                
                Log.Trace($"Saving to {filename}", 1);
                if (filename.ToLowerInvariant().EndsWith(".drg"))
                {
                    gameStorage.SaveGame(save, filename);
                }
                else
                {
                    gameStorage.SaveGameBase64Encoded(save, filename);
                }
            }
        }

        /// <summary>
        /// Holds each frame to ticksPerUpdate by sleeping for long remaining waits and spinning
        /// through short ones, then carries the over- or undershoot into tickAccumulator.
        /// </summary>
        private void MaintainConstantUpdateDuration()
        {
            long ticksToNextUpdate;
            long sleepDurationInMilliSeconds = 0;
            do
            {
                // A positive accumulator from late frames shortens this wait; a negative one
                // lengthens it.
                ticksToNextUpdate = ticksPerUpdate - (updateTimer.ElapsedTicks + tickAccumulator);

                if (ticksToNextUpdate <= minTickDifference)
                {
                    sleepDurationInMilliSeconds = 0;
                    break;
                }

                // Sleeping stops minTickDifference short of the target; below 5 ms the loop
                // re-measures, spinning until the remainder falls to minTickDifference or less.
                sleepDurationInMilliSeconds = (ticksToNextUpdate - minTickDifference) / ticksPerMilliSecond;
            }
            while (sleepDurationInMilliSeconds < ThresholdSleepDurationInMilliseconds);

            if (sleepDurationInMilliSeconds > 0)
            {
                sleeper.Sleep((int)sleepDurationInMilliSeconds);
            }
            // At 166,666 ticks per update, a 100,000 tick update with zero accumulator sleeps 6
            // ms; if the frame then ends at 160,000 ticks, the accumulator becomes -6,666 and the
            // next frame waits that much longer.
            tickAccumulator += updateTimer.ElapsedTicks - ticksPerUpdate;
        }
    }
}
