/*
 * Holds a tribe's owner, name, leader name, agent members, pets and a set of string flags, plus
 * the seed and agent-free checksum of the last world it was in. A tribe is built either fresh from
 * a member list or from a saved TribeState, and State turns it back into a TribeState; both
 * directions carry members, pets, flags and the last-world values.
 */
using System;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Entities.Fauna;
using System.Collections.Generic;

namespace Fentato.Dwergheim.Simulation.Tribalism
{
    class Tribe : Tribal
    {
        public HashSet<string> Flags { get; private set; }
        internal string OwnerIdentity { get; }
        public string Name { get; }
        internal string LeaderName { get; }
        internal List<Agent> Members { get; }
        internal List<Animal> Pets { get; }
        internal int LastWorldInitialSeed { get; }
        internal ulong LastWorldChecksumWithoutAgents { get; }

        /// <summary>
        /// Shared tribe whose owner and name are both "Nature", with an empty leader name and no
        /// members.
        /// </summary>
        static internal Tribe Nature = new Tribe("Nature", "Nature", "", new List<Agent>());

        internal Tribe(
            string ownerIdentity,
            string name,
            string leaderName,
            List<Agent> members
        ) : this(ownerIdentity, name, leaderName, members, new List<Animal>(), new HashSet<string>())
        {
        }

        internal Tribe(TribeState state) : this(
            state.OwnerIdentity,
            state.Name,
            state.LeaderName,
            state.Members.Select(memberState => new Agent(memberState)).ToList(),
            state.Pets.Select(petState => Animal.FromState(petState)).ToList(),
            new HashSet<string>(state.Flags))
        {
            // Assigned here because the private constructor it chains to sets both to zero.
            LastWorldInitialSeed = state.LastWorldInitialSeed;
            LastWorldChecksumWithoutAgents = state.LastWorldChecksumWithoutAgents;
            // Relationships are wired only after every member object exists, since each one is
            // resolved against the whole Members list; members pair with their saved state by
            // index, which holds because Select keeps the order of state.Members.
            for (int index = 0; index < this.Members.Count; ++index)
            {
                Agent currentMember = this.Members[index];
                AgentState currentState = state.Members[index];
                currentMember.Tribe = this;
                currentMember.CreateRelationships(currentState, Members);
            }
        }

        private Tribe(
            string ownerIdentity,
            string name,
            string leaderName,
            List<Agent> members,
            List<Animal> pets,
            HashSet<string> flags
        )
        {
            this.OwnerIdentity = ownerIdentity;
            this.Name = name;
            this.LeaderName = leaderName;
            // Stores the caller's list reference rather than a copy, so later changes to that list
            // show up in the tribe.
            this.Members = members;
            this.Pets = pets;
            this.LastWorldInitialSeed = 0;
            this.LastWorldChecksumWithoutAgents = 0x0;
            this.Flags = flags;
        }

        internal TribeState State()
        {
            TribeState retval = new TribeState
            {
                OwnerIdentity = this.OwnerIdentity,
                Name = this.Name,
                LeaderName = this.LeaderName,
                LastWorldInitialSeed = this.LastWorldInitialSeed,
                LastWorldChecksumWithoutAgents = this.LastWorldChecksumWithoutAgents,
            };

            retval.Flags.AddRange(this.Flags);
            retval.Members.AddRange(this.Members.Select(m => m.State()));
            retval.Pets.AddRange(this.Pets.Select(a => a.State()));

            return retval;
        }

        internal void AddFlags(IEnumerable<string> flags)
        {
            this.Flags.UnionWith(new HashSet<string>(flags));
        }
    }
}
