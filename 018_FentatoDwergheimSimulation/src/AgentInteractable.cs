/*
 * Extends the activity-level world with what whole agents need: finding and starting jobs,
 * conversations between agents, notices of agent death, injury and animal removal, region and
 * segment lookups, and spawn locations along the map edge. Because it inherits
 * ActivityInteractable, an agent's world can be passed to any activity's Update.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Simulation.AI;
using Fentato.Dwergheim.Simulation.Conversations;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Entities.Fauna;
using Fentato.Dwergheim.Simulation.Jobs;
using Fentato.Dwergheim.Simulation.Jobs.Volumes;

namespace Fentato.Dwergheim.Simulation
{
    interface AgentInteractable : ActivityInteractable
    {
        string Name { get; }
        TerrainId TerrainIdAt(Location location);
        LandTerrain TerrainAt(Location location);
        IEnumerable<Location> AdjacentsTo(Location location);
        Workable FindJobFor(Agent agent, int minimumPriority);
        void StartJob(Workable job, ThingId performerId);
        List<Agent> AgentsInRegionAt(Location location);
        bool IsConversing(Agent agent);
        void Converse(Agent initiator, Agent recipient, Conversation conversation);
        IEnumerable<string> PresentAgentUniqueIds();
        void RemoveParticipantFromConversation(Agent agent);
        void OnAgentDied(Agent agent);
        void OnAgentInjured(ThingId agentId);
        void OnAnimalRemoved(Animal animal);
        List<LocatedJobProxy> AddedWorkJobsIn(JobVolume workVolume);
        void RemoveJobAt(string tribeId, Location location);
        int AgentSegmentId(ThingId agentId);
        List<Location> FindMapEdgeSpawnLocations(int count, int desiredSegmentId = -1);
    }
}
