/*
 * Holds each player's tribe state, keyed by owner identity, and runs world-wide housekeeping on
 * it. This covers renumbering all agents into one id range, carrying story records across that
 * renumbering, and adding Roman numeral suffixes to duplicate agent names. Tribes are sorted by
 * owner identity and members by name, so results do not depend on dictionary order. Alongside the
 * stored states it can hold OrderedTribes, a list of Tribe objects built from them. Readers prefer
 * that list when present, and UpdateTribe writes to both.
 */
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.MathExtensions;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Tribalism;

class Tribes
{
    internal Tribes()
    {
        tribes = [];
    }
    /// <summary>
    /// Keyed by OwnerIdentity; Add throws on a second tribe with the same owner.
    /// </summary>
    private readonly Dictionary<string, TribeState> tribes;
    internal int Count => tribes.Count;
    /// <summary>
    /// Null until CreateOrderedTribes runs. GetTribe builds it on demand, while the other readers
    /// fall back or return empty results.
    /// </summary>
    internal List<Tribe> OrderedTribes { get; private set; }

    #region Operations

    internal void Add(TribeState tribe)
    {
        tribes.Add(tribe.OwnerIdentity!, tribe);
    }

    /// <summary>
    /// Leaves OrderedTribes as is, so a Tribe built for this peer stays there until the list is
    /// rebuilt.
    /// </summary>
    internal void Remove(string peerId)
    {
        tribes.Remove(peerId);
    }

    // Tribal Id map is new ids to old ids for each tribe
    internal Dictionary<string, Dictionary<ThingId, ThingId>> AssignUniqueAgentIds()
    {
        // Ids are consecutive from heroIDs across tribes in owner order. For example, owner a with
        // two members and owner b with one give a's members heroIDs and heroIDs+1, and b's member
        // heroIDs+2.
        List<TribeState> orderedTribes = tribes.Values.ToList();
        ThingId newId = ThingId.heroIDs;
        Dictionary<string, Dictionary<ThingId, ThingId>> tribalIdMap = [];

        // sort tribe  by player identity for determinism and consistency
        orderedTribes.Sort((a, b) => a.OwnerIdentity!.CompareTo(b.OwnerIdentity));

        foreach (TribeState tribe in orderedTribes)
        {
            // Sorting this list reorders the tribe's own Members in place.
            List<AgentState> members = tribe.Members;
            Dictionary<ThingId, ThingId> idMap = [];

            // Make sure they are ordered by Name
            members.Sort((a, b) => a.EntityState.Name.CompareTo(b.EntityState.Name));
            tribalIdMap.Add(tribe.OwnerIdentity!, idMap);

            foreach (AgentState agent in members)
            {
                // The map goes from new id to old id, the reverse of the assignment, which is the
                // direction RemapStoryAgentIds looks up.
                idMap.Add(newId, agent.EntityState.Id);
                agent.EntityState.Id = newId;
                newId++;
            }
        }

        return tribalIdMap;
    }

    /// <summary>
    /// Needs the map produced by AssignUniqueAgentIds for this tribe; a member id missing from the
    /// map throws KeyNotFoundException.
    /// </summary>
    internal void RemapStoryAgentIds(string localTribeId, List<StoryState> localStoryStates, Dictionary<ThingId, ThingId> newIdToOldIdMap)
    {
        // find only the changed stories for the local tribe
        TribeState tribe = tribes[localTribeId];
        // Stories are gathered first and rewritten afterwards. This way a story already given a
        // new id cannot be matched again by a later member whose old id equals that new id. Find
        // takes only the first story per agent.
        Dictionary<ThingId, StoryState> changedStories = [];

        foreach (AgentState agent in tribe.Members)
        {
            ThingId newAgentId = agent.EntityState.Id;
            ThingId oldAgentId = newIdToOldIdMap[newAgentId];

            StoryState storyState = localStoryStates.Find(story => story.AgentId == oldAgentId);

            if(storyState is not null)
                changedStories.Add(newAgentId, storyState);
        }

        // assign the new ids
        foreach (ThingId agentId in changedStories.Keys)
            changedStories[agentId].AgentId = agentId;
    }

    internal void CreateOrderedTribes()
    {
        // Replaces any earlier list with fresh Tribe objects built from the current states, in
        // owner order.
        OrderedTribes = GetOrderedTribeStates().Select(state => new Tribe(state)).ToList();
    }

    /// <summary>
    /// Builds new Tribe objects from the stored states in dictionary order rather than reading
    /// OrderedTribes.
    /// </summary>
    internal List<Entities.Agents.Agent> GetAllAgents()
    {
        List<Entities.Agents.Agent> allAgents = [];
        foreach (TribeState state in tribes.Values)
        {
            Tribe tribe = new(state);
            allAgents.AddRange(tribe.Members);
        }

        return allAgents;
    }

    internal TribeState GetTribeState(string tribeId)
    {
        Tribe tribe = OrderedTribes?.FirstOrDefault(t => t.OwnerIdentity == tribeId);
        // Also reached when OrderedTribes exists but lacks this id; the dictionary lookup then
        // throws for an unknown id.
        if (tribe is null)
        {
            // the OrderedTribes have not been created yet, so use the stored state
            return tribes[tribeId];
        }

        TribeState tribeState = tribe.State();

        // The Agents are in the tribe but the ScriptStates are not
        // so we let the tribe do the work with its Agents
        // but ask Tribes for the ScriptStates
        tribeState.ScriptStates.AddRange(tribes[tribeId].ScriptStates);
        return tribeState;
    }

    internal void UpdateTribe(TribeState tribeState)
    {
        if (OrderedTribes is not null)
        {
            // A tribe missing from OrderedTribes is not inserted there. The dictionary indexer
            // below adds or replaces the state.
            int index = OrderedTribes.FindIndex(t => t.OwnerIdentity == tribeState.OwnerIdentity);
            if (index != -1)
                OrderedTribes[index] = new(tribeState);
        }

        tribes[tribeState.OwnerIdentity!] = tribeState;
    }

    /// <summary>
    /// Both passes cover all tribes, so numbering is recomputed from scratch. For example, "Urk
    /// Tall", "Urk Tall II" and "Urk Tall" in that order become "Urk Tall", "Urk Tall II" and "Urk
    /// Tall III".
    /// </summary>
    internal void GiveDuplicateNamesRomanNumerals()
    {
        List<TribeState> orderedTribes = GetOrderedTribeStates();

        // First pass: Remove Roman numerals from all names so they're not duplicated after the second pass
        RemoveRomanNumeralsFromAllNames(orderedTribes);

        // Second pass: Assign new Roman numerals to duplicates
        GiveDuplicateNamesRomanNumerals(orderedTribes);
    }

    internal Tribal GetTribe(string tribeId)
    {
        if (OrderedTribes is null)
            CreateOrderedTribes();

        // An unknown id yields null; the ! operator does not prevent that.
        return OrderedTribes.FirstOrDefault(t => t.OwnerIdentity == tribeId)!;
    }

    internal HashSet<string> GetTribeFlags(string tribeId)
    {
        Tribe tribe = OrderedTribes?.FirstOrDefault(t => t.OwnerIdentity == tribeId);
        // Returns a new empty set, not stored anywhere, when the list is unbuilt or the tribe is
        // unknown.
        return tribe?.Flags ?? [];
    }

    internal void AddTribeFlags(string tribeId, IEnumerable<string> tribeFlags)
    {
        Tribe tribe = OrderedTribes?.FirstOrDefault(t => t.OwnerIdentity == tribeId);
        // Does nothing under those same conditions.
        tribe?.AddFlags(tribeFlags);
    }
    #endregion

    #region tools

    private static void RemoveRomanNumeralsFromAllNames(List<TribeState> orderedTribeStates)
    {
        foreach (TribeState tribeState in orderedTribeStates)
        {
            RemoveRomanNumeralsFromTribeState(tribeState);
        }
    }

    /// <summary>
    /// Cuts any name longer than two space-separated words back to its first two, so "Urk Tall III"
    /// becomes "Urk Tall". The leader name follows the member it matched before the cut.
    /// </summary>
    internal static void RemoveRomanNumeralsFromTribeState(TribeState tribeState)
    {
        foreach (AgentState agentState in tribeState.Members)
        {
            string name = agentState.EntityState.Name;
            List<string> nameParts = name.Split(' ').ToList();
            if (nameParts.Count > 2)
            {
                // Remove trailing numerals
                agentState.EntityState.Name = $"{nameParts[0]} {nameParts[1]}";
            }

            // remove from leader name
            if (tribeState.LeaderName == name)
            {
                // if this is the leader
                tribeState.LeaderName = agentState.EntityState.Name;
            }
        }
    }

    /// <summary>
    /// When the id is not among the members, the first member becomes leader; with no members,
    /// LeaderName is left unchanged.
    /// </summary>
    internal static void AssignTribeLeaderName(TribeState tribeState, ThingId currentLeaderId)
    {
        AgentState currentLeader = tribeState.Members.FirstOrDefault(agentState => agentState.EntityState.Id == currentLeaderId);
        if (currentLeader is null)
        {
            // if the leader has died, for instance, then we have to pick another leader
            if (tribeState.Members.Count > 0)
            {
                AgentState nextLeader = tribeState.Members[0];
                tribeState.LeaderName = nextLeader.EntityState.Name;
            }
        }
        else
        {
            tribeState.LeaderName = currentLeader.EntityState.Name;
        }
    }

    private List<TribeState> GetOrderedTribeStates()
    {
        List<TribeState> orderedTribes = tribes.Values.ToList();
        orderedTribes.Sort((a, b) => a.OwnerIdentity!.CompareTo(b.OwnerIdentity));
        return orderedTribes;
    }

    /// <summary>
    /// Groups member ids by exact name across all tribes in owner order. In each group the first
    /// member keeps the name, and the member at index i gets the suffix i + 1 in Roman numerals,
    /// starting at II.
    /// </summary>
    private void GiveDuplicateNamesRomanNumerals(List<TribeState> orderedTribeStates)
    {
        Dictionary<string, List<ThingId>> seenNames = [];

        // Identify any duplicates that need renaming
        foreach (TribeState tribeState in orderedTribeStates)
        {
            foreach (AgentState agentState in tribeState.Members)
            {
                string name = agentState.EntityState.Name;
                if (!seenNames.TryGetValue(name, out List<ThingId> value))
                {
                    value = [];
                    seenNames[name] = value;
                }

                value.Add(agentState.EntityState.Id);
            }
        }

        // Apply new names
        foreach (string baseName in seenNames.Keys)
        {
            List<ThingId> members = seenNames[baseName];
            if (members.Count > 1)
            {
                for (int i = 1; i < members.Count; i++)
                {
                    string newName = baseName + " " + RomanNumeral.FromInt(i + 1);
                    AssignNewName(members[i], newName);
                }
            }
        }
    }

    /// <summary>
    /// Expects agent ids to be unique across tribes, as AssignUniqueAgentIds makes them. First
    /// throws if no tribe holds the id.
    /// </summary>
    private void AssignNewName(ThingId agentId, string newName)
    {
        TribeState tribeState = tribes.Values.First(tribe => tribe.Members.FirstOrDefault(a => a.EntityState.Id == agentId) is not null);
        AgentState agentState = tribeState.Members.First(a => a.EntityState.Id == agentId);
        string priorName = agentState.EntityState.Name;
        agentState.EntityState.Name = newName;

        // I think it's like a title, so these should change together
        if (tribeState.LeaderName == priorName)
        {
            tribeState.LeaderName = newName;
        }
    }

    #endregion
}
