/*
 * Keeps a cached StoriedTribeState for the local player's tribe and feeds it into the base
 * server's flow. The flow covers spawning tribes from the tribe's stories, building host and peer
 * simulations, and broadcasting the tribe to peers. The cache is replaced from a simulation when a
 * client pauses, when a sync is requested, when a host sim is rebuilt, or when a new game starts
 * while one is running, so later steps see the latest tribe. Saving takes the simulation's
 * snapshot and merges the script runner's per-tribe script states into it by script name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.GameNetwork;
using Fentato.Dwergheim.Shared.UI;

namespace Fentato.Dwergheim.Server
{
    public class DwergheimServerWithLocalTribe : DwergheimServer
    {        
        // Cache for resuming a paused game, or starting a server without loading a new story.
        private StoriedTribeState localTribe;

        /// <summary>
        /// Passes Stopwatch.Frequency as ticks per second, so timing follows the high-resolution
        /// stopwatch's tick rate.
        /// </summary>
        public DwergheimServerWithLocalTribe(
            SimUpdating simulation,
            SimCreating simFactory,
            ScriptRunning scriptRunner,
            StoriedTribeState localTribe,
            PeerToPeerNetworking network,
            UIEventHandling uiHandler,
            DwergheimAudioPlaying audio,
            bool isHost)
            : this(
                  simulation,
                  simFactory,
                  scriptRunner,
                  localTribe,
                  network,
                  uiHandler,
                  audio,
                  isHost,
                  System.Diagnostics.Stopwatch.Frequency)
        {
        }

        /// <summary>
        /// localTribe must not be null, because its Tribe.OwnerIdentity is read here, and that
        /// identity becomes LocalTribeId.
        /// </summary>
        public DwergheimServerWithLocalTribe(
            SimUpdating simulation,
            SimCreating simFactory,
            ScriptRunning scriptRunner,
            StoriedTribeState localTribe,
            PeerToPeerNetworking network,
            UIEventHandling uiHandler,
            DwergheimAudioPlaying audio,
            bool isHost,
            long ticksPerSecond)
            : base(
                  simulation,
                  simFactory,
                  scriptRunner,
                  network,
                  uiHandler,
                  audio,
                  isHost,
                  ticksPerSecond)
        {
            this.localTribe = localTribe;
            LocalTribeId = localTribe.Tribe.OwnerIdentity;
        }

        /// <summary>
        /// The null-conditional chain passes null as the owner identity when the cache or its tribe
        /// is null, instead of throwing.
        /// </summary>
        public override void SpawnTribes(
            List<StoryState> storyStates,
            SimState simState)
        {
            SpawnTribes(
                storyStates,
                simState,
                localTribe?.Tribe?.OwnerIdentity);
        }

        public override StoriedTribeState LocalTribeStateForSave() 
        {
            // Starts from the simulation's snapshot, then overlays the runner's script states for
            // the cached owner identity.
            StoriedTribeState cachedState = Simulation.LocalTribeStateForSave();

            string localPeerId = localTribe.Tribe.OwnerIdentity;
            List<ScriptState> localTribeScriptStates =
                scriptRunner.GetTribeScriptStates(localPeerId);
            // A null list from the runner leaves the snapshot's script states untouched.
            if (localTribeScriptStates != null)
            {
                foreach (var newScriptState in localTribeScriptStates)
                {
                    // Matching is by Name, and only the first match is replaced. For example, a
                    // snapshot [A, B] merged with a runner list [B', C] gives [A, B', C]: B'
                    // replaces B at its index and C is appended, so existing order is kept.
                    ScriptState currentScriptState = cachedState
                        .Tribe
                        .ScriptStates
                        .FirstOrDefault(scriptState => scriptState.Name == newScriptState.Name);

                    if (currentScriptState == null)
                    {
                        cachedState.Tribe.ScriptStates.Add(newScriptState);
                    }
                    else
                    {
                        int i =
                            cachedState
                            .Tribe
                            .ScriptStates
                            .IndexOf(currentScriptState);
                        cachedState.Tribe.ScriptStates[i] = newScriptState;
                    }
                }
            }

            return cachedState;
        }

        protected override void OnNewGameWhileGameInProgress(SimUpdating previousSim)
        {
            // Reads the tribe from previousSim rather than from Simulation.
            localTribe = previousSim.LocalTribeStateForSave();
        }

        protected override SimUpdating RecreateHostSimFromState(SimState simState)
        {
            // Refreshes the cache from the current simulation before building the new one, so the
            // tribe added below carries its latest state.
            localTribe = Simulation.LocalTribeStateForSave();

            Log.Trace(
                "     Peer: Server: Refreshed localTribe: "
                    + localTribe.Tribe.OwnerIdentity.SanitiseForLogging(), 
                1);
            Log.Trace(
                "     LastWorldChecksumWithoutAgents: " +
                    localTribe.Tribe.LastWorldChecksumWithoutAgents,
                1);

            // Uses the first story's Now as the last-save time; with no stories, lastSave is null
            // and is passed on as null.
            DwergDateTimeState lastSave = localTribe
                .Stories
                .FirstOrDefault()
                ?.Now;

            SimUpdating simulation =
                simFactory.CreateHostSimFromState(
                    LocalPeerId,
                    lastSave,
                    simState,
                    uiHandler,
                    audio);

            // The new host sim gets the refreshed local tribe added after creation.
            simulation.AddTribe(localTribe.Tribe);

            return simulation;
        }

        protected override SimUpdating CreatePeerSimFromState(SimState simState)
        {
            // The flag is cleared before returning, so only the first peer sim built after peers
            // joined mid-game uses RecreatePeerSim; later calls fall through to CreatePeerSim.
            if (newPeersJoinedWhileGameIsRunning)
            {
                newPeersJoinedWhileGameIsRunning = false;
                return simFactory.RecreatePeerSim(
                    localTribe.Tribe,
                    simState,
                    uiHandler,
                    audio);
            }
            
            return simFactory.CreatePeerSim(
                localTribe.Tribe, simState, uiHandler, audio);
        }

        protected override void OnReceiveHostTribe()
        {
            // Answers the host's tribe by sending the cached tribe, serialized, under
            // NetCommandId.Tribe.
            Broadcast(
                NetCommandId.Tribe,
                SimpleSerializer.Serialize(localTribe.Tribe));
        }

        protected override bool AreAllTribesAdded()
        {
            // Tribes are compared with remote peers plus the local tribe, so two remote peers need
            // three tribes. If a remote peer is "DedicatedServerPeerId", that peer adds no tribe,
            // so the tribe count must equal the peer count.
            return
                // Server or single player.
                Simulation.TribeCount == network.PeerCount + 1
                // Client (with dedicated server).
                || (network.RemotePeerIds.Contains("DedicatedServerPeerId") &&
                    Simulation.TribeCount == network.PeerCount);
        }

        /// <summary>
        /// Spawns from the cached stories into a fresh, empty SimState.
        /// </summary>
        protected override void SpawnTribes()
        {
            SpawnTribes(
                localTribe.Stories,
                new SimState());
        }

        protected override SimUpdating RecreatePeerSimFromState(
            string localPeerId, SimState simState)
        {
            // Passes the cached stories rather than the tribe, unlike CreatePeerSimFromState.
            return simFactory.RecreatePeerSimFromState(
                localPeerId,
                localTribe.Stories,
                simState,
                uiHandler,
                audio);
        }

        protected override void OnClientSystemPaused()
        {
            // Snapshots the client simulation at pause so that a later rebuild starts from this
            // state.
            localTribe = Simulation.LocalTribeStateForSave();

            Log.Trace(
                "     Peer: Client: Refreshed localTribe: " +
                    localTribe.Tribe.OwnerIdentity.SanitiseForLogging(),
                1);
            Log.Trace(
                "     LastWorldChecksumWithoutAgents: " +
                    localTribe.Tribe.LastWorldChecksumWithoutAgents,
                1);
        }

        protected override void StartBroadcastingTribes()
        {
            Broadcast(
                NetCommandId.Tribe,
                SimpleSerializer.Serialize(localTribe.Tribe));
        }

        protected override void RequestSimulationSynchFromHost()
        {
            // The cache is refreshed before the base request runs, so any later step that reads
            // localTribe sees the pre-sync state.
            localTribe = Simulation.LocalTribeStateForSave();
            base.RequestSimulationSynchFromHost();
        }
    }
}
