/*
 * Gives the client a fixed world to look at: 32 by 32 tiles and 8 levels, solid everywhere, with
 * no agents, water, jobs or displays. Each query returns a constant, an empty collection, a hidden
 * view model or null, and ToolCanBeUsed accepts every tool anywhere. Test worlds derive from it
 * and list SimReadable again, so their `new` members replace these members for calls made through
 * the interface.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;

namespace Fentato.Dwergheim.Client.Tests
{
    /// <summary>
    /// A world of solid rock for the client to look at: every tool may be used everywhere, and
    /// nothing lives in it.
    /// </summary>
    internal class RockWorld : SimReadable
    {
        /// <summary>
        /// Lies inside Size: the middle column of the 32 by 32 map, on level 4 of 8.
        /// </summary>
        public Location StartLocation => new Location(16, 16, 4);
        /// <summary>
        /// The peak is reported at the start location, so both give the client the same spot.
        /// </summary>
        public Location HighestPeakLocation => StartLocation;
        public Location LowestDepthLocation => Location.Zero;
        public int WaterTableHeight => 0;
        /// <summary>
        /// The extent the client may scroll over; StartLocation and the peak fall inside it.
        /// </summary>
        public Size Size => new Size(32, 32, 8);
        public int CurrentRandomSeed => 1;
        public bool DidAgentCountChange => false;
        public string WorldName => "Rock";
        /// <summary>
        /// These three getter-only properties are created once per instance, so every call returns
        /// the same collection. Anything a caller adds stays visible on the next call.
        /// </summary>
        public Dictionary<ThingId, JobIndicator> AgentJobIndicators { get; } = new Dictionary<ThingId, JobIndicator>();
        public Dictionary<Location, JobIndicatorId> JobIndicatorsByLocation { get; } = new Dictionary<Location, JobIndicatorId>();
        public List<ThingId> InjuredAgents { get; } = new List<ThingId>();
        public float PerFrameOutdoorTilePercentage => 0;
        public float PerFrameWaterTilePercentage => 0;
        public DwergDateTime DateTime => default;
        /// <summary>
        /// Every location reports solid rock, whatever its coordinates, including locations outside
        /// Size.
        /// </summary>
        public TerrainFlags TerrainFlagsAt(Location location) => TerrainFlags.Solid;
        public ThingId NextLocalAgent() => ThingId.Zero;
        /// <summary>
        /// Null information and null displays mean the client receives nothing to show for a tile.
        /// </summary>
        public Information CollateInformation(Location at, GameControlling controller) => null;
        public Sunlight Sunlight() => new Sunlight(1, 0, 0, 0);
        public void StartCreateViewModels() { }
        /// <summary>
        /// Every view model is hidden, so the client has nothing to draw in any direction.
        /// </summary>
        public ViewModel CreateViewModelAt(Location location, bool isElevation) => ViewModel.Hidden();
        public ViewModel CreateViewModelAtFirstLevelBelow(Location location, float light) => ViewModel.Hidden();
        public ViewModel CreateViewModelAtFirstLevelAlongNorthSouth(Location location, float light) => ViewModel.Hidden();
        public void EndCreateViewModels() { }
        public byte WaterLevelAt(Location location) => 0;
        /// <summary>
        /// With no agents, each agent and animal lookup returns Location.Anywhere instead of a real
        /// tile.
        /// </summary>
        public Location AgentVisibleLocation(ThingId agentId, int z) => Location.Anywhere;
        public Location AgentLocation(ThingId agentId) => Location.Anywhere;
        public Location AnimalsVisibleLocation(List<string> animalIds, int z) => Location.Anywhere;
        public List<AgentViewModel> BuildAgentListViewModels() => new List<AgentViewModel>();
        public LegendDisplay AgentLegend(ThingId agentId) => null;
        /// <summary>
        /// Always true, so a tool's command is never held back by the world and tests see each
        /// command the client builds.
        /// </summary>
        public bool ToolCanBeUsed(UserToolId toolId, Location at, ThingId building, Location volumeStart, Location volumeEnd) => true;
        public ContextDisplay ContextDisplay(Location at, GameControlling controller) => null;
        public StoryDisplay AgentStoryForDate(ThingId agentId, DwergDate displayDate) => null;
        /// <summary>
        /// State, saves, time and highlighted stockpiles or workshops are all null.
        /// </summary>
        public SimState State() => null;
        public SimState StateForSave() => null;
        public StoriedTribeState LocalTribeStateForSave() => null;
        public TimeDisplay TimeDisplay() => null;
        public StockpileState HighlightedStockpile() => null;
        public WorkshopState HighlightedWorkshop() => null;
        public bool IsHostileAt(Location location) => false;
        public ThingId DoorStateAt(Location location) => ThingId.None;
        /// <summary>
        /// A new empty list on every call, so a caller that changes it does not affect later calls.
        /// </summary>
        public List<ThingId> AgentsInVolume(Location from, Location to) => new List<ThingId>();
        public List<ThingId> LocalAgentIds() => new List<ThingId>();
        public bool IsHarvestablePlantAt(Location location) => false;
        /// <summary>
        /// No tile holds an agent, so a move-tool click never finds a dwerg here.
        /// </summary>
        public ThingId AgentAt(Location location) => ThingId.None;
        public bool IsFieldAt(Location location) => false;
    }
}
