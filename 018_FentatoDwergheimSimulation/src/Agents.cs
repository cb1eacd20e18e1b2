/*
 * Keeps the simulation's agents in three indexes: an ordered list, a map by id, and a map from
 * each location to the agents standing there. Add, RemoveTribe and the queued transactions keep
 * these indexes in step. DoTransactions runs the queued transactions in one batch, hands them the
 * indexes to change, and reports each result through its callback. Each tick, Update advances
 * every agent in list order, then advances the conversation state held in a shared Communications
 * object, which also supplies job indicators for agents with nothing else to show. The remaining
 * methods answer queries by location, tribe or id, build view models, and pass job, item and
 * conversation calls on to single agents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.AI;
using Fentato.Dwergheim.Simulation.Conversations;
using Fentato.Dwergheim.Simulation.Transactions;
using Fentato.Dwergheim.Simulation.Tribalism;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// Owns every agent in the simulation; callers find agents through the lookups below rather
    /// than holding their own collections.
    /// </summary>
    internal class Agents
    {
        /// <summary>
        /// List order matters: it sets the index passed to each agent's Update, the fallback agent
        /// in Legend, and the tie-breaking in Nearest.
        /// </summary>
        private readonly List<Agent> agents = new List<Agent>();
        /// <summary>
        /// Keyed by ThingId; Add and the state constructor throw if two agents share an id.
        /// </summary>
        private readonly Dictionary<ThingId, Agent> agentsById = new Dictionary<ThingId, Agent>();
        /// <summary>
        /// A location key exists only while it has agents, so AnyAgentAt can test the key alone and
        /// JobIndicatorsByLocation can read element 0 of each list.
        /// </summary>
        private readonly Dictionary<Location, List<Agent>> agentsByLocation = new Dictionary<Location, List<Agent>>();
        /// <summary>
        /// Pending transactions paired with optional callbacks, held until DoTransactions runs them
        /// in the order they were added.
        /// </summary>
        private readonly List<Tuple<AgentTransacting, Action<bool>>> transactions = new List<Tuple<AgentTransacting, Action<bool>>>();
        private readonly Communications communications = new Communications();

        /// <summary>
        /// When several agents share a location, the agent with this id is preferred for display in
        /// CreateViewModelAt and CollateInformation.
        /// </summary>
        internal ThingId InFrontAgentId;
        /// <summary>
        /// Filled from outside this class and emptied completely by UpdateInjuredAgents.
        /// </summary>
        internal HashSet<ThingId> InjuredAgents = new HashSet<ThingId>();

        internal bool HasTransactions => transactions.Count > 0;
        internal Location StartLocation { get; private set; }
        /// <summary>
        /// True if any transaction in the last DoTransactions batch left the agent count different
        /// from the count at the start of the batch.
        /// </summary>
        internal bool DidAgentCountChange { get; private set; }

        internal IReadOnlyCollection<Agent> All => agents;

        internal Agents()
        {
        }

        internal Agent AgentById(ThingId agentId)
        {
            // Indexes the dictionary directly, so an unknown id throws KeyNotFoundException,
            // unlike the TryGetValue lookups elsewhere.
            return agentsById[agentId];
        }

        /// <summary>
        /// Builds every agent before linking any relationships, so CreateRelationships can see the
        /// full agent list.
        /// </summary>
        internal Agents(AgentsState state)
        {
            foreach (AgentState agentData in state.Agents)
            {
                var agent = new Agent(agentData);

                agents.Add(agent);
            }

            foreach (Agent agent in agents)
            {
                agentsById.Add(agent.Id, agent);
            }

            foreach (Agent agent in agents)
            {
                AddToAgentsByLocation(agent);
            }

            // Relies on agents[i] having been built from state.Agents[i], since the list was
            // filled in the same order.
            for (var i = 0; i < agents.Count; i++)
            {
                Agent agent = agents[i];
                AgentState agentState = state.Agents[i];

                agent.CreateRelationships(agentState, agents);
            }
        }

        internal AgentsState State()
        {
            var state = new AgentsState();

            foreach (Agent agent in agents)
            {
                state.Agents.Add(agent.State());
            }

            return state;
        }

        /// <summary>
        /// Takes a snapshot of only the given tribe's agents, in list order.
        /// </summary>
        internal List<AgentState> TribeState(string tribeId)
        {
            var agentStates = new List<AgentState>();

            foreach (Agent agent in agents.Where(a => a.TribeId == tribeId))
            {
                agentStates.Add(agent.State());
            }

            return agentStates;
        }

        /// <summary>
        /// The location must be set before AddToAgentsByLocation runs, because that method keys the
        /// agent by agent.Location.
        /// </summary>
        internal void Add(Agent agent, Location location)
        {
            agents.Add(agent);

            agent.Location = location;

            agentsById.Add(agent.Id, agent);

            AddToAgentsByLocation(agent);
        }

        internal void AddTransaction(AgentTransacting transaction, Action<bool> completion)
        {
            transactions.Add(new Tuple<AgentTransacting, Action<bool>>(transaction, completion));
        }

        /// <summary>
        /// Example: with 10 agents, if one transaction adds an agent (count 11) and a later one
        /// removes an agent (back to 10), the flag stays true, because it becomes true after the
        /// first and is never reset inside the loop.
        /// </summary>
        internal void DoTransactions(AgentInteractable world)
        {
            int agentCount = agents.Count;
            DidAgentCountChange = false;

            foreach (Tuple<AgentTransacting, Action<bool>> pair in transactions)
            {
                AgentTransacting transaction = pair.Item1;
                Action<bool> completion = pair.Item2;

                bool result = transaction.Do(agents, agentsById, agentsByLocation, world);

                // Each callback runs right after its own transaction, so it sees the indexes
                // before any later transaction in the batch changes them.
                completion?.Invoke(result);

                DidAgentCountChange = DidAgentCountChange || agents.Count != agentCount;
            }

            // Clearing after the loop means every queued transaction runs exactly once per batch.
            transactions.Clear();
        }

        internal bool AnyAgentAt(Location location)
        {
            return agentsByLocation.ContainsKey(location);
        }

        internal List<Agent> AgentsAt(Location location)
        {
            // Returns the live list for an occupied location, so changes made through it alter the
            // index. An unoccupied location gets a fresh empty list.
            return agentsByLocation.TryGetValue(location, out List<Agent> agents)
                ? agents
                : new List<Agent>();
        }

        /// <summary>
        /// Example: a lone agent that is the actor gives false; a lone agent that is not the actor
        /// gives true; two or more agents give true.
        /// </summary>
        internal bool AnyOtherAgentAt(Location location, Acting actor)
        {
            return agentsByLocation.TryGetValue(location, out List<Agent> agents)
                && (agents.Count > 1 || !agents.Contains(actor));
        }

        internal IEnumerable<Agent> AllAgentsExcluding(Agent agent)
        {
            return agents.Where(a => a != agent);
        }

        internal IEnumerable<Agent> AllAgentsInTribeExcluding(Agent agent)
        {
            return agents.Where(a => a != agent && a.TribeId == agent.TribeId);
        }

        /// <summary>
        /// Shows the last agent at the location, unless the in-front agent is there, in which case
        /// that agent is shown instead.
        /// </summary>
        internal ViewModelPart CreateViewModelAt(Location location)
        {
            if (agentsByLocation.TryGetValue(location, out List<Agent> agents) && agents.LastOrDefault() is { } agent)
            {
                agent = agents.LastOrDefault(a => a.Id == InFrontAgentId) ?? agent;

                return agent.CreateViewModel();
            }

            return null;
        }

        /// <summary>
        /// Takes the first agent at each location, works out its indicator, and returns only the
        /// entries that are new or changed since the previous call, keyed by that agent's location.
        /// </summary>
        internal Dictionary<Location, JobIndicatorId> JobIndicatorsByLocation()
        {
            Dictionary<ThingId, JobIndicatorId> agentJobIndicators = agentsByLocation.Select(group => group.Value[0]).ToDictionary(a => a.Id, agent => JobIndicatorIdForAgent(agent));

            // Example: if agent 5 showed Idling last call and shows a work indicator now, its
            // location appears in the result. An unchanged agent is left out. An agent missing
            // from the new snapshot produces no entry.
            Dictionary<Location, JobIndicatorId> changedAgentJobIndicators =
                agentJobIndicators
                    .Where(kv => !previousAgentJobIndicators.ContainsKey(kv.Key) || kv.Value != previousAgentJobIndicators[kv.Key])
                    .ToDictionary(kv => agentsById[kv.Key].Location, kv => kv.Value);

            // Replaces the whole snapshot, so the next call compares against this call's agents
            // only.
            previousAgentJobIndicators = agentJobIndicators;

            return changedAgentJobIndicators;
        }

        /// <summary>
        /// Unlike AnyOtherAgentAt, this does not ask who the agents are: it is true only when two
        /// or more agents share the location.
        /// </summary>
        internal bool AreAnyOtherAgentsAt(Location location)
        {
            return agentsByLocation.TryGetValue(location, out List<Agent> agents) && agents.Count > 1;
        }

        /// <summary>
        /// Snapshot from the last JobIndicatorsByLocation call, keyed by agent id.
        /// </summary>
        private Dictionary<ThingId, JobIndicatorId> previousAgentJobIndicators = new Dictionary<ThingId, JobIndicatorId>();

        /// <summary>
        /// When the agent has no job indicator or only Idling, the conversation indicator from
        /// Communications is shown instead.
        /// </summary>
        private JobIndicatorId JobIndicatorIdForAgent(Agent agent)
        {
            JobIndicatorId indicator = agent.JobIndicatorId;

            if (indicator == JobIndicatorId.None || indicator == JobIndicatorId.Idling)
            {
                indicator = communications.ConversationJobIndicatorId(agent);
            }

            return indicator;
        }

        /// <summary>
        /// Same fallback as JobIndicatorIdForAgent, but builds a full JobIndicator with the label
        /// "Socialise".
        /// </summary>
        private JobIndicator JobIndicatorForAgent(Agent agent)
        {
            JobIndicator indicator = agent.JobIndicator;

            if (indicator.Indicator == JobIndicatorId.None || indicator.Indicator == JobIndicatorId.Idling)
            {
                indicator = new JobIndicator(communications.ConversationJobIndicatorId(agent), "Socialise");
            }

            return indicator;
        }

        /// <summary>
        /// Agents are updated before communications, so conversations react to this tick's agent
        /// state. Each agent also receives its position in the list.
        /// </summary>
        internal void Update(FixedPoint deltaSeconds, ulong tick, AgentInteractable world)
        {
            int index = 0;

            foreach (Agent agent in agents)
            {
                agent.Update(deltaSeconds, tick, index, world);

                index++;
            }

            communications.Update(deltaSeconds, world);
        }

        /// <summary>
        /// The title uses the in-front agent's name if that agent is here, otherwise the first
        /// agent's. The result holds one view per agent at the location.
        /// </summary>
        internal InformationItem CollateInformation(Location from)
        {
            List<Agent> agents = null;

            if (agentsByLocation.TryGetValue(from, out agents))
            {
                string name = (agents.FirstOrDefault(a => a.Id == InFrontAgentId) ?? agents.First()).Name;
                var views = new List<ViewModelPart>();

                foreach (Agent agent in agents)
                {
                    views.Add(agent.CreateViewModel());
                }

                return new InformationItem(name, views, 32);
            }

            return InformationItem.Null;
        }

        /// <summary>
        /// Returns at the first matching agent, so it only tells whether one exists, not how many.
        /// </summary>
        internal bool AnyWithLifeThreateningNeeds(string tribeId)
        {
            foreach (Agent agent in agents)
            {
                if (agent.TribeId == tribeId && agent.HasLifeThreateningNeed())
                {
                    return true;
                }
            }

            return false;
        }
        
        /// <summary>
        /// Adds into the caller's dictionary; an agent whose UniqueId is already a key makes
        /// Dictionary.Add throw.
        /// </summary>
        internal void GetAgentsByUniqueId(Dictionary<string, Acting> actorsById)
        {
            foreach (Agent agent in agents)
            {
                actorsById.Add(agent.UniqueId, agent);
            }
        }

        internal void Converse(Agent initiator, Agent recipient, Conversation conversation, ActivityInteractable world)
        {
            communications.Converse(initiator, recipient, conversation, world);
        }

        internal bool IsConversing(Agent agent)
        {
            return communications.IsConversing(agent);
        }

        internal List<ContextButton> ContextButtons(Location from, string tribeId, GameControlling controller, AgentInteractable world)
        {
            var buttons = new List<ContextButton>();

            if (agentsByLocation.TryGetValue(from, out List<Agent> agents))
            {
                foreach (Agent a in agents)
                {
                    if (a.TribeId == tribeId)
                    {
                        buttons.AddRange(a.ContextButtons(controller, world));
                    }
                }
            }

            return buttons;
        }

        internal void RemoveParticipantFromConversation(Agent agent, DwergDateTime dateTime)
        {
            communications.RemoveParticipantFromConversation(agent, dateTime);
        }

        internal IEnumerable<string> PresentAgentUniqueIds()
        {
            return agents.Select(a => a.UniqueId);
        }

        /// <summary>
        /// XOR makes the result independent of list order. Two agents with equal checksums cancel
        /// each other out.
        /// </summary>
        internal ulong CalculateChecksum(Size worldSize)
        {
            ulong value = 0;

            foreach (Agent agent in agents)
            {
                value ^= agent.Checksum(worldSize);
            }

            return value;
        }

        /// <summary>
        /// Appends the agents of each location in the set's enumeration order. Unoccupied locations
        /// add nothing.
        /// </summary>
        internal List<Agent> AgentsInLocations(HashSet<Location> locations)
        {
            var result = new List<Agent>();
            
            foreach (Location location in locations)
            {
                if (agentsByLocation.TryGetValue(location, out var a))
                {
                    result.AddRange(a);
                }
            }

            return result;
        }

        /// <summary>
        /// For every agent, cancels its need-satisfaction jobs first and then its current job.
        /// </summary>
        internal void CancelNonProxiedJobs(ActivityInteractable world)
        {
            foreach (Agent agent in agents)
            {
                agent.CancelNeedSatisfactionJobs(world);
                agent.CancelJob(world);
            }
        }

        internal void RemoveCancelledJobs(AgentInteractable world)
        {
            foreach (Agent agent in agents)
            {
                agent.RemoveCancelledJob(world);
            }
        }

        internal void CancelJobForAgent(ThingId agentId, ActivityInteractable world)
        {
            if (agentsById.TryGetValue(agentId, out Agent agent))
            {
                agent.CancelJob(world);
            }
        }

        internal void RemoveCancelledJobs(string tribeId, AgentInteractable world)
        {
            foreach (Agent agent in agents.Where(a => a.TribeId == tribeId))
            {
                agent.RemoveCancelledJob(world);
            }
        }

        internal void ConcludeConversations(AgentInteractable world)
        {
            communications.ConcludeConversations(world);
        }

        internal void RemoveCompletedJobs(ActivityInteractable world)
        {
            foreach (Agent agent in agents)
            {
                agent.RemoveCompletedJob(world);
            }
        }

        internal void RemoveCompletedJobs(string tribeId, ActivityInteractable world)
        {
            foreach (Agent agent in agents.Where(a => a.TribeId == tribeId))
            {
                agent.RemoveCompletedJob(world);
            }
        }

        /// <summary>
        /// Wraps NearestNavigable with an extra test that rejects the performer itself.
        /// </summary>
        internal Agent NearestNavigableExcluding(Agent performer, Func<Agent, Acting, bool> meetsRequirements, ActivityInteractable world)
        {
            return NearestNavigable(performer, (agent, p) => agent != p && meetsRequirements(agent, p), world);
        }

        /// <summary>
        /// The &amp;&amp; short-circuits, so the navigation check runs only for agents that already
        /// meet the requirements.
        /// </summary>
        internal Agent NearestNavigable(Acting performer, Func<Agent, Acting, bool> meetsRequirements, ActivityInteractable world)
        {
            return Nearest(performer, (agent, p) => meetsRequirements(agent, p) && world.CanNavigate(p.Location, agent.Location));
        }

        /// <summary>
        /// Earshot covers the region holding the location plus that region's neighbours. The
        /// returned query is deferred, so agent positions are read when it is enumerated.
        /// </summary>
        internal IEnumerable<Agent> WithinEarshot(Location location, ActivityInteractable world)
        {
            Region region = world.RegionContaining(location);
            var earshotRegions = new List<Region> { region };

            earshotRegions.AddRange(region.Neighbours);

            return agents.Where(agent => earshotRegions.Any(region => region.Locations.Contains(agent.Location)));
        }
        
        internal void OnAgentDied(Agent deadAgent)
        {
            foreach (Agent agent in agents)
            {
                agent.OnAgentDied(deadAgent);
            }
        }
        
        internal IEnumerable<Agent> OthersWithinEarshot(Agent performer, ActivityInteractable world)
        {
            return WithinEarshot(performer.Location, world).Where(agent => agent != performer);
        }
        
        /// <summary>
        /// Compares squared Euclidean distances, which avoids square roots and keeps the same
        /// order. The strict &lt; keeps the earlier agent in the list on a tie. Returns null when
        /// no agent qualifies.
        /// </summary>
        internal Agent Nearest(Acting performer, Func<Agent, Acting, bool> meetsRequirements)
        {
            Location location = performer.Location;
            int nearestDistanceSquared = int.MaxValue;
            Agent nearest = null;

            foreach (Agent agent in agents)
            {
                if (meetsRequirements(agent, performer))
                {
                    int distanceSquared = Location.EuclidDistanceSquared(location, agent.Location);

                    if (distanceSquared < nearestDistanceSquared)
                    {
                        nearestDistanceSquared = distanceSquared;
                        nearest = agent;
                    }
                }
            }

            return nearest;
        }

        /// <summary>
        /// Location.Anywhere signals an unknown agent id.
        /// </summary>
        internal Location AgentLocation(ThingId agentId)
        {
            return agentsById.TryGetValue(agentId, out Agent agent)
                ? agent.Location
                : Location.Anywhere;
        }

        internal List<AgentViewModel> BuildViewModels(string tribeId)
        {
            // Sorted by the view model's Id, so the order does not depend on list order.
            return agents.Where(a => a.TribeId == tribeId).Select(a => a.CreateAgentViewModel()).OrderBy(a => a.Id).ToList();
        }

        internal AgentViewModel BuildAgentViewModel(ThingId agentId)
        {
            if (agentsById.TryGetValue(agentId, out Agent agent))
            {
                return agent.CreateAgentViewModel();
            }

            // An unknown id still yields a view model, with an empty name and the requested id.
            return new AgentViewModel("", agentId);
        }

        /// <summary>
        /// Falls back to the first agent when the id is unknown, and returns an empty legend only
        /// when there are no agents.
        /// </summary>
        internal LegendDisplay Legend(ThingId agentId)
        {
            if (!agentsById.ContainsKey(agentId))
            {
                if (agents.Count > 0)
                {
                    agentId = agents.First().Id;
                }
                else
                {
                    return new LegendDisplay();
                }
            }

            return agentsById[agentId].CreateLegend(PresentAgentUniqueIds());
        }

        /// <summary>
        /// Creates the list for a location the first time an agent is placed there.
        /// </summary>
        private void AddToAgentsByLocation(Agent agent)
        {
            List<Agent> agents;

            if (!agentsByLocation.TryGetValue(agent.Location, out agents))
            {
                agents = new List<Agent>();
                agentsByLocation[agent.Location] = agents;
            }

            agents.Add(agent);
        }

        internal void AllowNeedJobsFor(Provision failReason)
        {
            foreach (Agent agent in agents)
            {
                agent.AllowNeedJobsFor(failReason);
            }
        }

        internal StoryDisplay AgentStoryForDate(ThingId agentId, DwergDate displayDate)
        {
            if (agentsById.TryGetValue(agentId, out Agent agent))
            {
                return agent.CreateStoryLegend(displayDate);
            }

            return new StoryDisplay();
        }

        internal List<StoryState> StoryStateForTribe(string tribeId)
        {
            return agents.Where(a => a.TribeId == tribeId).Select(a => a.StoryState()).ToList();
        }

        internal void SetTribeStories(string tribeId, List<StoryState> tribeStories)
        {
            foreach (Agent agent in agents.Where(a => a.TribeId == tribeId))
            {
                // List.Find returns null when the tribe has no story for this agent, and that null
                // is passed to CreateStory.
                agent.CreateStory(tribeStories.Find(story => story.AgentId == agent.Id));
            }
        }

        /// <summary>
        /// Collects the tribe's agents before removing them from the list, because the per-location
        /// and per-id removals below still need them.
        /// </summary>
        internal void RemoveTribe(string peerId)
        {
            List<Agent> tribeAgents = agents.Where(a => a.TribeId == peerId).ToList();

            agents.RemoveAll(a => a.TribeId == peerId);

            foreach (Agent agent in tribeAgents)
            {
                agentsById.Remove(agent.Id);

                if (agentsByLocation.TryGetValue(agent.Location, out List<Agent> locationAgents))
                {
                    locationAgents.Remove(agent);

                    // Dropping the emptied list keeps the rule that a location key exists only
                    // while agents stand there.
                    if (locationAgents.Count == 0)
                    {
                        agentsByLocation.Remove(agent.Location);
                    }
                }
            }
        }

        internal int? TribeStoryYear(string tribeId)
        {
            // Reads the story year from the tribe's first agent in list order; null when the tribe
            // has no agents.
            return agents.FirstOrDefault(a => a.TribeId == tribeId)?.StoryYear;
        }

        /// <summary>
        /// Each agent updates its relationships against agents of every other tribe. The deferred
        /// queries are re-evaluated for each tribe.
        /// </summary>
        internal void UpdateRelationships()
        {
            foreach (string tribeId in agents.Select(agent => agent.TribeId).Distinct())
            {
                IEnumerable<Agent> tribeAgents = agents.Where(agent => agent.TribeId == tribeId);
                IEnumerable<Agent> otherAgents = agents.Where(agent => agent.TribeId != tribeId);

                foreach (Agent agent in tribeAgents)
                {
                    agent.UpdateRelationships(otherAgents);
                }
            }
        }

        internal ThingId TribeLeaderId(string tribeId)
        {
            // The first leader found in list order wins.
            if (agents.Where(a => a.TribeId == tribeId && a.IsLeader).FirstOrDefault() is { } leader)
            {
                return leader.Id;
            }

            // ThingId 0 is returned when the tribe has no leader.
            return 0;
        }

        internal string AgentName(ThingId agentId)
        {
            return agentsById.TryGetValue(agentId, out Agent agent)
                ? agent.Name
                : "";
        }

        /// <summary>
        /// The item methods return the agent's location after the action, or Location.Anywhere if
        /// the id is unknown and nothing was done.
        /// </summary>
        internal Location DropItem(ThingId agentId, ItemState itemToDrop, int preferredItemIndex, ActivityInteractable world)
        {
            if (agentsById.TryGetValue(agentId, out Agent agent))
            {
                agent.DropItem(itemToDrop, preferredItemIndex, world);
                
                return agent.Location;
            }
            
            return Location.Anywhere;
        }

        internal Location EquipItem(ThingId agentId, ItemState item, bool isEquipping, int preferredItemIndex, World world)
        {
            if (agentsById.TryGetValue(agentId, out Agent agent))
            {
                agent.EquipItem(item, isEquipping, preferredItemIndex, world);
                
                return agent.Location;
            }
            
            return Location.Anywhere;
        }

        internal Location PickUpItem(ThingId agentId, ItemState itemToPickUp, int preferredItemIndex, ActivityInteractable world)
        {
            if (agentsById.TryGetValue(agentId, out Agent agent))
            {
                agent.PickUpItem(itemToPickUp, preferredItemIndex, world);
                
                return agent.Location;
            }
            
            return Location.Anywhere;
        }

        internal void ChangeAgentTribe(ThingId agentId, string newTribeId, Tribal tribe, DwergDateTime dateTime)
        {
            if (agentsById.TryGetValue(agentId, out Agent agent))
            {
                agent.JoinTribe(newTribeId, tribe, dateTime);
            }
        }

        /// <summary>
        /// Both id maps throw on a duplicate key, so they assume every id and every UniqueId is
        /// unique among the agents.
        /// </summary>
        internal Dictionary<ThingId, string> AgentIdsToUniqueIds()
        {
            var ids = new Dictionary<ThingId, string>();

            foreach (Agent agent in agents)
            {
                ids.Add(agent.Id, agent.UniqueId);
            }

            return ids;
        }

        internal Dictionary<string, ThingId> AgentUniqueIdsToIds()
        {
            var ids = new Dictionary<string, ThingId>();

            foreach (Agent agent in agents)
            {
                ids.Add(agent.UniqueId, agent.Id);
            }

            return ids;
        }

        /// <summary>
        /// Adds into the caller's dictionary, which must not already hold this tribe's agent ids,
        /// or Add throws.
        /// </summary>
        internal void UpdateAgentJobIndicators(string tribeId, Dictionary<ThingId, JobIndicator> agentJobIndicators)
        {
            foreach (Agent agent in agents.Where(a => a.TribeId == tribeId))
            {
                agentJobIndicators.Add(agent.Id, JobIndicatorForAgent(agent));
            }
        }

        /// <summary>
        /// Reports only injured agents that still exist and belong to the tribe, yet clears the
        /// whole set, including agents of other tribes.
        /// </summary>
        internal void UpdateInjuredAgents(string tribeId, List<ThingId> newlyInjuredAgents)
        {
            foreach (ThingId agentId in InjuredAgents)
            {
                if (agentsById.TryGetValue(agentId, out Agent agent) && agent.TribeId == tribeId)
                {
                    newlyInjuredAgents.Add(agentId);
                }
            }

            InjuredAgents.Clear();
        }

        /// <summary>
        /// Returns the first agent at the location that the predicate marks as hostile, or null.
        /// </summary>
        internal Agent HostileAt(Location location, Func<Acting, bool> areHostile)
        {
            if (agentsByLocation.TryGetValue(location, out List<Agent> agents))
            {
                return agents.FirstOrDefault(a => areHostile(a));
            }

            return null;
        }

        internal List<ThingId> AgentsInVolume(Location min, Location max, string tribeId)
        {
            // Bounds are tested with Location's own >= and <= operators against min and max.
            return agents.Where(a => a.TribeId == tribeId && a.Location >= min && a.Location <= max).Select(agent => agent.Id).ToList();
        }

        internal void DoPostSpawn(Dictionary<string, Acting> actorsById, AgentInteractable world)
        {
            foreach (Agent agent in agents)
            {
                agent.DoPostSpawn(actorsById, world);
            }
        }

        /// <summary>
        /// Leadership is matched by name, so every same-named agent in the tribe becomes leader.
        /// IsLeader is only ever set to true here, never cleared.
        /// </summary>
        internal void SetAgentTribesAndLeaders(List<Tribe> tribes)
        {
            foreach (Tribe tribe in tribes)
            {
                foreach (Agent agent in agents.Where(a => a.TribeId == tribe.OwnerIdentity))
                {
                    agent.Tribe = tribe;

                    if (agent.Name == tribe.LeaderName)
                    {
                        agent.IsLeader = true;
                    }
                }
            }
        }

        /// <summary>
        /// Uses block distance rather than Euclidean distance. The strict &lt; keeps the earlier
        /// agent in the list on a tie. Returns null when there are no agents.
        /// </summary>
        internal Agent AgentNearestTo(Location location)
        {
            int distance = int.MaxValue;
            Agent nearest = null;

            foreach (Agent agent in agents)
            {
                int agentDistance = Location.BlockDistance(agent.Location, location);

                if (agentDistance < distance)
                {
                    nearest = agent;
                    distance = agentDistance;
                }
            }

            return nearest;
        }
    }
}
