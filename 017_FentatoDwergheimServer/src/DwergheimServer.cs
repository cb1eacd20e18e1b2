/*
 * Runs a game simulation either locally at a 60 Hz step or in lockstep with networked peers at a
 * 10 Hz step, and checks network.IsLocal on every call to pick the path. Network callbacks decode
 * each message by its first byte and mostly defer the work as closures in queuedActions, which
 * each update drains one at a time before the simulation advances. Job commands are scheduled a
 * fixed number of ticks ahead and grouped by tick, so every peer executes them on the same tick.
 * The host drives setup and recovery through per-command acknowledgement sets: a new simulation,
 * then tribe broadcasts, then a timed start. Pauses are timed from round-trip measurements so
 * peers toggle together, and a checksum mismatch against the host triggers a full state resynch.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.GameNetwork;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MathExtensions;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Fentato.Dwergheim.Server
{
    /// <summary>
    /// Network callbacks (ReceiveData, PeerDisconnected, NewPeerConnected) mostly push work into
    /// queuedActions, so the ordinary dictionaries and sets are touched when those actions run
    /// inside Update or UpdateStartGame. A few cases, such as StartGame and HostId, write fields
    /// directly from the callback.
    /// </summary>
    public class DwergheimServer : GameControlling, DataReceiving, JobCommandHandling, DwergheimServing
    {
        /// <summary>
        /// Keyed by the game tick a command must execute on. Each tick's queue is kept sorted by
        /// TribeId (see Enqueue), so peers that received the same commands in different orders
        /// still run them in one order. UpdateNetworked removes a tick's entry when it simulates
        /// that tick.
        /// </summary>
        private readonly ConcurrentDictionary<ulong, ConcurrentQueue<JobCommand>> receivedCommands = 
                    new ConcurrentDictionary<ulong, ConcurrentQueue<JobCommand>>();

        /// <summary>
        /// FIFO of deferred work filled by network callbacks and by the host's handshake steps.
        /// UpdateQueuedActions runs at most one entry per call.
        /// </summary>
        private readonly ConcurrentQueue<Action> queuedActions = new ConcurrentQueue<Action>();
        /// <summary>
        /// Remote peers that asked the host for full state, or whose reported tick differed from
        /// the host's. ContinueWithSimulationSynch and ResetGameForAllPeers consume and clear it.
        /// </summary>
        private readonly HashSet<string> peersRequestingState = new HashSet<string>();
        /// <summary>
        /// For each broadcast command still awaiting receipt, the remote peers that have not
        /// acknowledged it yet. When a set empties, HandleReceivedAcknowledgementFromAllPeersFor
        /// runs the next step. While the Tribe key is present, SpawnTribesAndAcknowledge cannot
        /// start the game.
        /// </summary>
        private readonly Dictionary<NetCommandId, HashSet<string>> waitingForPeersToAcknowledgeCommandReceipt = new Dictionary<NetCommandId, HashSet<string>>();
        /// <summary>
        /// Ticks reported by peers in their AcknowledgeReadyForSynch replies. Peers whose tick
        /// differs from the host's get full state; the rest get only the random seed.
        /// </summary>
        private readonly Dictionary<string, ulong> gameTicksOfPeersReadyForSynch = new Dictionary<string, ulong>();

        // For immediate (local) simulation
        public const float LocalSimulationGameTickDuration = 1.0f / 60.0f; // 60 times a second (60 Hz)
        /// <summary>
        /// Converted once. Scripts receive this step unscaled, while the simulation receives it
        /// multiplied by the play speed.
        /// </summary>
        private static readonly FixedPoint localFixedGameTickDuration = FixedPoint.FromFloat(LocalSimulationGameTickDuration);
        public int PlaySpeed => localPlaySpeedMultiplier.IntValue;
        /// <summary>
        /// Reset to 1 by every assignment to IsPaused, so any pause or resume also cancels fast
        /// play.
        /// </summary>
        private FixedPoint localPlaySpeedMultiplier = FixedPoint.FromInt(1);
        /// <summary>
        /// Tick at which UpdateLocal re-pauses after a single step; it starts at zero. The IsPaused
        /// setter also compares it with gameTick + 1 to report a single-step resume to the UI.
        /// </summary>
        private ulong pauseOnGameTick;

        // For networked (multiplayer) simulation
        public const float NetworkedSimulationGameTickDuration = 0.1f; // 10 times a second (10Hz)
        public string LocalPeerId => network.LocalPeerId;
        /// <summary>
        /// Networked commands run two ticks after they are issued (0.2 s at 10 Hz). This gives the
        /// broadcast copy time to reach the other peers before that tick is simulated.
        /// </summary>
        public const ulong CommandGameTickDelay = 2;
        private FixedPoint networkedFixedGameTickDuration = FixedPoint.FromFloat(NetworkedSimulationGameTickDuration);
        /// <summary>
        /// Set from the sender of the HostId message. Acknowledgements and synch requests are sent
        /// to this peer, and PeerDisconnected compares against it to spot the host leaving.
        /// </summary>
        private string hostPeerId;
        /// <summary>
        /// Set by NewPeerConnected. On the host it makes the next landed pause reset the game for
        /// everyone; on a client it makes the HostId message call OnNewGameWhileGameInProgress.
        /// ResetGameForAllPeers and CreatePeerSimFromState clear it.
        /// </summary>
        protected bool newPeersJoinedWhileGameIsRunning;
        public string LocalTribeId { get; protected set; } = "";

        /// <summary>
        /// Fixed-step loop driven by an accumulator of raw clock ticks. Example: with
        /// ticksPerSecond of 10,000,000, one local game tick is 160,000 ticks, so a frame delta of
        /// 400,000 runs two game ticks and carries 80,000 into the next call.
        /// </summary>
        private void UpdateLocal(long deltaTicks)
        {
            // While paused the accumulator is not fed, so paused time never turns into catch-up
            // ticks. The IsPaused setter also zeroes the accumulator on each change.
            if (IsPaused)
            {
                return;
            }

            tickAccumulator += deltaTicks;
            while (tickAccumulator >= ticksPerLocalGameTick)
            {
                tickAccumulator -= ticksPerLocalGameTick;

                // Scripts advance by the plain 1/60 s. At play speed 3 the simulation advances
                // 3/60 s per iteration, but gameTick still goes up by only one.
                scriptRunner.Update(LocalPeerId, localFixedGameTickDuration);
                Simulation.Update(localFixedGameTickDuration * localPlaySpeedMultiplier, gameTick);

                gameTick++;

                // The check runs after the increment. Starting at tick 40 with pauseOnGameTick 41,
                // tick 40 is simulated, gameTick becomes 41, and the game pauses again.
                if (gameTick == pauseOnGameTick)
                {
                    IsPaused = true;
                }
            }
        }

        /// <summary>
        /// In local play a command runs at once with no tick scheduling. It is always attributed to
        /// the local peer, whatever TribeId it arrived with.
        /// </summary>
        private void HandleJobCommandLocal(JobCommand command)
        {
            command.TribeId = network.LocalPeerId;
            ExecuteJobCommand(command, true);

            // While paused, a UI command still gets one simulated tick so the simulation reflects
            // it; UpdateLocal then pauses again on the next tick boundary.
            if (IsPaused && IsUICommand(command.Cmd))
            {
                AdvanceGameOneTickLocal();
            }
        }

        private void TogglePauseLocal()
        {
            IsPaused = !IsPaused;
        }

        /// <summary>
        /// pauseOnGameTick must be set before IsPaused is cleared, because the setter compares it
        /// with gameTick + 1 to tell the UI that this resume is a single step.
        /// </summary>
        private void AdvanceGameOneTickLocal()
        {
            pauseOnGameTick = gameTick + 1;
            IsPaused = false;
        }

        /// <summary>
        /// The multiplier is not range-checked. It is written both to the field and to the
        /// simulation, and the next change to IsPaused resets it to 1.
        /// </summary>
        private void SetPlaySpeedLocal(int multiplier)
        {
            localPlaySpeedMultiplier = FixedPoint.FromInt(multiplier);
            Simulation.PlaySpeed = localPlaySpeedMultiplier;
        }

        /// <summary>
        /// The SpawnTribe..Script test compares enum values numerically, so any id declared between
        /// those two members also counts as a UI command.
        /// </summary>
        private bool IsUICommand(JobCommandId commandId)
        {
            return ((commandId == JobCommandId.PauseSimulation)
                    || (commandId == JobCommandId.PlaySimulation)
                    || (commandId == JobCommandId.SetFastestPlaySpeed)
                    || (commandId >= JobCommandId.SpawnTribe && commandId <= JobCommandId.Script)
                    || IsScriptCommand(commandId));
        }

        /// <summary>
        /// Counts down to IsGameRunning. The countdown only moves once the action queue is empty
        /// and a start is under way, and on the host only once no acknowledgement set is pending.
        /// Example: with startGameDelay 0.1 and 16 ms frames, it reaches zero on the seventh
        /// qualifying frame.
        /// </summary>
        public void UpdateStartGame(float deltaSeconds)
        {
            UpdateQueuedActions();

            if (queuedActions.Count == 0 && isStarting)
            {
                if (!isHost || waitingForPeersToAcknowledgeCommandReceipt.Count <= 0)
                {
                    startGameDelay -= deltaSeconds;
                }
            }
        }

        /// <summary>
        /// Set by a received StartGame, by SendStartGameCommands and by the constructor; it gates
        /// the countdown in UpdateStartGame.
        /// </summary>
        bool isStarting = false;
        public float WaitForClientsBeforeStarting;

        /// <summary>
        /// Hook for subclasses. It receives the simulation captured when HostId arrived, taken
        /// before the queued action runs, since CreateSimulation may replace Simulation later.
        /// </summary>
        protected virtual void OnNewGameWhileGameInProgress(SimUpdating previousSim)
        {
        }

        /// <summary>
        /// Every message is one NetCommandId byte followed by a payload. Most cases deserialize now
        /// and defer the effect to queuedActions. JobCommand goes straight into the concurrent
        /// receivedCommands, while StartGame and HostId change fields immediately. Unknown ids are
        /// ignored.
        /// </summary>
        public void ReceiveData(byte[] data, string from)
        {
            // An empty packet throws here, because there is no first byte to read.
            NetCommandId netCommand = (NetCommandId)data[0];
            Log.Trace("Cmd: " + netCommand.ToString());

            switch (netCommand)
            {
                case NetCommandId.Tribe:
                    {
                        var tribe = SimpleSerializer.Deserialize<TribeState>(data, 1, data.Length - 1);
                        queuedActions.Enqueue(() => {
                            HandleReceiveTribe(tribe);
                        });
                        break;
                    }
                case NetCommandId.StartGame:
                    {
                        // A client records the host-computed countdown and pauses. Setting
                        // togglePauseAfterDelay to -1 drops any pause flip still pending, and
                        // pauseCommand returns to a user pause.
                        startGameDelay = SimpleSerializer.Deserialize<float>(data, 1, data.Length - 1);
                        pauseCommand = NetCommandId.TogglePause;
                        togglePauseAfterDelay = -1.0f;
                        IsPaused = true;
                        isStarting = true;
                        break;
                    }
                // Both pause kinds behave the same on receipt: the payload is the delay in seconds
                // after which UpdatePauseToggle flips the pause state.
                case NetCommandId.TogglePause:
                case NetCommandId.ToggleSystemPause:
                    {
                        var delay = SimpleSerializer.Deserialize<float>(data, 1, data.Length - 1);
                        queuedActions.Enqueue(() => {
                            Log.Trace("Received pause with delay: " + delay.ToString());
                            togglePauseAfterDelay = delay;
                        });
                        break;
                    }
                case NetCommandId.Checksum:
                    {
                        var checksum = SimpleSerializer.Deserialize<ChecksumCommand>(data, 1, data.Length - 1);

                        queuedActions.Enqueue(() => {
                            HandleReceivedChecksum(checksum);
                        });

                        break;
                    }

                case NetCommandId.JobCommand:
                    {
                        var command = SimpleSerializer.Deserialize<JobCommand>(data, 1, data.Length - 1);
                        // The sender's connection id overrides any TribeId in the payload, so a
                        // peer can only issue commands for its own tribe.
                        command.TribeId = from;

                        Enqueue(command);
                        break;
                    }
                case NetCommandId.DidReceiveCommand:
                    {
                        queuedActions.Enqueue(() => {
                            HandleReceivedAcknowledgementOf(data, from);
                        });
                        break;
                    }
                // The same id means two things. Sent to the host, it is a request
                // (RequestSimulationSynchFromHost sends it with no payload); sent to a client, it
                // carries the full GameState.
                case NetCommandId.SimulationSynch:
                    {
                        if (isHost)
                        {
                            queuedActions.Enqueue(() => {
                                HandlePeerRequestingSynch(from);
                            });
                        }
                        else
                        {
                            var simState = SimpleSerializer.Deserialize<GameState>(data, 1, data.Length - 1);
                            queuedActions.Enqueue(() => {
                                RecreateSimulation(simState);
                            });
                        }
                        break;
                    }
                case NetCommandId.NewSimulation:
                    {
                        var simState = SimpleSerializer.Deserialize<GameState>(data, 1, data.Length - 1);
                        queuedActions.Enqueue(() => {
                            CreateSimulation(simState);
                        });
                        break;
                    }
                // Peers whose tick already matched the host get only the seed. Reseeding the
                // simulation's random source lines its future ticks up with the host's, and a
                // missing simulation is skipped.
                case NetCommandId.SetRandomSeed:
                    {
                        int seed = SimpleSerializer.Deserialize<int>(data, 1, data.Length - 1);
                        queuedActions.Enqueue(() => {
                            Log.Trace("*** ResetRandomWithSeed *** : " + ((ulong)seed).ToString());
                            Log.Trace("At gameTick: " + GameTick.ToString());
                            this.Simulation?.ResetWithSeed(seed);
                        });
                        break;
                    }
                // The host broadcasts HostId first in EnqueuePreGameActions, so its sender becomes
                // the peer all acknowledgements go to.
                case NetCommandId.HostId:
                    {
                        hostPeerId = from;

                        if (newPeersJoinedWhileGameIsRunning)
                        {
                            var currentSim = Simulation;

                            queuedActions.Enqueue(() => {
                                OnNewGameWhileGameInProgress(currentSim);
                            });
                        }
                        break;
                    }
                // The reply is deferred until this peer is paused; see
                // WhenPausedSendHostAcknowledgementAndGameTick.
                case NetCommandId.AcknowledgeReadyForSynch:
                    {
                        queuedActions.Enqueue(() => {
                            WhenPausedSendHostAcknowledgementAndGameTick();
                        });
                        break;
                    }
                case NetCommandId.StartBroadcastingTribes:
                    {
                        queuedActions.Enqueue(() => {
                            HandleReceiveStartBroadcastingTribes();
                        });
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// When the host leaves, only the UI is told. When another peer leaves, the peer is purged
        /// from every pending handshake.
        /// </summary>
        public void PeerDisconnected(string peerId)
        {
            if (peerId == hostPeerId)
            {
                queuedActions.Enqueue(() => {
                    uiHandler.HostDisconnected();
                });
            }
            else
            {
                queuedActions.Enqueue(() => {
                    HandlePeerDisconnected(peerId);
                });
            }
        }

        public void HostDisconnected()
        {
            queuedActions.Enqueue(() => {
                uiHandler.HostDisconnected();
            });
        }

        /// <summary>
        /// Removes the peer from every pending acknowledgement set and treats any set that becomes
        /// empty as fully acknowledged. Example: NewSimulation is waiting on {A, B}, B has already
        /// acked, and A disconnects; the set empties and the tribe phase starts. The keys are
        /// collected first because the completion handler removes and adds dictionary entries,
        /// which would break the foreach.
        /// </summary>
        private void HandlePeerDisconnected(string peerId)
        {
            var waitingKeysForDeletion = new List<NetCommandId>();

            foreach (var waiters in waitingForPeersToAcknowledgeCommandReceipt)
            {
                var netCommand = waiters.Key;
                var waitingPeerIds = waiters.Value;
                
                waitingPeerIds.Remove(peerId);
                if (waitingPeerIds.Count == 0)
                {
                    waitingKeysForDeletion.Add(netCommand);
                }
            }

            foreach (var key in waitingKeysForDeletion)
            {
                HandleReceivedAcknowledgementFromAllPeersFor(key);
            }

            // Remove them from the peers that are waiting for a sim synch
            peersRequestingState.Remove(peerId);

            // Remove them from the peers that are all ready for sim synch
            gameTicksOfPeersReadyForSynch.Remove(peerId);

            // Simulation may be null, hence the conditional call; the script runner is called
            // unconditionally.
            scriptRunner.RemoveTribe(peerId);
            Simulation?.RemoveTribe(peerId);
        }

        /// <summary>
        /// On the host: if already paused, the reset is queued at once; otherwise a system pause is
        /// forced, and UpdatePauseToggle resets the game when the pause lands. On a client,
        /// startGameDelay becomes float.MaxValue, so IsGameRunning is false until a new StartGame
        /// arrives.
        /// </summary>
        public void NewPeerConnected(string newRemotePeerId)
        {
            Log.Trace("     GameServer:- NewPeerConnected");

            newPeersJoinedWhileGameIsRunning = true;

            if (isHost)
            {
                if (isPaused)
                {
                    queuedActions.Enqueue(ResetGameForAllPeers);
                }
                else
                {
                    queuedActions.Enqueue(ForceSystemPause);
                }
            }
            else
            {
                startGameDelay = float.MaxValue;
            }
        }

        /// <summary>
        /// Full state with the current tick; it is what SimulationSynch sends and what the
        /// constructor sends on a networked host start.
        /// </summary>
        public GameState State()
        {
            return new GameState()
            {
                Tick = gameTick,
                Simulation = Simulation.State()
            };
        }

        /// <summary>
        /// Uses the simulation's save form; ResetGameForAllPeers rebuilds host and peers from this
        /// one snapshot.
        /// </summary>
        GameState StateWithoutAgents()
        {
            return new GameState()
            {
                Tick = gameTick,
                Simulation = Simulation.StateForSave()
            };
        }

        protected virtual SimUpdating RecreateHostSimFromState(SimState simState)
        {
            return simFactory.CreateSimFromState(simState, uiHandler, audio);
        }

        /// <summary>
        /// The host rebuilds its own simulation from the same snapshot it sends, so everyone
        /// restarts from identical state. Pending acknowledgements and synch bookkeeping are
        /// cleared because they refer to the simulation being replaced.
        /// </summary>
        void ResetGameForAllPeers()
        {
            Log.Trace("     GameServer:- ResetGameForAllPeers");

            startGameDelay = float.MaxValue; // Don't auto restart unpause game
            newPeersJoinedWhileGameIsRunning = false;

            Log.Trace("Clearing peersRequestingState");
            peersRequestingState.Clear();

            // Reset caches
            this.waitingForPeersToAcknowledgeCommandReceipt.Clear();
            this.gameTicksOfPeersReadyForSynch.Clear();

            // The snapshot is serialized before Simulation is replaced, so the bytes sent and the
            // host's new simulation both come from the old simulation's state.
            var gameState = StateWithoutAgents();
            var serialisedGameState = SimpleSerializer.Serialize(gameState);
            Simulation = RecreateHostSimFromState(gameState.Simulation);

            EnqueuePreGameActions(serialisedGameState);
        }

        /// <summary>
        /// The NewSimulation waiting set is filled before anything is broadcast, so an
        /// acknowledgement cannot arrive for a key that does not exist yet. Once every remote peer
        /// has acked, the tribe phase begins.
        /// </summary>
        void EnqueuePreGameActions(byte[] serialisedGameState)
        {
            Log.Trace("     GameServer:- EnqueuePreGameActions");

            this.waitingForPeersToAcknowledgeCommandReceipt[NetCommandId.NewSimulation] = new HashSet<string>();
            foreach (var peerId in this.network.RemotePeerIds)
            {
                this.waitingForPeersToAcknowledgeCommandReceipt[NetCommandId.NewSimulation].Add(peerId);
            }

            // HostId and NewSimulation are separate actions. Since the queue drains one action per
            // update, HostId goes out at least one update earlier, so peers know where to send
            // their NewSimulation acknowledgement.
            queuedActions.Enqueue(() =>
            {
                // Reset the peer list
                Broadcast(NetCommandId.HostId, new byte[0]);
            });
            queuedActions.Enqueue(() => {
                Broadcast(NetCommandId.NewSimulation, serialisedGameState);
            });
        }

        /// <summary>
        /// Order matters. One deferred action runs first, then the pause timer, and only then are
        /// 10 Hz ticks simulated. Each tick runs scripts, then the commands scheduled for that
        /// tick, then the simulation, then the checksum. Example: at 10,000,000 ticks per second,
        /// each game tick is 1,000,000 clock ticks.
        /// </summary>
        private void UpdateNetworked(long deltaTicks)
        {
            UpdateQueuedActions();
            UpdatePauseToggle(deltaTicks);

            if (IsPaused)
            {
                return;
            }

            tickAccumulator += deltaTicks;
            while (tickAccumulator >= ticksPerNetworkedGameTick)
            {
                tickAccumulator -= ticksPerNetworkedGameTick;

                var deltaGameTime = FixedPoint.FromFloat(NetworkedSimulationGameTickDuration);

                scriptRunner.Update(LocalPeerId, deltaGameTime);

                // Commands for tick N run immediately before the simulation updates tick N, and
                // their entry is removed as they run.
                if (receivedCommands.TryRemove(gameTick, out var commands))
                {
                    while (commands.TryDequeue(out var command))
                    {
                        // Passes whether this peer issued the command, comparing the overwritten
                        // TribeId with the local peer id.
                        ExecuteJobCommand(command, command.TribeId == network.LocalPeerId);
                    }
                }
                
                Simulation.Update(deltaGameTime, gameTick);

                Checksum();

                gameTick++;
            }
        }

        /// <summary>
        /// Commands are dropped while paused. Otherwise the command is stamped for gameTick + 2,
        /// queued locally and broadcast, so a command issued on tick 100 runs on tick 102 on every
        /// peer, the sender included.
        /// </summary>
        private void HandleJobCommandNetworked(JobCommand command)
        {
            if (!IsPaused)
            {
                var scheduledCommand = new JobCommand(command, network.LocalPeerId, gameTick + CommandGameTickDelay);

                Enqueue(scheduledCommand);
                Broadcast(scheduledCommand);
            }
        }

        /// <summary>
        /// Only the host acts, and only when no toggle is pending (delay below zero). pauseCommand
        /// latches the pause kind: during a system pause a user TogglePause is ignored until the
        /// unpause resets pauseCommand to None. The host's own flip is timed to land with the
        /// peers'.
        /// </summary>
        private void TogglePauseNetworked(NetCommandId command)
        {
            if (isHost && togglePauseAfterDelay < 0.0f)
            {
                if (pauseCommand == NetCommandId.None || command == pauseCommand)
                {
                    pauseCommand = command;

                    togglePauseAfterDelay = SendDelayedCommandToPeers(pauseCommand);
                    Log.Trace("Sent pause with delay: " + togglePauseAfterDelay.ToString());
                }
            }
        }

        /// <summary>
        /// Kind of pause currently active or pending; None while the game runs freely.
        /// </summary>
        NetCommandId pauseCommand;

        /// <summary>
        /// Building a peer simulation from host state ends the joined-mid-game condition, so the
        /// flag is cleared before creation.
        /// </summary>
        protected virtual SimUpdating CreatePeerSimFromState(SimState simState)
        {
            if (newPeersJoinedWhileGameIsRunning)
            {
                newPeersJoinedWhileGameIsRunning = false;
            }

            return simFactory.CreateSimFromState(simState, uiHandler, audio);
        }

        /// <summary>
        /// A client adopts the host's tick and state. It forgets any host checksum taken from the
        /// previous simulation, then acknowledges, which counts toward the host's NewSimulation
        /// set.
        /// </summary>
        void CreateSimulation(GameState gameState)
        {
            this.gameTick = gameState.Tick;
            Simulation = CreatePeerSimFromState(gameState.Simulation);

            this.checksumVerifier.ClearHostChecksum();

            SendHostAcknowledgementOf(NetCommandId.NewSimulation);
        }

        protected virtual void OnReceiveHostTribe()
        {
        }

        /// <summary>
        /// The default spawn uses no stories and an empty SimState.
        /// </summary>
        protected virtual void SpawnTribes()
        {
            SpawnTribes(new List<StoryState>(), new SimState());
        }

        /// <summary>
        /// Each tribe message adds one tribe. When the count reaches the peer count, tribes are
        /// spawned, and then the client acknowledges or the host tries to start.
        /// </summary>
        void HandleReceiveTribe(TribeState tribe)
        {
            AddTribe(tribe);

            if (!isHost && tribe.OwnerIdentity == hostPeerId)
            {
                OnReceiveHostTribe();
            }

            if (AreAllTribesAdded())
            {
                SpawnTribesAndAcknowledge();
            }
        }

        /// <summary>
        /// True when the simulation holds one tribe for each peer in network.PeerCount.
        /// </summary>
        protected virtual bool AreAllTribesAdded()
        {
            return Simulation.TribeCount == network.PeerCount || network.RemotePeerIds.Contains("DedicatedServerPeerId") && Simulation.TribeCount == network.PeerCount;
        }

        /// <summary>
        /// On the host, the start waits while the Tribe acknowledgement set still exists. If peers
        /// finish acking first, this call starts the game; if the host's tribes complete first, the
        /// Tribe case in HandleReceivedAcknowledgementFromAllPeersFor starts it.
        /// </summary>
        void SpawnTribesAndAcknowledge()
        {
            SpawnTribes();

            if (isHost)
            {
                if (!waitingForPeersToAcknowledgeCommandReceipt.ContainsKey(NetCommandId.Tribe))
                {
                    SendStartGameCommands();
                }
            }
            else
            {
                SendHostAcknowledgementOf(NetCommandId.Tribe);
            }
        }

        /// <summary>
        /// Runs the host-tribe hook first and then checks completeness, which covers tribes that
        /// had all arrived before this message.
        /// </summary>
        void HandleReceiveStartBroadcastingTribes()
        {
            OnReceiveHostTribe();

            if (AreAllTribesAdded())
            {
                SpawnTribesAndAcknowledge();
            }
        }

        /// <summary>
        /// On a client, a host checksum that disagrees with the local record triggers a request for
        /// full state.
        /// </summary>
        void HandleReceivedChecksum(ChecksumCommand checksum)
        {
            checksumVerifier.ReceiveHostChecksum(checksum);

            if (!checksumVerifier.AreChecksumsValid())
            {
                RequestSimulationSynchFromHost();
            }
        }

        /// <summary>
        /// The host pauses everyone and records the requester. The state itself is sent only after
        /// the pause lands, through UpdatePauseToggle and StartSimulationSynch.
        /// </summary>
        void HandlePeerRequestingSynch(string from)
        {
            ForceSystemPause();

            uiHandler.ShowMessage(UserMessage.GameState, $"Synching game state to peers. Please standby...");

            Log.Trace("Adding " + from + " to peersRequestingState");
            peersRequestingState.Add(from);
        }

        /// <summary>
        /// Running with nothing pending: a system pause is scheduled. Paused with an unpause
        /// pending: the host's timer is cancelled, so the guard in TogglePauseNetworked passes, and
        /// a fresh ToggleSystemPause is sent. Already paused with nothing pending, or running with
        /// a pause already pending: only pauseCommand is relabelled.
        /// </summary>
        void ForceSystemPause()
        {
            pauseCommand = NetCommandId.ToggleSystemPause;

            if (isPaused || togglePauseAfterDelay > 0.0f)
            {
                if (IsUnpausing())
                {
                    togglePauseAfterDelay = -1.0f;
                    TogglePauseNetworked(NetCommandId.ToggleSystemPause);
                }
            }
            else
            {
                TogglePauseNetworked(NetCommandId.ToggleSystemPause);
            }
        }

        bool IsUnpausing()
        {
            return isPaused && togglePauseAfterDelay > 0.0f;
        }

        /// <summary>
        /// The base version ignores localPeerId; it is passed for overrides.
        /// </summary>
        protected virtual SimUpdating RecreatePeerSimFromState(string localPeerId, SimState simState)
        {
            return simFactory.CreateSimFromState(simState, uiHandler, audio);
        }

        /// <summary>
        /// Same as CreateSimulation, but it acknowledges SimulationSynch. When the last requester
        /// does so, the host's set empties and the host sends the unpause. Available tools are
        /// refreshed to match the replaced state.
        /// </summary>
        void RecreateSimulation(GameState gameState)
        {
            this.gameTick = gameState.Tick;
            Simulation = RecreatePeerSimFromState(network.LocalPeerId, gameState.Simulation);

            this.checksumVerifier.ClearHostChecksum();

            SendHostAcknowledgementOf(NetCommandId.SimulationSynch);
            uiHandler.UpdateAvailableTools();
        }

        /// <summary>
        /// The host's own countdown becomes half the largest round-trip time, the moment the peers'
        /// delayed StartGame messages reach zero. The host pauses and marks the start so
        /// UpdateStartGame can count down.
        /// </summary>
        void SendStartGameCommands()
        {
            startGameDelay = SendDelayedCommandToPeers(NetCommandId.StartGame);
            pauseCommand = NetCommandId.TogglePause;

            isStarting = true;
            IsPaused = true;
        }

        /// <summary>
        /// Peers get different delays so that every peer acts at about the same moment. Example:
        /// with round trips A = 0.2 s and B = 0.06 s, A gets a delay of 0 and B gets 0.07. A's
        /// message arrives after about 0.1 s, and B's arrives after 0.03 s and then waits 0.07, so
        /// both act at about 0.1 s. That 0.1 is what the host returns for itself. With no peers,
        /// nothing is sent and 0 is returned.
        /// </summary>
        float SendDelayedCommandToPeers(NetCommandId command)
        {
            var peerRoundTripTimes = network.PeerRoundTripTimes();
            var timingAdjustments = new Dictionary<string, float>();

            var maxRoundTripTime = 0.0f;
            foreach (var peerId in peerRoundTripTimes.Keys)
            {
                var timing = peerRoundTripTimes[peerId];
                if (timing > maxRoundTripTime)
                {
                    maxRoundTripTime = timing;
                }
            }

            foreach (var peerId in peerRoundTripTimes.Keys)
            {
                var timing = peerRoundTripTimes[peerId];
                var adjustment = (maxRoundTripTime - timing) / 2.0f;
                SendDelayedCommandTo(peerId, command, adjustment);
            }

            Log.Trace("maxRoundTripTime: " + maxRoundTripTime.ToString());
            return maxRoundTripTime / 2.0f;
        }

        /// <summary>
        /// Runs at most one action per call, which spreads work over frames and keeps each action a
        /// full update apart. Actions enqueued by an action run on later calls.
        /// </summary>
        private void UpdateQueuedActions()
        {
            if (queuedActions.Count > 0)
            {
                if (queuedActions.TryDequeue(out var action))
                {
                    action();
                }
            }
        }

        protected virtual void OnClientSystemPaused()
        {

        }

        /// <summary>
        /// Converts raw clock ticks to seconds. Example: a pending delay of 0.1 and a frame of
        /// 1,600,000 ticks at 10,000,000 per second is 0.16 s, so the flip happens on this call. A
        /// negative delay means no flip is pending. A game reset takes precedence over a synch,
        /// since the reset clears peersRequestingState.
        /// </summary>
        private void UpdatePauseToggle(long deltaTicks)
        {
            if (togglePauseAfterDelay >= 0.0f)
            {
                togglePauseAfterDelay -= (float)((double)deltaTicks / (double)ticksPerSecond);

                if (togglePauseAfterDelay <= 0.0f)
                {
                    IsPaused = !IsPaused;
                    togglePauseAfterDelay = -1.0f;

                    if (isHost && isPaused && newPeersJoinedWhileGameIsRunning)
                    {
                        ResetGameForAllPeers();
                    }
                    else if (isHost && isPaused && peersRequestingState.Count > 0)
                    {
                        StartSimulationSynch();
                    }
                    else if (!isHost && isPaused && pauseCommand == NetCommandId.ToggleSystemPause)
                    {
                        OnClientSystemPaused();
                    }
                    else if (!isPaused)
                    {
                        pauseCommand = NetCommandId.None;
                    }
                }
            }
        }

        /// <summary>
        /// The payload is just the delay as a float; the receiver flips or starts once that delay
        /// runs out.
        /// </summary>
        private void SendDelayedCommandTo(string peerId, NetCommandId command, float delay)
        {
            var data = SimpleSerializer.Serialize(delay);
            var commandData = AddNetCommand(command, data);
            Log.Trace("     GameServer:- Sending delayed: " + command.ToString() + " to: " + peerId.SanitiseForLogging());
            this.network.SendDataToPeer(peerId, commandData);
        }

        private void SendImmediateCommandTo(string peerId, NetCommandId command, byte[] commandData)
        {
            var allCommandData = AddNetCommand(command, commandData);
            Log.Trace("     GameServer:- Sending: " + command.ToString() + " to: " + peerId.SanitiseForLogging());
            this.network.SendDataToPeer(peerId, allCommandData);
        }

        /// <summary>
        /// Frames the payload once and hands the whole peer list to the network in a single send.
        /// </summary>
        private void SendImmediateCommandTo(IEnumerable<string> peerIds, NetCommandId command, byte[] commandData)
        {
            var allCommandData = AddNetCommand(command, commandData);
            Log.Trace("     GameServer:- Sending: " + command.ToString() + " to: " + string.Join(", ", peerIds.Select(PeerIdExtensions.SanitiseForLogging).ToArray()));
            this.network.SendDataToPeers(peerIds, allCommandData);
        }

        /// <summary>
        /// Asks every remote peer to confirm that it is paused and to report its tick. The waiting
        /// set is registered before the broadcast.
        /// </summary>
        void StartSimulationSynch()
        {
            this.waitingForPeersToAcknowledgeCommandReceipt[NetCommandId.AcknowledgeReadyForSynch] = new HashSet<string>(this.network.RemotePeerIds);
            this.Broadcast(NetCommandId.AcknowledgeReadyForSynch, new byte[] { });
        }

        /// <summary>
        /// Example: the host is at tick 500, peer A reports 500 and peer B reports 498. B joins the
        /// requesters and gets full state, and A gets only the random seed. Clearing the reported
        /// ticks before sending keeps stale reports out of the next synch.
        /// </summary>
        void ContinueWithSimulationSynch()
        {
            foreach (var pair in gameTicksOfPeersReadyForSynch)
            {
                var peerId = pair.Key;
                var reportedGameTickOfPeer = pair.Value;

                if (reportedGameTickOfPeer != GameTick)
                {
                    peersRequestingState.Add(peerId);
                }
            }

            gameTicksOfPeersReadyForSynch.Clear();

            this.SendSimulationStateTo(peersRequestingState);

            var peersNotRequiringSimSynch = new HashSet<string>(this.network.RemotePeerIds);
            peersNotRequiringSimSynch.ExceptWith(peersRequestingState);

            this.SendRandomSeedTo(peersNotRequiringSimSynch);

            Log.Trace("Clearing peersRequestingState");
            peersRequestingState.Clear();
        }

        /// <summary>
        /// Repeated requests accumulate: the requesters are added to any existing SimulationSynch
        /// waiting set rather than replacing it.
        /// </summary>
        void SendSimulationStateTo(HashSet<string> requesters)
        {
            var stateToShare = SimpleSerializer.Serialize(State());
            var allPeerIds = string.Join(", ", requesters.Select(PeerIdExtensions.SanitiseForLogging));
            Log.Trace("Sending peersRequestingState to: " + allPeerIds);
            SendImmediateCommandTo(requesters, NetCommandId.SimulationSynch, stateToShare);

            if (!waitingForPeersToAcknowledgeCommandReceipt.TryGetValue(NetCommandId.SimulationSynch, out var waitingForRequesters))
            {
                waitingForRequesters = new HashSet<string>();
                waitingForPeersToAcknowledgeCommandReceipt.Add(NetCommandId.SimulationSynch, waitingForRequesters);
            }

            waitingForRequesters.UnionWith(requesters);
        }

        /// <summary>
        /// The seed comes from the host's current simulation, taken at the paused tick the peers
        /// have just confirmed.
        /// </summary>
        void SendRandomSeedTo(HashSet<string> peers)
        {
            Log.Trace("SendRandomSeedTo Seed is: " + ((ulong)Simulation.CurrentRandomSeed).ToString());
            Log.Trace("GameTick: " + this.GameTick.ToString());

            var stateToShare = SimpleSerializer.Serialize(Simulation.CurrentRandomSeed);
            SendImmediateCommandTo(peers, NetCommandId.SetRandomSeed, stateToShare);
        }

        /// <summary>
        /// An acknowledgement is [DidReceiveCommand][acknowledged id][optional payload], so the id
        /// is read at offset 1. Acks for commands nobody is waiting on are ignored, and that
        /// includes duplicates after a set completed, because completion removes the key.
        /// </summary>
        void HandleReceivedAcknowledgementOf(byte[] data, string from)
        {
            var command = (NetCommandId)data[1];

            if (waitingForPeersToAcknowledgeCommandReceipt.TryGetValue(command, out var waitingForPeerIds))
            {
                waitingForPeerIds.Remove(from);

                if (command == NetCommandId.AcknowledgeReadyForSynch)
                {
                    // Only AcknowledgeReadyForSynch carries a payload: the peer's tick, serialized
                    // from offset 2.
                    var peersGameTick = SimpleSerializer.Deserialize<ulong>(data, 2, data.Length - 2);
                    gameTicksOfPeersReadyForSynch[from] = peersGameTick;
                }

                Log.Trace("XXX  HandleReceivedAcknowledgementOf: " + command.ToString());
                Log.Trace("XXX  From: " + from.SanitiseForLogging());
                Log.Trace("XXX  Waiting for count: " + waitingForPeerIds.Count.ToString());

                if (waitingForPeerIds.Count == 0) 
                {
                    HandleReceivedAcknowledgementFromAllPeersFor(command);
                }
                else
                {
                    foreach (var waitingForPeerId in waitingForPeerIds)
                    {
                        Log.Trace("XXX  Still waiting for: " + waitingForPeerId.SanitiseForLogging());
                    }
                }
            }
        }

        /// <summary>
        /// The entry is removed before the switch so the next phase can register its own keys, such
        /// as Tribe after NewSimulation.
        /// </summary>
        void HandleReceivedAcknowledgementFromAllPeersFor(NetCommandId commandAcknowledged)
        {
            Log.Trace("XXX  HandleReceivedAcknowledgementFromAllPeersFor: " + commandAcknowledged.ToString());
            waitingForPeersToAcknowledgeCommandReceipt.Remove(commandAcknowledged);

            switch (commandAcknowledged)
            {
                // Every peer now holds the new simulation. The host waits for each remote peer to
                // acknowledge Tribe, then queues the tribe broadcast.
                case NetCommandId.NewSimulation:
                    {
                        var waitingForTribeSpawning = new HashSet<string>();
                        waitingForPeersToAcknowledgeCommandReceipt[NetCommandId.Tribe] = waitingForTribeSpawning;
                        foreach (var peerId in this.network.RemotePeerIds)
                        {
                            waitingForTribeSpawning.Add(peerId);
                        }

                        Log.Trace("XXX  Enqueueing: StartBroadcastingTribes");
                        queuedActions.Enqueue(() => {
                            StartBroadcastingTribes();
                        });
                        break;
                    }
                case NetCommandId.AcknowledgeReadyForSynch:
                    {
                        ContinueWithSimulationSynch();
                        break;
                    }

                // Every requester has rebuilt its simulation, so the host lifts the system pause.
                // pauseCommand is still ToggleSystemPause from ForceSystemPause, so
                // TogglePauseNetworked accepts it.
                case NetCommandId.SimulationSynch:
                    {
                        TogglePauseNetworked(NetCommandId.ToggleSystemPause);
                        break;
                    }
                // The game starts only if the host also holds every tribe. Otherwise
                // SpawnTribesAndAcknowledge starts it, now that this key is gone.
                case NetCommandId.Tribe:
                    {
                        if (AreAllTribesAdded())
                        {
                            SendStartGameCommands();
                        }
                        break;
                    }
                case NetCommandId.Checksum:
                    {
                        break;
                    }
                default:
                    break;
            }
        }

        protected virtual void StartBroadcastingTribes()
        {
            Broadcast(NetCommandId.StartBroadcastingTribes, new byte[] { });
        }

        /// <summary>
        /// Polls by re-queueing itself on every update until this peer is paused, so the tick it
        /// reports is final. The message is built by hand in the layout
        /// HandleReceivedAcknowledgementOf reads.
        /// </summary>
        void WhenPausedSendHostAcknowledgementAndGameTick()
        {
            if (isPaused)
            {
                var gameTickData = SimpleSerializer.Serialize(this.GameTick);
                var hostMessage = new List<byte>(gameTickData.Length + 2);
                hostMessage.Add((byte)NetCommandId.DidReceiveCommand);
                hostMessage.Add((byte)NetCommandId.AcknowledgeReadyForSynch);
                hostMessage.AddRange(gameTickData);

                Log.Trace("     GameServer:- Sending AcknowledgeReadyForSynch to host");
                Log.Trace("     GameServer:- With GameTick: " + this.GameTick.ToString());
                this.network.SendDataToPeer(this.hostPeerId, hostMessage.ToArray());
            }
            else
            {
                queuedActions.Enqueue(() =>
                {
                    WhenPausedSendHostAcknowledgementAndGameTick();
                });
            }
        }

        /// <summary>
        /// Sends a two-byte message: DidReceiveCommand followed by the acknowledged id.
        /// </summary>
        void SendHostAcknowledgementOf(NetCommandId commandToAcknowledge)
        {
            SendImmediateCommandTo(this.hostPeerId, NetCommandId.DidReceiveCommand, new byte[]{ (byte)commandToAcknowledge});
        }

        /// <summary>
        /// Shared by both paths of Checksum and by HandleReceivedChecksum. ClearHostChecksum is
        /// called whenever the simulation is replaced or a synch is requested, so an old host value
        /// is never compared with new state.
        /// </summary>
        ChecksumVerifier checksumVerifier = new ChecksumVerifier(gameTickLatency: 2);

        /// <summary>
        /// Every tick records the local checksum. The host broadcasts its own on ticks where
        /// gameTick % 50 == 3, that is 3, 53, 103 and so on, once every 5 s at 10 Hz. Clients also
        /// record the components and check validity on every tick.
        /// </summary>
        private void Checksum()
        {
            checksumVerifier.ReceiveLocalChecksum(Simulation.Checksum, this.gameTick);

            if (isHost)
            {
                if (gameTick % 50 == 3)
                {
                    var checksum = new ChecksumCommand()
                    {
                        Checksum = Simulation.Checksum,
                        TickToCheckOn = this.gameTick
                    };

                    var serializedChecksum = SimpleSerializer.Serialize(checksum);
                    var data = new List<byte>(serializedChecksum.Length + serializedChecksum.Length + 1);
                    data.Add((byte)NetCommandId.Checksum);
                    data.AddRange(serializedChecksum);

                    Log.Trace($"Sending Checksum: {Simulation.Checksum} tick: {gameTick}");
                    Log.Trace($"Land:             {Simulation.ChecksumComponents[0]}");
                    Log.Trace($"Flora:            {Simulation.ChecksumComponents[1]}");
                    Log.Trace($"Fauna:            {Simulation.ChecksumComponents[2]}");
                    Log.Trace($"Transport:        {Simulation.ChecksumComponents[3]}");
                    Log.Trace($"Items             {Simulation.ChecksumComponents[4]}");
                    Log.Trace($"Buildings:        {Simulation.ChecksumComponents[5]}");
                    Log.Trace($"Agents:           {Simulation.ChecksumComponents[6]}");
                    Log.Trace($"Jobs:             {Simulation.ChecksumComponents[7]}");
                    Log.Trace($"Time:             {Simulation.ChecksumComponents[8]}");
                    Log.Trace($"Water:            {Simulation.ChecksumComponents[9]}");
                    Log.Trace($"Unsigned TickRand:{Simulation.ChecksumComponents[10]}");
                    this.network.SendData(data.ToArray());
                    return;
                }
            }
            else
            {
                checksumVerifier.ReceiveLocalChecksumComponents(Simulation.ChecksumComponents, this.gameTick);

                if (!checksumVerifier.AreChecksumsValid())
                {

                    RequestSimulationSynchFromHost();
                }
            }
        }

        /// <summary>
        /// When a tick already has commands, the queue is rebuilt sorted by TribeId. OrderBy is
        /// stable, so one tribe's commands keep their arrival order. Example: tick 102 holds [B1];
        /// when A1 arrives it becomes [A1, B1] on every peer. The update function builds a new
        /// queue instead of changing the old one, so a retried AddOrUpdate does no harm.
        /// </summary>
        private void Enqueue(JobCommand command)
        {
            receivedCommands.AddOrUpdate(command.TickToExecuteOn,
                tick =>
                {
                    var queue = new ConcurrentQueue<JobCommand>();
                    queue.Enqueue(command);
                    return queue;
                },
                (tick, queue) =>
                {
                    var list = queue.ToList();
                    list.Add(command);
                    var sortedList = list.OrderBy(cmd => cmd.TribeId).ToList();

                    var sortedQueue = new ConcurrentQueue<JobCommand>();
                    foreach (var cmd in sortedList)
                    {
                        sortedQueue.Enqueue(cmd);
                    }

                    return sortedQueue;
                }
            );
        }

        /// <summary>
        /// An empty SimulationSynch is how a client asks for state. Clearing the host checksum
        /// drops the value that caused the request.
        /// </summary>
        protected virtual void RequestSimulationSynchFromHost()
        {
            SendImmediateCommandTo(this.hostPeerId, NetCommandId.SimulationSynch, new byte[0]);
            this.checksumVerifier.ClearHostChecksum();
        }

        private void Broadcast(JobCommand command)
        {
            var serializedCommand = SimpleSerializer.Serialize(command);
            var commandData = AddNetCommand(NetCommandId.JobCommand, serializedCommand);
            network.SendData(commandData);
        }

        protected void Broadcast(NetCommandId netCommand, byte[] commandData)
        {
            Log.Trace("     GameServer:- Broadcasting: " + netCommand.ToString());
            network.SendData(AddNetCommand(netCommand, commandData));
        }

        /// <summary>
        /// Prepends the one-byte id that ReceiveData reads from data[0]; every NetCommandId sent
        /// must fit in a byte.
        /// </summary>
        private byte[] AddNetCommand(NetCommandId command, byte[] commandData)
        {
            var fullData = new List<byte>(commandData.Length + 1);
            fullData.Add((byte) command);
            fullData.AddRange(commandData);

            return fullData.ToArray();
        }

        /// <summary>
        /// True once the start countdown in UpdateStartGame reaches zero; float.MaxValue holds it
        /// false.
        /// </summary>
        public bool IsGameRunning => startGameDelay <= 0.0f;

        private bool isPaused;
        /// <summary>
        /// Each assignment, even to the same value, resets play speed to 1, discards accumulated
        /// clock ticks so leftover time does not produce a tick, and notifies the UI.
        /// </summary>
        public bool IsPaused 
        { 
            get => isPaused;
            private set
            {
                isPaused = value;
                if (isPaused)
                {
                    Log.Debug("Paused on tick: " + gameTick.ToString());
                }
                else
                {
                    Log.Debug("Unpaused on tick: " + gameTick.ToString());
                }

                localPlaySpeedMultiplier = FixedPoint.FromInt(1);
                if (Simulation != null)
                {
                    Simulation.PlaySpeed = localPlaySpeedMultiplier;
                }
                tickAccumulator = 0;

                if (isPaused)
                {
                    uiHandler.GameDidPause();
                }
                else
                {
                    // True right after AdvanceGameOneTickLocal. Example: at tick 40 it sets
                    // pauseOnGameTick to 41, so GameDidResume(true) is reported.
                    var systemPause = pauseOnGameTick == gameTick + 1;
                    uiHandler.GameDidResume(systemPause);
                }
            }
        }

        public ulong GameTick => gameTick;
        public SimUpdating Simulation { get; private set; }
        protected readonly PeerToPeerNetworking network;
        protected readonly UIEventHandling uiHandler;
        protected readonly DwergheimAudioPlaying audio;
        protected readonly SimCreating simFactory;
        protected readonly ScriptRunning scriptRunner;

        readonly bool isHost;
        readonly long ticksPerSecond;
        readonly long ticksPerNetworkedGameTick;
        readonly long ticksPerLocalGameTick;

        float startGameDelay = float.MaxValue;
        ulong gameTick;
        long tickAccumulator;
        float togglePauseAfterDelay = -1.0f;

        /// <summary>
        /// Passes Stopwatch.Frequency, so deltas given to Update are expected in Stopwatch ticks.
        /// </summary>
        public DwergheimServer(SimUpdating simulation, 
                                SimCreating simFactory, 
                                ScriptRunning scriptRunner, 
                                PeerToPeerNetworking network, 
                                UIEventHandling uiHandler, 
                                DwergheimAudioPlaying audio, 
                                bool isHost) 
                            : this(simulation, 
                                simFactory, 
                                scriptRunner, 
                                network, 
                                uiHandler, 
                                audio, 
                                isHost, 
                                Stopwatch.Frequency)
        {}

        public DwergheimServer(SimUpdating simulation, 
                                SimCreating simFactory, 
                                ScriptRunning scriptRunner,
                                PeerToPeerNetworking network, 
                                UIEventHandling uiHandler, 
                                DwergheimAudioPlaying audio, 
                                bool isHost, 
                                long ticksPerSecond)
        {
            this.Simulation = simulation;
            this.simFactory = simFactory;
            this.scriptRunner = scriptRunner;
            this.network = network;
            this.uiHandler = uiHandler;
            this.audio = audio;
            this.isHost = isHost;
            this.ticksPerSecond = ticksPerSecond;
            // Integer division: 10,000,000 ticks per second gives 1,000,000 ticks per 10 Hz game
            // tick.
            ticksPerNetworkedGameTick = ticksPerSecond / 10;
            // Divides before multiplying. At 10,000,000 ticks per second this gives 160,000 ticks,
            // exactly 16 ms per local game tick.
            ticksPerLocalGameTick = ticksPerSecond / 1000 * 16; // 16.666 ms = 60 times a second (60 Hz)
            
            // A host with peers starts the pre-game handshake. Otherwise a host or local game
            // starts its countdown at 0.1 s, and a remote client waits until the host's StartGame
            // arrives.
            if (network.PeerCount > 0 & isHost)
            {
                EnqueuePreGameActions(SimpleSerializer.Serialize(State()));
            }
            else
            {
                isStarting = true;

                if (isHost || network.IsLocal)
                {
                    startGameDelay = NetworkedSimulationGameTickDuration;
                }
                else
                {
                    startGameDelay = float.MaxValue;
                }
            }
        }

        /// <summary>
        /// Tribes are attached to the script runner only in local play.
        /// </summary>
        public void AddTribe(TribeState tribe)
        {
            Simulation.AddTribe(tribe);

            if (network.IsLocal)
            {
                scriptRunner.AddTribe(tribe, Simulation.Scriptable, uiHandler.UIScriptable);
            }
        }

        public virtual void SpawnTribes(List<StoryState> storyStates, SimState simState)
        {
            SpawnTribes(storyStates, simState, null);
        }

        /// <summary>
        /// Local tribes are used when no local peer id is given (the public overload always passes
        /// null) or when the dedicated-server peer is connected.
        /// </summary>
        protected void SpawnTribes(List<StoryState> storyStates, SimState simState, string localPeerId)
        {
            bool isUsingLocalTribes = localPeerId == null || this.network.RemotePeerIds.Contains("DedicatedServerPeerId");

            Simulation.SpawnTribes(storyStates);
            scriptRunner.Spawn(localPeerId);

            Simulation.DoPostSpawn(isUsingLocalTribes, simState);
        }

        /// <summary>
        /// The mode is read from the network on every call, not fixed at construction.
        /// </summary>
        public void Update(long deltaTicks)
        {
            if (network.IsLocal)
            {
                UpdateLocal(deltaTicks);
            }
            else
            {
                UpdateNetworked(deltaTicks);
            }
        }

        public void HandleJobCommand(JobCommand command)
        {
            if (network.IsLocal)
            {
                HandleJobCommandLocal(command);
            }
            else
            {
                HandleJobCommandNetworked(command);
            }
        }

        public virtual StoriedTribeState LocalTribeStateForSave()
        {
            return null;
        }

        public void TogglePause()
        {
            if (network.IsLocal)
            {
                TogglePauseLocal();
            }
            else
            {
                TogglePauseNetworked(NetCommandId.TogglePause);
            }
        }

        /// <summary>
        /// Single-stepping only exists in local play; in networked play this call does nothing.
        /// </summary>
        public void AdvanceGameOneTick()
        {
            if (network.IsLocal)
            {
                AdvanceGameOneTickLocal();
            }
        }

        /// <summary>
        /// Play speed can only change in local play; in networked play the call is ignored, so
        /// every peer keeps the 10 Hz step.
        /// </summary>
        public void SetPlaySpeed(int multiplier)
        {
            if (network.IsLocal)
            {
                SetPlaySpeedLocal(multiplier);
            }
        }

        /// <summary>
        /// Script commands go to the script runner, and everything else goes to the simulation
        /// along with whether this peer issued it.
        /// </summary>
        private void ExecuteJobCommand(JobCommand command, bool isLocal)
        {
            if (IsScriptCommand(command.Cmd))
            {
                scriptRunner.HandleJobCommand(command);
            }
            else
            {
                Simulation.HandleJobCommand(command, isLocal, this);
            }
        }

        private bool IsScriptCommand(JobCommandId commandId)
        {
            return (commandId == JobCommandId.RunScript || commandId == JobCommandId.TriggerOnScriptEvent);
        }
    }
}
