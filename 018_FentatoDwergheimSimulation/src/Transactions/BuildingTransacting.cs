using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Buildings;
using Fentato.Dwergheim.Simulation.AI;

namespace Fentato.Dwergheim.Simulation.Transactions
{
    /// <summary>
    /// A class which contains many of the methods required to process a building job.
    /// </summary>
    interface BuildingTransacting
    {
        /// <summary>
        /// Buildings altered by Do, which the world then refreshes.
        /// </summary>
        List<Building> Changes { get; }
        /// <summary>
        /// Locations whose navigation must be recomputed after Do.
        /// </summary>
        HashSet<Location> NavigationChanges { get; }

        bool Do(BuildingContaining buildings, AgentInteractable world);
    }

    interface BuildingContaining
    {
        Building BuildingAt(Location location);
        void SetBuilding(Building building, AgentInteractable world);
        void RemoveBuilding(Building building, AgentInteractable world);
    }
}
