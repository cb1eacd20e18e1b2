/*
 * Each class applies one change to the agent population through Do, which receives the agent list,
 * the id index, the per-location index and the world, and returns whether the change took effect.
 * AgentMover keeps the per-location index consistent when an agent changes cell, and the movement
 * classes call it only after their world checks pass, because && stops at the first false test.
 * DamageAgent can remove a dead agent from all three collections and hand leadership to another
 * member of its tribe.
 */
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Conversations;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Transactions.AgentTransactions
{
	static class AgentMover
	{
		/// <summary>
		/// Returns false and changes nothing when the agent isn't in the list at from. Only the
		/// index is edited here; the agent object itself isn't touched.
		/// </summary>
		internal static bool Move(Agent agent, Location from, Location to,
			Dictionary<Location, List<Agent>> agentsByLocation)
		{
			if (agentsByLocation.TryGetValue(from, out List<Agent> agentsAt))
				if (agentsAt.Remove(agent))
				{
					// An emptied list is dropped, so the index never keeps a key with no agents;
					// RemoveDeadAgent follows the same rule.
					if (agentsAt.Count == 0)
						agentsByLocation.Remove(from);
					// The destination list is created on the first arrival at a cell.
					if (!agentsByLocation.TryGetValue(to, out List<Agent> destinationAgents))
					{
						destinationAgents = new List<Agent>();
						agentsByLocation[to] = destinationAgents;
					}
					destinationAgents.Add(agent);
					return true;
				}
			return false;
		}
	}

	class ConverseWithAgent : AgentTransacting
	{
		private readonly Conversation conversation;
		private readonly Agent initiator;
		private readonly Agent recipient;

		internal ConverseWithAgent(Conversation conversation, Agent initiator, Agent recipient)
		{
			this.conversation = conversation;
			this.initiator = initiator;
			this.recipient = recipient;
		}

		public bool Do(List<Agent> agents,
			Dictionary<ThingId, Agent> agentsById, Dictionary<Location, List<Agent>> agentsByLocation,
			AgentInteractable world)
		{
			// The conversation is handled entirely by the world, and this step always reports
			// success.
			world.Converse(initiator, recipient, conversation);
			return true;
		}
	}

	class DamageAgent : AgentTransacting
	{
		private readonly Agent agent;
		private readonly FixedPoint amount;
		private readonly ThingId reason;

		public DamageAgent(Agent agent, FixedPoint amount, ThingId reason)
		{
			this.agent = agent;
			this.amount = amount;
			this.reason = reason;
		}

		public bool Do(List<Agent> agents,
			Dictionary<ThingId, Agent> agentsById, Dictionary<Location, List<Agent>> agentsByLocation,
			AgentInteractable world)
		{
			// An agent at zero health or below is left alone and false is returned, so a second
			// hit in the same step can't run the death handling again. Example: health 3 and
			// amount 5 leaves health at or below zero, which triggers the death sound, the removal
			// and OnAgentDied.
			if (agent.Health > FixedPoint.Zero)
			{
				agent.ReduceHealth(amount, reason);
				if (agent.Health <= FixedPoint.Zero)
				{
					world.PlaySound("InGame/SFX/dwergDeath", agent.Location);
					// The removal happens before OnAgentDied, so the callback runs with the agent
					// already gone from all three collections.
					RemoveDeadAgent(agents, agentsById, agentsByLocation);
					world.OnAgentDied(agent);
				}
				else
				{
					world.OnAgentInjured(agent.Id);
					// The damage sound plays only for reasons inside these two ThingId ranges or
					// for StairWell, so the ranges rely on the declared order of ThingId; any
					// other reason injures silently.
					if (reason >= ThingId.MeleeAttackMan && reason <= ThingId.RangedAttackElf
						|| reason >= ThingId.AttackSquare && reason <= ThingId.AttackReach
						|| reason == ThingId.StairWell)
					{
						world.PlaySound("InGame/SFX/dwergDamage", agent.Location);
					}
				}
				return true;
			}
			return false;
		}

		private void RemoveDeadAgent(List<Agent> agents, Dictionary<ThingId, Agent> agentsById, Dictionary<Location, List<Agent>> agentsByLocation)
		{
			Location location = agent.Location;
			agentsById.Remove(agent.Id);
			// If no list sits under the agent's Location key, every list is searched, and location
			// is set to the key where the agent turns up, so the empty-list removal below uses the
			// right key.
			if (!agentsByLocation.TryGetValue(agent.Location, out List<Agent> agentsAt))
			{
				foreach (KeyValuePair<Location, List<Agent>> kvp in agentsByLocation)
				{
					if (kvp.Value.Contains(agent))
					{
						agentsAt = kvp.Value;
						location = kvp.Key;
						break;
					}
				}
			}
			if (agentsAt != null)
			{
				agentsAt.Remove(agent);
				if (agentsAt.Count == 0)
					agentsByLocation.Remove(location);
			}
			agents.Remove(agent);
			// The dead agent has already left agentsById, so it can't be chosen again. The first
			// remaining agent of the same tribe, in dictionary enumeration order, becomes leader.
			// If none remains, no leader is set.
			if (agent.IsLeader && agentsById.Count > 0)
			{
				Agent newLeader = agentsById.Values.Where(a => a.TribeId == agent.TribeId).FirstOrDefault();
				if (newLeader != null)
					newLeader.IsLeader = true;
			}
		}
	}

	class DoToggleAgentResponsibility : AgentTransacting
	{
		private readonly ThingId agentId;
		private readonly ThingId responsibility;
		private readonly ThingId toggle;

		internal DoToggleAgentResponsibility(ThingId agentId, ThingId responsibility, ThingId toggle)
		{
			this.agentId = agentId;
			this.responsibility = responsibility;
			this.toggle = toggle;
		}

		public bool Do(List<Agent> agents,
			Dictionary<ThingId, Agent> agentsById, Dictionary<Location, List<Agent>> agentsByLocation,
			AgentInteractable world)
		{
			// An unknown id returns false. Only ThingId.On switches the flags on, and any other
			// toggle value switches them off.
			if (agentsById.TryGetValue(agentId, out Agent agent))
			{
				ResponsibilityFlags responsibilities = responsibility.FromId();
				agent.Toggle(responsibilities, toggle == ThingId.On);
				return true;
			}
			return false;
		}
	}

	class FallAgentOneSpace : AgentTransacting
	{
		private readonly Agent agent;

		public FallAgentOneSpace(Agent agent)
		{
			this.agent = agent;
		}

		public bool Do(List<Agent> agents,
			Dictionary<ThingId, Agent> agentsById, Dictionary<Location, List<Agent>> agentsByLocation,
			AgentInteractable world)
		{
			Location fromLoc = agent.Location;
			Location toLoc = fromLoc.Below();
			// The terrain test is made at fromLoc with the Foreground bit masked out, and the
			// agent moves to the cell below only when what remains equals Unoccupied.
			return ((world.TerrainFlagsAt(fromLoc)
				& ~TerrainFlags.Foreground) == TerrainFlags.Unoccupied &&
				AgentMover.Move(agent, fromLoc, toLoc, agentsByLocation));
		}
	}

	class LeaveConversation : AgentTransacting
	{
		private readonly Agent agent;

		internal LeaveConversation(Agent agent)
		{
			this.agent = agent;
		}

		public bool Do(List<Agent> agents,
			Dictionary<ThingId, Agent> agentsById, Dictionary<Location, List<Agent>> agentsByLocation,
			AgentInteractable world)
		{
			// Leaving always reports success; the world handles the removal.
			world.RemoveParticipantFromConversation(agent);
			return true;
		}
	}

	class MoveAgentDiagonally : AgentTransacting
	{
		private readonly Agent agent;
		private readonly Location from;
		private readonly Location halfway;
		private readonly Location to;

		public MoveAgentDiagonally(Agent agent, Location from, Location halfway, Location to)
		{
			this.agent = agent;
			this.from = from;
			this.halfway = halfway;
			this.to = to;
		}

		public bool Do(List<Agent> agents,
			Dictionary<ThingId, Agent> agentsById, Dictionary<Location, List<Agent>> agentsByLocation,
			AgentInteractable world)
		{
			// Both legs must be traversable, the target must hold no hostile and fewer than two
			// actors. halfway is used only for the traversal check, and the index moves the agent
			// straight from from to to.
			return (world.CanTraverseOneSpace(from, halfway) && world.CanTraverseOneSpace(halfway, to)
				&& (world.HostileToOrEnemyOfActorAt(to, agent) == null)
				&& (world.ActorsAt(to).Count < 2)
				&& AgentMover.Move(agent, @from, to, agentsByLocation));
		}
	}
}
