/*
 * Keeps a set of locations together with a building container, and lets callers add or remove
 * locations one at a time.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Transactions;

namespace Fentato.Dwergheim.Simulation.Jobs
{
    internal class FarmJobProvider : BuildingWorkProviding
    {
        /// <summary>
        /// Because this is a set, adding a location already present changes nothing and removing an
        /// absent one is ignored.
        /// </summary>
        private HashSet<Location> locations;
        private BuildingContaining buildings;

        public FarmJobProvider(IEnumerable<Location> locations, BuildingContaining buildings)
        {
            // Copies the sequence into a new set, so duplicates collapse and later changes to the
            // caller's collection are not seen here.
            this.locations = new HashSet<Location>(locations);
            this.buildings = buildings;
        }

        public void AddLocation(Location location)
        {
            this.locations.Add(location);
        }

        public void RemoveLocation(Location location)
        {
            this.locations.Remove(location);
        }

        public void OnSeasonChanged(Season previousSeason, Season newSeason)
        {
        }

        public Workable FindJobFor(Agent agent, int minimumPriority, IEnumerable<Agent> otherAgents, AgentInteractable inWorld)
        {
            return null;
        }
    }
}
