/*
 * Gives tool code a view of the world: on top of TerrainFlagging, it exposes the world Size and
 * the available UserToolId list. It also offers lookups of job proxies, plants, buildings,
 * animals, ground material, agents, stockpiles and accessibility, each taking a single Location.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Jobs;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Entities.Buildings;
using Fentato.Dwergheim.Simulation.Entities.Fauna;
using Fentato.Dwergheim.Simulation.Entities.Flora;
using Fentato.Dwergheim.Simulation.Stock;

namespace Fentato.Dwergheim.Simulation.Tools
{
    interface ToolInteractable : TerrainFlagging
    {
        Size Size { get; }
        List<UserToolId> AvailableTools { get; }
        JobProxy JobProxyAt(Location location);
        Plant PlantAt(Location location);
        Building BuildingAt(Location location);
        Animal AnimalAt(Location location);
        ThingId GroundMaterialAt(Location location);
        List<Agent> AgentsAt(Location location);
        bool IsAccessible(Location location);
        bool AreAnyNeighboursAccessible(Location location);
        List<Location> FindAccessibleLocationsAdjacentTo(Location location);
        Stockpile StockpileAt(Location at);
    }
}
