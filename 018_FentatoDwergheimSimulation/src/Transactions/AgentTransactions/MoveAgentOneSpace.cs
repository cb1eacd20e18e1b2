/*
 * A one-step agent move stored as a transaction. Do checks the step against the world and moves
 * the agent only if every check passes.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Transactions.AgentTransactions
{
    internal class MoveAgentOneSpace : AgentTransacting
    {
        /// <summary>
        /// The agent and both end tiles are fixed at construction. The move uses them later when Do
        /// runs.
        /// </summary>
        private readonly Agent agent;
        private readonly Location from;
        private readonly Location to;

        public MoveAgentOneSpace(Agent agent, Location from, Location to)
        {
            this.agent = agent;
            this.from = from;
            this.to = to;
        }

        /// <summary>
        /// The &amp;&amp; chain short-circuits in order: the step must be traversable, no hostile
        /// or enemy actor may be at `to`, and fewer than two actors may stand there. Only then does
        /// AgentMover.Move run, and its result is returned.
        /// </summary>
        public bool Do(List<Agent> agents, Dictionary<ThingId, Agent> agentsById, Dictionary<Location, List<Agent>> agentsByLocation, AgentInteractable world) =>
            world.CanTraverseOneSpace(from, to) && world.HostileToOrEnemyOfActorAt(to, agent) == null && world.ActorsAt(to).Count < 2 && AgentMover.Move(agent, from, to, agentsByLocation);
    }
}
