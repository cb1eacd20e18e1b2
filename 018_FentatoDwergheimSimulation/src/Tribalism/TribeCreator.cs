/*
 * Drives interactive tribe selection: a pool of candidate agents is generated, agents are moved
 * between that pool and a chosen list of at most eight, and the result is emitted as a TribeState.
 * CreatePool must run first; it puts the generated leader into the chosen list and the rest into
 * the pool. The first chosen agent serves as leader. GetChosenTribe snapshots the chosen agents,
 * drops relationships pointing outside the tribe, then raises every in-tribe relationship.
 */
using System;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Entities.Items;
using System.Collections.Generic;

namespace Fentato.Dwergheim.Simulation.Tribalism
{
    public class TribeCreator : TribeCreating
    {
        /// <summary>
        /// A pool of 15 minus the leader leaves 14 candidates for the 7 remaining places in a tribe
        /// of 8.
        /// </summary>
        private const int PoolSize = 15;
        private const int TribeSize = 8;
        /// <summary>
        /// Passed to TribeGenerator.Generate together with the pool size, chief personality and
        /// current name.
        /// </summary>
        private const int MinChiefFriends = 2;

        private readonly TribeGenerator generator;
        private readonly string ownerIdentity;

        private List<Agent> pool;
        private List<Agent> chosenAgents;
        private Agent tribeLeader;

        public bool IsTribeEmpty => this.chosenAgents.Count == 0;
        public bool IsTribeFull => this.chosenAgents.Count == TribeSize;
        public bool IsAgentInTribe(ThingId agentId) => this.chosenAgents.FirstOrDefault(a => a.Id == agentId) != null;
        public bool IsAgentTribeLeader(ThingId agentId) => this.tribeLeader?.Id == agentId;

        public ThingId TribeLeaderId => this.tribeLeader?.Id ?? ThingId.NoId;
        public string TribeName { get; private set; } = "";

        public TribeCreator(string ownerIdentity)
          : this(ownerIdentity, new Random()) { }

        public TribeCreator(string ownerIdentity, Random random)
        {
            this.ownerIdentity = ownerIdentity;
            this.generator = new TribeGenerator(ownerIdentity, random);
            this.chosenAgents = new List<Agent>();
            this.pool = new List<Agent>();
        }

        public void RegenerateName()
        {
            NameGenerator generator = new NameGenerator();
            string name = generator.Generate();
            // A fresh generator is made per call, and drawing repeats until the name differs from
            // the current one, so every regeneration changes it.
            while (name == this.TribeName)
            {
                name = generator.Generate();
            }
            this.TribeName = name;
        }

        public void CreatePool(PersonalityDimensions chiefPersonality)
        {
            // The current name goes to the generator and the returned tribe's name is adopted,
            // which may replace it.
            Tribe tribePool = this.generator.Generate(TribeCreator.PoolSize, chiefPersonality, this.TribeName, MinChiefFriends);
            this.TribeName = tribePool.Name;

            this.pool = tribePool.Members.ToList();
            this.chosenAgents = new List<Agent>(TribeCreator.TribeSize);

            // The leader is found by matching agent Name against LeaderName, and First throws if
            // none matches; the leader starts the chosen list and leaves the pool.
            this.tribeLeader = tribePool.Members.First(a => a.Name == tribePool.LeaderName);
            this.chosenAgents.Add(this.tribeLeader);
            this.pool.Remove(this.tribeLeader);
        }

        public IEnumerable<AgentViewModel> GetTribePoolViewModels()
        {
            return this.pool.Select(agent => agent.CreateAgentViewModel());
        }

        public IEnumerable<AgentViewModel> GetTribeViewModels()
        {
            return this.chosenAgents.Select(agent => agent.CreateAgentViewModel());
        }

        public LegendDisplay GetAgentLegend(ThingId agentId)
        {
            Agent agent = this.AgentWithId(agentId);
            // Legend names come from whichever list holds the agent: chosen agents see the chosen
            // list, anyone else sees the pool.
            IEnumerable<string> otherNames = (this.chosenAgents.FirstOrDefault(a => a.Id == agentId) == null) ?
                this.pool.Select(a => a.UniqueId) :
                this.chosenAgents.Select(a => a.UniqueId);
            return agent.CreateLegend(otherNames);
        }

        public void AddAgentToTribe(ThingId agentId)
        {
            if (!this.IsTribeFull)
            {
                Agent agent = this.pool.FirstOrDefault(a => a.Id == agentId);
                this.pool.Remove(agent);
                this.chosenAgents.Add(agent);

                // An agent added to an empty chosen list becomes leader, the case left after the
                // last chosen agent was removed.
                if (this.chosenAgents.Count == 1)
                {
                    this.tribeLeader = this.chosenAgents[0];
                }
            }
        }

        public void RemoveAgentFromTribe(ThingId agentId)
        {
            Agent agent = this.chosenAgents.FirstOrDefault(a => a.Id == agentId);
            this.chosenAgents.Remove(agent);
            this.pool.Add(agent);

            // Removing the leader promotes whoever is now first in the chosen list, or clears the
            // leader when that list is empty.
            if (agent.Id == this.tribeLeader.Id)
            {
                if (this.chosenAgents.Count > 0)
                {
                    this.tribeLeader = this.chosenAgents[0];
                }
                else
                {
                    this.tribeLeader = null;
                }
            }
        }

        public void ToggleAgentResponsibility(ThingId agentId, ThingId responsibility, ThingId toggle)
        {
            Agent agent = this.AgentWithId(agentId);

            // The responsibility id's integer value minus 500 is the bit position; for example 503
            // gives bit 3 and flag value 8.
            int bitIndex = ((int)responsibility - 500);
            ResponsibilityFlags flag = (ResponsibilityFlags)(1 << bitIndex);

            var forResponsibility = this.generator.EquipmentForResponsibility(flag);

            agent.Toggle(flag, toggle == ThingId.Toggle_On);
            // Switching on hands over every tool tied to the responsibility; switching off drops
            // at most one held item per tool, matched by item Id.
            foreach (var tool in forResponsibility)
            {
                if (toggle == ThingId.Toggle_On)
                {
                    agent.Give(tool);
                }
                else
                {
                    Item itemToDrop = agent.Items.FirstOrDefault(item => item.Id == tool.Id);
                    if (itemToDrop != null)
                    {
                        agent.Remove(itemToDrop);
                    }
                }
            }
        }

        public TribeState GetChosenTribe()
        {
            // Needs a leader, so at least one agent must be chosen. Trimming runs before raising
            // so that only in-tribe relationships get the bonus and missing ones are created.
            Tribe chosenTribe = new Tribe(this.ownerIdentity, this.TribeName, this.tribeLeader.Name, this.chosenAgents);
            TribeState chosenTribeState = chosenTribe.State();
            TribeCreator.RemoveRelationshipsWithAgentsWhoAreNotInTheTribe(chosenTribeState);
            TribeCreator.ImproveAllRelationshipsBetweenAgentsOfTheTribe(chosenTribeState);
            return chosenTribeState;
        }

        public int ResponsibilityCount(ThingId agentId)
        {
            Agent agent = this.AgentWithId(agentId);
            return agent.ResponsibilityCount();
        }

        private static void RemoveRelationshipsWithAgentsWhoAreNotInTheTribe(TribeState tribeState)
        {
            var namesOfTribeMembers = tribeState.Members.Select(a => a.EntityState.Name);
            foreach (var member in tribeState.Members)
            {
                // Removals are collected and applied after the loop so Relationships is not
                // changed while being enumerated.
                var relationshipsToRemove = new List<RelationshipState>();
                foreach (var relationship in member.Relationships)
                {
                    // Membership is judged by entity name, not by id.
                    bool isWithTribeMember = namesOfTribeMembers.Contains(relationship.AgentName);
                    if (!isWithTribeMember)
                    {
                        relationshipsToRemove.Add(relationship);
                    }
                }

                foreach (var relationshipToRemove in relationshipsToRemove)
                {
                    member.Relationships.Remove(relationshipToRemove);
                }
            }
        }

        private static void ImproveAllRelationshipsBetweenAgentsOfTheTribe(TribeState tribeState)
        {
            var improvement = MathExtensions.FixedPoint.FromInt(10);
            foreach (var member in tribeState.Members)
            {
                // Every ordered pair of members with different names is visited, so both
                // directions of each relationship are raised.
                foreach (var other in tribeState.Members.Where(a => a.EntityState.Name != member.EntityState.Name))
                {
                    var relationship = member.Relationships.FirstOrDefault(r => r.AgentName == other.EntityState.Name);
                    if (relationship == null)
                    {
                        // A missing relationship is created at the indifferent level plus 10.
                        MathExtensions.FixedPoint value = Relationship.Indifferent + improvement;
                        relationship =
                          new RelationshipState { AgentName = other.EntityState.Name, Value = value.RawValue, Flags = 0 };
                        member.Relationships.Add(relationship);
                    }
                    else
                    {
                        // Existing values rise by 10 and are clamped between zero and
                        // Relationship.Max, so a value already at Max stays there.
                        MathExtensions.FixedPoint value =
                          MathExtensions.FixedPoint.Clamp(MathExtensions.FixedPoint.FromRaw(relationship.Value) + improvement, MathExtensions.FixedPoint.Zero, Relationship.Max);
                        relationship.Value = value.RawValue;
                    }
                }
            }
        }

        private Agent AgentWithId(ThingId agentId)
        {
            return this.AgentWithId(agentId, out _);
        }

        /// <summary>
        /// Searches the pool first, then the chosen list; agents reports the pool when found there
        /// and the chosen list otherwise, and the result is null when neither holds the id.
        /// </summary>
        private Agent AgentWithId(ThingId agentId, out List<Agent> agents)
        {
            Agent agent = this.pool.FirstOrDefault(a => a.Id == agentId);
            agents = this.pool;
            if (agent == null)
            {
                agent = this.chosenAgents.FirstOrDefault(a => a.Id == agentId);
                agents = this.chosenAgents;
            }
            return agent;
        }
    }
}
