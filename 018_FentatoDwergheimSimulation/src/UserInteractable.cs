using System;
using System.Linq;
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Entities.Agents.Stories;
using Fentato.Dwergheim.Simulation.Tribalism;
using Fentato.Dwergheim.Simulation.Jobs;
using Fentato.Dwergheim.Simulation.AI;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MathExtensions;
using Fentato.Dwergheim.Simulation.Stock;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.AI;
using Fentato.Dwergheim.Simulation.Entities.Buildings;
using Fentato.Dwergheim.Simulation.Entities.Flora;
using Fentato.Dwergheim.Simulation.Entities.Fauna;
using Fentato.Dwergheim.Simulation.Entities.Fauna.Instincts;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Simulation.Tools;
using Fentato.Dwergheim.Simulation.Entities.Agents.Personalities;
using Fentato.Dwergheim.Simulation.Transactions;
using Fentato.Fluctuface;
using Fentato.Dwergheim.Fluids;

namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// The world contract that user-facing controllers drive: terrain, entities, jobs, stockpiles,
    /// view models and transactions all go through it.
    /// </summary>
    interface UserInteractable : NavigationFlagging, TerrainFlagging, RegionLocating
    {
        /// <summary>
        /// The highest peak on the map
        /// </summary>
        Location HighestPeakLocation { get; }
        /// <summary>
        /// The lowest depth on the map, not including water.
        /// </summary>
        Location LowestDepthLocation { get; }
        /// <summary>
        /// The level under which there will be water allocated
        /// </summary>
        int WaterTableHeight { get; }

        /// <summary>
        /// World dimensions in tiles; locations outside this size are off the map.
        /// </summary>
        Size Size { get; }
        /// <summary>
        /// A sum of xor's of checksum subcomponents. Mostly for controllers to detect errors.
        /// </summary>
        ulong Checksum { get; }
        /// <summary>
        /// Mostly for debugging, gives some details as to why the checksum might differ.
        /// </summary>
        ulong[] ChecksumComponents { get; }
        /// <summary>
        /// Job indicator locations for displaying cursor grid.
        /// </summary>
        Dictionary<Location, JobIndicatorId> JobIndicatorsByLocation { get; }
        /// <summary>
        /// The seed as it stands now, which moves as the simulation draws random numbers, unlike
        /// InitialSeed.
        /// </summary>
        int CurrentRandomSeed { get; }
        /// <summary>
        /// The seed the world was created with; ResetWithSeed replaces both seeds.
        /// </summary>
        int InitialSeed { get; }

        DwergDateTime DateTime { get; }
        /// <summary>
        /// Lets views rebuild agent lists only when agents were added or removed.
        /// </summary>
        bool DidAgentCountChange { get; }
        string Name { get; }
        IReadOnlyCollection<Agent> AllAgents { get; }
        float PerFrameOutdoorTilePercentage { get; }
        Marked Marked { get; }
        Stocks Stocks { get; }

        float PerFrameWaterTilePercentage { get; }
        Flora Flora { get; }
        Buildings Buildings { get; }
        Agents Agents { get; }
        Fauna Fauna { get; }

        /// <summary>
        /// Scales simulation time; FixedPoint keeps stepping deterministic so checksums can match
        /// across machines.
        /// </summary>
        FixedPoint PlaySpeed { get; set; }

        NavigableNetwork Network { get; }

        /// <summary>
        /// Must run before any view model or agent placement, since those read terrain.
        /// </summary>
        void GenerateTerrain();
        Sunlight Sunlight();
        /// <summary>
        /// View model creation is bracketed: call StartCreateViewModels, then the CreateViewModel
        /// methods, then EndCreateViewModels.
        /// </summary>
        void StartCreateViewModels();
        /// <summary>
        /// Tribe colours are keyed by tribe id; localTribeId decides what the viewing player's
        /// tribe may see.
        /// </summary>
        ViewModel CreateViewModelAt(string localTribeId, Location location, Dictionary<string, ColorPalette> tribeColors, bool single, bool isElevation);
        ViewModel CreateViewModelAtFirstLevelBelow(string localTribeId, Location location, float light, Dictionary<string, ColorPalette> tribeColors);
        ViewModel CreateViewModelAtFirstLevelAlongNorthSouth(string localTribeId, Location location, float light, Dictionary<string, ColorPalette> tribeColors);
        void EndCreateViewModels();
        /// <summary>
        /// Adds an agent without choosing a position; the other overloads place it.
        /// </summary>
        void Add(Agent agent);
        /// <summary>
        /// Add a new agent to the world at the surface height at x and y.
        /// Agent maintains a reference to the world.
        /// </summary>
        /// <param name="agent">New agent</param>
        /// <param name="x">X location</param>
        /// <param name="y">Y location</param>
        /// <returns>Height of new agent, or -1 if no spot available.</returns>
        int Add(Agent agent, int x, int y, int desiredSegmentId);
        /// <summary>
        /// Add a new agent to the world exactly at the given coordinates
        /// </summary>
        /// <param name="agent">New agent</param>
        /// <param name="startPoint">Where the agent should be placed</param>
        void Add(Agent agent, Location startPoint);
        /// <summary>
        /// Add a new agent to the world a a location which is closest to a desired location, which can be traversed to by other agents in the network.
        /// </summary>
        /// <param name="agent">New agent</param>
        /// <param name="startPoint">Where the agent would like to be placed</param>
        void AddAtAcceptable(Agent agent, Location startPoint);
        /// <summary>
        /// Add a new agent to the world at a heuristically chosen accessible position, relative to where another agent can access.
        /// </summary>
        /// <param name="agent">New agent</param>
        /// <param name="otherAgentId">The agent whose accessible area the new agent is placed relative to</param>
        void AddAccessibleBy(Agent agent, ThingId otherAgentId, int minDistance);
        /// <summary>
        /// Update all activities, and provide new source materials to dwergs if they've gone beyond the end of their list.
        /// </summary>
        /// <param name="deltaSeconds">A fraction of the second (at most maximumDeltaTime) measured in real-time.</param>
        /// <param name="tick">The current display time in seconds (Java time from 0)</param>
        void Update(FixedPoint deltaSeconds, ulong tick);
        /// <summary>
        /// Gathers what the local tribe can see from a location for the UI.
        /// </summary>
        Information CollateInformation(Location from, UIEventHandling uiHandler, GameControlling controller, string localTribeId);
        /// <summary>
        /// This overload reports changes through the UI handler; the other returns whether anything
        /// was removed.
        /// </summary>
        void RemoveJobsAndStockpilesIn(string tribeId, Location min, Location max, UIEventHandling localUiHandler);
        bool RemoveJobsAndStockpilesIn(string tribeId, Location min, Location max);
        /// <summary>
        /// Returns the locations where work jobs were added, which may be empty if the volume needs
        /// no work.
        /// </summary>
        IEnumerable<Location> AddWorkJobsIn(Jobs.Volumes.JobVolume workVolume, UIEventHandling localUiHandler);
        IEnumerable<Location> AddWorkJobsIn(Jobs.Volumes.JobVolume workVolume);
        /// <summary>
        /// Returns the uppermost accessible position of agent, or the uppermost non-ladder otherwise.
        /// </summary>
        /// <param name="cameraZ">The current camera height in world space.</param>
        Location AgentVisibleLocation(ThingId agentId, int cameraZ);
        /// <summary>
        /// Unlike AgentVisibleLocation, this ignores the camera height.
        /// </summary>
        Location AgentLocation(ThingId agentId);
        Location AnimalsVisibleLocation(List<string> animalIds, int z);
        string AgentName(ThingId agentId);
        /// <summary>
        /// Transactions are queued and applied later; completion receives whether the transaction
        /// succeeded.
        /// </summary>
        void AddTerrainTransaction(TerrainTransacting transaction, Action<bool> completion);
        void AddBuildingTransaction(BuildingTransacting transaction, Action<bool> completion);
        void AddAgentTransaction(AgentTransacting transaction, Action<bool> completion);
        /// <summary>
        /// Figures out if a resource is available for the tool type.
        /// Useful for working out if a tool should be displayed.
        /// </summary>
        /// <param name="toolId">The toolId.</param>
        bool ToolCanBeUsed(UserToolId toolId, Location at, ThingId building, Location volumeStart, Location volumeEnd);
        /// <summary>
        /// Fills the given list in place with the tools currently usable.
        /// </summary>
        void UpdateAvailableTools(List<UserToolId> toolIds);
        /// <summary>
        /// A snapshot of the world for saving or syncing.
        /// </summary>
        WorldState State();
        List<AgentViewModel> BuildAgentListViewModels(string tribeId);
        AgentViewModel BuildAgentViewModel(ThingId agentId);
        LegendDisplay AgentLegend(ThingId agentId);
        TimeDisplay TimeDisplay();
        TimeDisplay TimeDisplay(string tribeId);
        ContextDisplay ContextDisplay(Location at, GameControlling controller);
        ContextDisplay ContextDisplay(Location at, string tribeId, GameControlling controller);
        void AddListenerForJobLocation(string tribeId, Location jobLocation, Action onSuccess);
        StoryDisplay AgentStoryForDate(ThingId agentId, DwergDate displayDate);
        byte WaterLevelAt(Location location);
        void ResetWithSeed(int seed);
        List<AgentState> AgentStatesFromTribe(string tribeId);
        /// <summary>
        /// Leaves out moving entities so static terrain state can be compared on its own.
        /// </summary>
        ulong CalculateChecksumWithoutAgentsOrFauna();
        List<StoryState> StoryStateForTribe(string localTribeId);
        bool IsHostileAt(Location location, string tribeId);
        ThingId DoorStateAt(Location location, string tribeId);
        void SetLocalTribeStories(string localTribeId, List<StoryState> localTribeStories);
        void RemoveTribe(string tribeId);
        ThingId TribeLeaderId(string tribeId);
        /// <summary>
        /// Runs once spawning is finished; behaviour depends on whether a dedicated server hosts
        /// the game.
        /// </summary>
        void DoPostSpawn(bool isGameWithDedicatedServer, WorldState world);
        void ChangeAgentTribe(ThingId agentId, string newTribeId, Tribal tribe);
        /// <summary>
        /// The listener receives an int and returns true once it is finished.
        /// </summary>
        void AddJobProxyListener(string tribeId, ToolBuilding tool, Func<int, bool> isListenerFinished);
        void AddJobSucceededListener(string tribeId, ToolBuilding tool, JobSucceededListener isListenerSatisfied);
        void BringAgentToFront(ThingId agentId);
        bool AddStockpile(string guid, ThingId stockpileType, string tribeId, Location from, Location to, bool isLocal, UIEventHandling localUiHandler);
        void MarkArea(string tribeId, ToolBuilding tool, TerrainFlags terrainFlags, int width, int height, string name);
        bool HasMarkableArea(UserToolId toolId, TerrainFlags terrainFlags, int width, int height);
        /// <summary>
        /// Returns the ids of the spawned animals, one for each of count.
        /// </summary>
        List<string> AddFauna(string herdId, ThingId animalId, int count, List<string> names, Location agentStartLocation, string spawnPositionType, ThingId spawnRelativeToAgentId);
        Animal AddFaunaAt(ThingId animalId, Location location, string name);
        bool DefaultSpawnHasAccessibleEdge();
        void SetAnimalInstincts(List<string> animalIds, InstinctCreating instinctFactory, Location destination, int priority, Action onCompleted);
        List<string> GetAnimalIdsInHerd(string herdId);
        IEnumerable<Location> AnimalLocations(List<string> animalIds);
        void AddBonds(ThingId agentId, ThingId bondType, List<string> animalIds);
        IEnumerable<AnimalState> PetStatesFromTribe(string tribeId);
        void AddFaunaAt(Animal animal, Location location);
        void AddFaunaAtAcceptable(Animal animal, Location location);
        /// <summary>
        /// Returns the height used for placement, in the same way as the Add overload that takes x
        /// and y.
        /// </summary>
        int AddFaunaAt(Animal animal, int x, int y, int desiredSegmentId);
        string AddVehicle(string tribeId, ThingId vehicle, Location agentStartLocation, string spawnPositionType, ThingId spawnRelativeToAgentId);
        void AddItems(string tribeId, ThingId itemId, ThingId itemMaterial, int count, Location agentStartLocation, string spawnPositionType, ThingId spawnRelativeToAgentId);
        void SetWorkshopEnabled(string tribeId, string guid, bool isEnabled);
        void AddDeathListener(string scriptId, Action onDeath);
        void AgentDropItem(ThingId agentId, ItemState item, int preferredItemIndex);
        void AgentEquipItem(ThingId agentId, ItemState item, int preferredItemIndex, bool isEquipping);
        void AgentPickUpItem(ThingId agentId, ItemState item, int preferredItemIndex);
        Location GetFailedJobLocation(ThingId reasonId, ThingId subTypeId);
        /// <summary>
        /// The result arrives later through onFindCompleted rather than as a return value.
        /// </summary>
        void StartFindFor(ThingId thing, ThingId material, ThingId subType, FindCompletionListener onFindCompleted);
    }
}
