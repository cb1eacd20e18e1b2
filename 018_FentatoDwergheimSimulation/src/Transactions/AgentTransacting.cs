/*
 * Do receives the agent list, lookups of agents by ThingId and by Location, and the world, and
 * returns a bool result.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using System.Collections.Generic;

namespace Fentato.Dwergheim.Simulation.Transactions
{
    interface AgentTransacting
    {
        bool Do(
            List<Agent> agents,
            Dictionary<ThingId, Agent> agentsById,
            Dictionary<Location, List<Agent>> agentsByLocation,
            AgentInteractable world);
    }
}
