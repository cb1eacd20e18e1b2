using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Jobs
{
    /// <summary>
    /// Work offered by one kind of building over the locations it covers, such as a farm's
    /// fields: locations join and leave, and the work may change with the season.
    /// </summary>
    interface BuildingWorkProviding
    {
        void AddLocation(Location location);
        void RemoveLocation(Location location);
        void OnSeasonChanged(Season previousSeason, Season newSeason);
        Workable FindJobFor(Agent agent, int minimumPriority, IEnumerable<Agent> otherAgents, AgentInteractable inWorld);
    }
}
