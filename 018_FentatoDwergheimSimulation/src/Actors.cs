/*
 * Resolves a unique id string to an acting entity, checking agents before animals. Agent ids map
 * to a ThingId, and the agent is fetched from Agents on each call. Animal actors are held directly
 * in a dictionary passed to Fauna during construction.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation
{
	internal class Actors
	{
		private readonly Agents agents;
		private readonly Dictionary<string, ThingId> agentUniqueIdsToIds;
		private readonly Dictionary<string, Acting> animalUniqueIdsToActors = new Dictionary<string, Acting>();

		internal Actors(Agents agents, Fauna fauna)
		{
			this.agents = agents;
			agentUniqueIdsToIds = agents.AgentUniqueIdsToIds();
			fauna.GetAnimalsById(animalUniqueIdsToActors);
		}

		internal Acting GetActor(string uniqueId)
		{
			// Agents are checked first, so an id present in both maps resolves to the agent.
			if (agentUniqueIdsToIds.TryGetValue(uniqueId, out var agentId))
			{
				return agents.AgentById(agentId);
			}
			else if (animalUniqueIdsToActors.TryGetValue(uniqueId, out var actor))
			{
				return actor;
			}
			else
			{
				// Unknown ids return null rather than throwing, so callers must check the result.
				return null;
			}
		}
	}
}
