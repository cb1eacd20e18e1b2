/*
 * Simulation contracts layered for different callers. SimScriptReadable answers script queries,
 * and SimScriptable adds the changes scripts make. SimUpdating exposes a SimScriptable and drives
 * ticks, commands, tribes and checksums. Most SimScriptable members take a peer id first.
 * TimeOfDay, tribe upload, download and delete tasks, and an update-action queue sit beside them.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.GameNetwork;
using Fentato.Dwergheim.Shared.Network;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MathExtensions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Fentato.Dwergheim.Shared
{
    /// <summary>
    /// Read-only queries a script runs against the simulation. SimScriptable extends this
    /// interface, so any scriptable sim also answers them.
    /// </summary>
    public interface SimScriptReadable
    {
        int SegmentCount { get; }
        DwergDateTime DateTime { get; }

        string GetName(string peerId, string identifier);
        AgentViewModel GetAgentViewModel(string peerId, string identifier);
        AgentState GetScriptedAgentState(string peerId, string scriptId);
        List<Location> ScriptedLocations(string peerId, string[] agentIdentifiers);
        bool HasMarkableArea(UserToolId toolId, TerrainFlags terrainFlags, int width, int height);
        List<Location> MarkedLocations(string peerId);
        List<Location> SavedMarkLocations(string mark);
        bool DefaultSpawnHasAccessibleEdge();
        /// <summary>
        /// The comparer is a predicate over FixedPoint values, so a caller can pass a threshold
        /// test such as v =&gt; v &gt; limit.
        /// </summary>
        string FirstAgentWithAttribute(string tribeId, ThingId attribute, Func<FixedPoint, bool> comparer);
        HashSet<string> GetTribeFlags(string tribeId);
        string NearestToScriptId(string identifier);
        string JobFailedFor(ThingId reasonId, ThingId subTypeId);
        /// <summary>
        /// Returns nothing; the find's outcome is delivered through onFindCompleted.
        /// </summary>
        void StartFindFor(ThingId thing, ThingId material, ThingId subType, FindCompletionListener onFindCompleted);
    }

    public interface SimScriptable : SimScriptReadable
    {
        /// <summary>
        /// Builds an agent from separate parts and returns its AgentState. The other SpawnAgent
        /// overload takes a finished AgentState and returns nothing.
        /// </summary>
        AgentState SpawnAgent(string peerId, string agentScriptId, Tile tile, ResponsibilityFlags responsibilities, List<ThingId> characteristics, List<ThingId> skills, List<ThingId> personalityFacets, List<ThingId> inventory);
        /// <summary>
        /// Returns a ProtoLocation and also takes an onSuccess callback.
        /// </summary>
        ProtoLocation Move(string peerId, string scriptIdToMove, string moveType, string destination, Action onSuccess);
        void JoinTribe(string peerId, string joiningAgentScriptId);
        void SpawnAgent(string peerId, string scriptId, AgentState agent);
        void TieScriptedSpawns(string peerId, IEnumerable<ScriptedSpawnState> spawns);
        void AddJobProxyListener(string peerId, ToolBuilding tool, Func<int, bool> isListenerFinished);
        void AddJobCompletedListener(string peerId, ToolBuilding tool, JobSucceededListener isListenerSatisfied);
        void AddChiefStoryEvent(string ownerIdentity, string description, ThingId speakerId, Tile speakerTile);
        void MarkArea(string peerId, ToolBuilding tool, TerrainFlags terrainFlags, int width, int height, string name);
        void AddMarkCompletedListener(string peerId, Action onCompleted);
        void MarkNamedArea(string peerId, ToolBuilding tool, string scriptId, string markName);
        void MarkNamedForJobCommand(string peerId, JobCommandId commandId, string markName, List<Provision> commandProvisions);
        void SpawnFauna(string peerId, string scriptId, ThingId animalType, int count, List<string> names, string spawnPositionType, string spawnPositionRelativeTo);
        void Bond(string peerId, string bonderScriptId, ThingId bondType, string bondedScriptId);
        void AddFaunaSpawns(string peerId, List<string> faunaSpawns);
        void SpawnVehicle(string peerId, string scriptId, ThingId vehicleType, string spawnPositionType, string spawnPositionRelativeTo);
        void SelectAgent(string scriptId);
        void SpawnItems(string peerId, ThingId itemId, ThingId spawnMaterial, int count, string spawnPositionType, string spawnPositionRelativeTo);
        void AddTribeFlags(string peerId, IEnumerable<string> tribeFlags);
        /// <summary>
        /// One of the few members keyed only by script id, with no peer id.
        /// </summary>
        void AddDeathListener(string scriptId, Action onDeath);
        void AddCommandListener(string peerId, JobCommand command, Action onCommandCompleted);
    }

    /// <summary>
    /// Engine-facing side of the simulation. It combines SimReadable and TerrainFlagging with
    /// stepping, job commands, tool lists, tribe management and stockpile and workshop lookups.
    /// </summary>
    public interface SimUpdating : SimReadable, TerrainFlagging
    {
        /// <summary>
        /// A single 64-bit value plus a per-component ulong array, so a differing Checksum can be
        /// traced to the components that differ.
        /// </summary>
        ulong Checksum { get; }
        ulong[] ChecksumComponents { get; }
        int TribeCount { get; }
        /// <summary>
        /// FixedPoint rather than float, matching the FixedPoint deltaSeconds that Update takes.
        /// </summary>
        FixedPoint PlaySpeed { get; set; }
        SimScriptable Scriptable { get; }

        void AddTribe(TribeState tribe);
        void SpawnTribes(List<StoryState> localTribeStories);
        void DoPostSpawn(bool isGameWithDedicatedServer, SimState simState);
        /// <summary>
        /// Time is passed as FixedPoint, and the tick is a 64-bit counter.
        /// </summary>
        void Update(FixedPoint deltaSeconds, ulong tick);
        IEnumerable<Location> HandleJobCommand(JobCommand command, bool isLocal, GameControlling controller);
        void UpdateAvailableTools(List<UserToolId> toolIds);
        void ResetWithSeed(int seed);
        void RemoveTribe(string peerId);
        void BringAgentToFront(ThingId agentId);
        bool HighlightStockpile(Location at);
        bool HighlightWorkshop(Location at);
        /// <summary>
        /// Looked up by a guid string, the same key the stockpile setters in UIEventHandling take.
        /// </summary>
        StockpileState GetStockpileState(string guid);
        WorkshopState GetWorkshopState(string guid);
    }

    /// <summary>
    /// Backed by a byte. The six main phases run from 0 to 5 and Count is 6, so Count works as the
    /// number of phases: (phase + 1) % Count wraps Night (5) back to Dawn (0).
    /// </summary>
    public enum TimeOfDay : byte
    {
        Dawn = 0,
        Morning,
        Midday,
        Afternoon,
        Evening,
        Night,
        Count,
        /// <summary>
        /// Aliases add no values: PreDawn is 0, Noon is 2, Dusk and Night1 are 4 (Evening), and
        /// Night2 is 5. A switch therefore needs only the six main names.
        /// </summary>
        PreDawn = Dawn,
        Noon = Midday,
        Dusk = Evening,
        Night1 = Evening,
        Night2 = Night,
    }

    /// <summary>
    /// Each method returns a Task yet also takes outcome callbacks, with failures passed as a
    /// string.
    /// </summary>
    public interface Tribelike
    {
        Task UploadTribe(StoriedTribeState tribe, Action onSuccess, Action<string> onFailure);
        /// <summary>
        /// modificationDateUtc is a DateTime, the type TribeStoring.GetModifiedDateUtc returns.
        /// onNoNewerTribe returns a Task, so it can run asynchronous follow-up work.
        /// </summary>
        Task DownloadNewerTribe(string userId, DateTime modificationDateUtc, Action<StoriedTribeState> onNewerTribe, Func<DateTime, Task> onNoNewerTribe, Action<string> onFailure);
        Task DeleteTribe(string userId);
    }

    /// <summary>
    /// Accepts Action callbacks for later running, with CancelQueue as the only other member.
    /// </summary>
    public interface UpdateActioning
    {
        void EnqueueUpdateAction(Action action);
        void CancelQueue();
    }
}
