/*
 * Exposes queries over a running simulation on top of terrain flagging. They cover world size and
 * notable locations, date and time, job and injury indicators, per-location view models, agent and
 * animal positions, tool checks, and display objects for context, legends, stories and time. View
 * model creation is declared between StartCreateViewModels and EndCreateViewModels, and two
 * queries take a GameControlling.
 */
using System;
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;

namespace Fentato.Dwergheim.Shared
{
    public interface SimReadable: TerrainFlagging
    {
	    Location StartLocation { get; }
	    Location HighestPeakLocation { get; }
	    Location LowestDepthLocation { get; }
	    int WaterTableHeight { get; }
	    
        Size Size { get; }
        int CurrentRandomSeed { get; }
        bool DidAgentCountChange { get; }
        string WorldName { get; }
        /// <summary>
        /// Job indicators are keyed here by agent ThingId, while the next property keys indicator
        /// ids by Location.
        /// </summary>
        Dictionary<ThingId, JobIndicator> AgentJobIndicators { get; }
        Dictionary<Location, JobIndicatorId> JobIndicatorsByLocation { get; }
        List<ThingId> InjuredAgents { get; }
        float PerFrameOutdoorTilePercentage { get; }
        float PerFrameWaterTilePercentage { get; }
        DwergDateTime DateTime { get; }

	    ThingId NextLocalAgent();
        Information CollateInformation(Location at, GameControlling controller);
        Sunlight Sunlight();
        void StartCreateViewModels();
        /// <summary>
        /// Takes a bool isElevation, whereas the two variants after it take a float light value
        /// instead.
        /// </summary>
        ViewModel CreateViewModelAt(Location location, bool isElevation);
        ViewModel CreateViewModelAtFirstLevelBelow(Location location, float light);
        ViewModel CreateViewModelAtFirstLevelAlongNorthSouth(Location location, float light);
        void EndCreateViewModels();
        byte WaterLevelAt(Location location);
        Location AgentVisibleLocation(ThingId agentId, int z);
        Location AgentLocation(ThingId agentId);
        Location AnimalsVisibleLocation(List<string> animalIds, int z);
        List<AgentViewModel> BuildAgentListViewModels();
	    LegendDisplay AgentLegend(ThingId agentId);
        bool ToolCanBeUsed(UserToolId toolId, Location at, ThingId building, Location volumeStart, Location volumeEnd);
        ContextDisplay ContextDisplay(Location at, GameControlling controller);
        StoryDisplay AgentStoryForDate(ThingId agentId, DwergDate displayDate);
        /// <summary>
        /// State and StateForSave both yield a SimState; LocalTribeStateForSave matches the member
        /// with the same signature on DwergheimServing.
        /// </summary>
        SimState State();
        SimState StateForSave();
        StoriedTribeState LocalTribeStateForSave();
        TimeDisplay TimeDisplay();
        
        StockpileState HighlightedStockpile();
        WorkshopState HighlightedWorkshop();
        
        bool IsHostileAt(Location location);
        ThingId DoorStateAt(Location location);
        List<ThingId> AgentsInVolume(Location from, Location to);
        List<ThingId> LocalAgentIds();
	    bool IsHarvestablePlantAt(Location location);
	    ThingId AgentAt(Location location);
	    bool IsFieldAt(Location location);
    }
}
