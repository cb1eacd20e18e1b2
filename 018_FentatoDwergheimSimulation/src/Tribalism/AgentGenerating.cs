/*
 * Declares the ways an agent is created for a tribe from a given id: from a chief's personality,
 * from existing names, from a scripted tile, responsibilities and thing lists, or with a
 * personality factory.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Entities.Agents.Personalities;
using System;
using System.Collections.Generic;

namespace Fentato.Dwergheim.Simulation.Tribalism
{
    internal interface AgentGenerating
    {
        Agent Generate(ThingId agentId, string tribeId, PersonalityDimensions chiefPersonality);
        Agent Generate(ThingId agentId, string tribeId, List<string> existingNames);
        Agent GenerateFromScript(ThingId agentId, string tribeId, List<string> existingNames, Tile tile, ResponsibilityFlags responsibilities, List<ThingId> characteristics, List<ThingId> skills, List<ThingId> personalityFacets, List<ThingId> inventory);
        /// <summary>
        /// The factory receives a Random from the implementation and returns the personality to
        /// use.
        /// </summary>
        Agent Generate(ThingId agentId, string tribeId, List<string> existingNames, Func<Random, Personality> personalityGenerating);
    }
}
