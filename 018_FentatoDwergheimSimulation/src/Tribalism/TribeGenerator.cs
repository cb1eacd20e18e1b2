/*
 * Builds a starting tribe of generated agents with a name, personalities and initial
 * relationships, and can later add single agents to an existing group. Generate resets the agent
 * generator and optionally creates a leader from a given personality, plus friends derived from
 * it. It fills the remaining slots with random agents, picks a leader by Leadership skill if none
 * was given, then applies relationship rules to every ordered pair of members. Agent ids count up
 * from ThingId.heroIDs, and each new agent is passed the names already in use. GenerateAgent
 * applies the same relationship rules between one newcomer and a supplied list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.MathExtensions;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Entities.Agents.Personalities;
using Fentato.Dwergheim.Simulation.Entities.Items;

namespace Fentato.Dwergheim.Simulation.Tribalism;

class TribeGenerator
{
    #region Initializers

    /// <summary>
    /// Uses a new Random without an explicit seed, so results vary between runs.
    /// </summary>
    internal TribeGenerator(string ownerIdentity):
        this(ownerIdentity, new Random())
    { }

    internal TribeGenerator(string ownerIdentity, Random random):
        this(ownerIdentity, Personality.CreateRandom, random)
    { }

    /// <summary>
    /// Lets callers supply their own personality factory; the given Random goes to the agent
    /// generator.
    /// </summary>
    internal TribeGenerator( // for testing
        string ownerIdentity,
        Func<Random, Personality> personalityMaking,
        Random random)
    {
        this.ownerIdentity = ownerIdentity;
        nameGenerator = new();
        agentGenerator = new(personalityMaking, random);
    }

    private readonly string ownerIdentity;
    private readonly NameGenerator nameGenerator;
    private readonly AgentGenerator agentGenerator;

    #endregion

    /// <summary>
    /// Generates a tribe with no preset chief, a generated tribe name and no guaranteed chief
    /// friends.
    /// </summary>
    internal Tribe Generate(int agentCount)
    {
        return Generate(agentCount, null, null, 0);
    }

    internal Tribe Generate(
        int agentCount,
        PersonalityDimensions? chiefPersonality,
        string? tribeName,
        int minChiefFriends)
    {
        if (string.IsNullOrEmpty(tribeName))
            tribeName = nameGenerator.Generate();

        List<Agent> members = new(agentCount);
        // Every call starts at heroIDs, so tribes generated separately can share ids;
        // Tribes.AssignUniqueAgentIds renumbers them across tribes.
        ThingId id = ThingId.heroIDs;
        Agent leader = null;
        agentGenerator.Reset();

        if (chiefPersonality is not null)
        {
            // make the "chiefPersonality" the LEADER
            leader = agentGenerator.Generate(id, ownerIdentity, chiefPersonality);
            leader.IsLeader = true;
            members.Add(leader);
            id++;
            // Clamps the friend count to the slots left. For example, agentCount 5 with 10 friends
            // requested gives min(10, 5 - 1) = 4. A zero or negative result makes the loop do
            // nothing.
            minChiefFriends = Math.Min(minChiefFriends, agentCount - members.Count);

            // make a few of the Chief's friends
            for (int i = 0; i < minChiefFriends; i++)
            {
                // Each friend's personality comes from CreateFriendByCommonFacets applied to the
                // leader's personality, and the names taken so far are passed along.
                Agent agent = agentGenerator.Generate(id, ownerIdentity,
                    members.Select(a => a.Name).ToList(),
                    random => Personality.CreateFriendByCommonFacets(random, leader.Personality, 1, 3));
                members.Add(agent);
                id++;
            }
        }

        // make the rest of the tribe
        while (members.Count < agentCount)
        {
            Agent agent = agentGenerator.Generate(id, ownerIdentity,
                members.Select(a => a.Name).ToList());
            members.Add(agent);
            id++;
        }

        // This runs only when no chief personality was given. With agentCount 0 the list is empty,
        // and the First call in MostEffectiveLeader throws.
        if (leader == null)
        {
            // pick the agent with the highest leadership skill
            leader = MostEffectiveLeader(members);
            leader.IsLeader = true;
        }

        // Relationships are built only after all members exist and the leader is set.
        CreateInitialRelationships(members);
        return new Tribe(ownerIdentity, tribeName, leader.Name, members);
    }

    internal List<Item> EquipmentForResponsibility(ResponsibilityFlags responsibility)
    {
        return agentGenerator.EquipmentForResponsibility(responsibility);
    }

    /// <summary>
    /// Visits every ordered pair with distinct agents, so each pair is handled from both sides;
    /// three members give six calls.
    /// </summary>
    private void CreateInitialRelationships(List<Agent> members)
    {
        foreach (Agent agent in members)
        {
            foreach (Agent otherAgent in members.Where(other => other != agent))
            {
                CreateInitialRelationshipBetween(agent, otherAgent);
            }
        }
    }

    /// <summary>
    /// Raises this agent's opinion of the other for each of its beloved facets that the other has,
    /// and lowers it for each hated facet found. Each change is weighted by the facet's position in
    /// both lists.
    /// </summary>
    private void CreateInitialRelationshipBetween(Agent agent, Agent otherAgent)
    {
        // First, do the "ideal" friend or enemy allocation
        // any stranger someone lovese should be a friend
        // any stranger someone hates should be an enemy
        FixedPoint[] presets =
        [
            FixedPoint.FromFloat((float)Math.Exp(3.8)),
            FixedPoint.FromFloat((float)Math.Exp(3.1)),
            FixedPoint.FromFloat((float)Math.Exp(2.4)),
            FixedPoint.FromFloat((float)Math.Exp(1.7)),
            FixedPoint.FromFloat((float)Math.Exp(1.0))
        ];

        foreach (ThingId facet in agent.Personality.Beloved.Facets)
        {
            int otherFacetIndex = otherAgent.Personality.Facets.IndexOf(facet);
            if (otherFacetIndex >= 0 &&
                otherFacetIndex < otherAgent.Personality.Facets.Count)
            {
                int myConditionIndex = agent.Personality.Beloved.Facets.IndexOf(facet);
                FixedPoint myCondition = presets[myConditionIndex];
                FixedPoint otherCondition = presets[otherFacetIndex];
                // The opinion is the mean of both weights. A facet at index 0 in my list and index
                // 2 in the other's gives (44.7 + 11.0) / 2, about 27.9.
                FixedPoint relationshipOpinion =
                    (myCondition + otherCondition) / FixedPoint.FromInt(2);
                agent.ImproveRelationship(otherAgent, relationshipOpinion);
            }
        }

        foreach (ThingId facet in agent.Personality.Hated.Facets)
        {
            int otherFacetIndex = otherAgent.Personality.Facets.IndexOf(facet);
            if (otherFacetIndex >= 0 &&
                otherFacetIndex < otherAgent.Personality.Facets.Count)
            {
                int myConditionIndex = agent.Personality.Hated.Facets.IndexOf(facet);
                FixedPoint myCondition = presets[myConditionIndex];
                FixedPoint otherCondition = presets[otherFacetIndex];
                FixedPoint relationshipOpinion =
                    (myCondition + otherCondition) / FixedPoint.FromInt(2);
                agent.DeteriorateRelationship(otherAgent, relationshipOpinion);
            }
        }

        // When this agent now holds a relationship toward the other, the other gets one back
        // through AddRelationship, which is not given the opinion computed here.
        if (agent.HasRelationshipWith(otherAgent))
        {
            // make reciprocal. why not, right?
            otherAgent.AddRelationship(agent);
        }
    }

    /// <summary>
    /// Keeps the current pick unless another agent has equal or higher effective Leadership, so
    /// ties go to the later agent. The seed is the first member, which is compared with itself.
    /// </summary>
    private Agent MostEffectiveLeader(List<Agent> members)
    {
        return members.Aggregate(members.First(), (currentLeader, agent) =>
            currentLeader.EffectiveSkill(ThingId.Leadership) >
            agent.EffectiveSkill(ThingId.Leadership) ?
                currentLeader : agent);
    }

    /// <summary>
    /// Generates one agent with the caller's id, passing the given agents' names, then rebuilds
    /// relationships in both directions against those agents.
    /// </summary>
    internal Agent GenerateAgent(ThingId agentId, List<Agent> otherAgents)
    {
        List<string> otherAgentNames = otherAgents.Select(a => a.Name).ToList();
        Agent agent = agentGenerator.Generate(agentId, ownerIdentity, otherAgentNames);
        RegenerateRelationshipsBetween(agent, otherAgents);
        return agent;
    }

    /// <summary>
    /// Removes any existing links both ways first, so a reused id keeps no old relationship. It
    /// then applies the initial rules from the newcomer's side, and afterwards from each other
    /// agent's side.
    /// </summary>
    private void RegenerateRelationshipsBetween(Agent agent, List<Agent> otherAgents)
    {
        foreach (Agent otherAgent in otherAgents)
        {
            agent.RemoveRelationshipWith(otherAgent.Id);
            otherAgent.RemoveRelationshipWith(agent.Id);
        }
        foreach (Agent otherAgent in otherAgents)
        {
            CreateInitialRelationshipBetween(agent, otherAgent);
        }
        foreach (Agent otherAgent in otherAgents)
        {
            // create the reciprocal relationship
            CreateInitialRelationshipBetween(otherAgent, agent);
        }
    }
}
