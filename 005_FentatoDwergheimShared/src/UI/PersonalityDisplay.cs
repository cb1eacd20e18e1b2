/*
 * Holds an agent's personality facets as text together with its archetype state; the defaults are
 * an empty list and a new ArchetypeState.
 */
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Shared.UI
{
    public class PersonalityDisplay: System.IEquatable<PersonalityDisplay>
    {
        public readonly List<string> Facets;
        public readonly ArchetypeState Archetype;
        
        public PersonalityDisplay() : this(new List<string>(), new ArchetypeState())
        {
        }
        
        public PersonalityDisplay(List<string> facets, ArchetypeState archetype)
        {
            Facets = facets;
            Archetype = archetype;
        }

        /// <summary>
        /// Facets must match in the same order, using ordinal string equality. Archetype uses
        /// ArchetypeState's == operator.
        /// </summary>
        public bool Equals(PersonalityDisplay other)
        {
            // Throws if other is null.
            return Facets.SequenceEqual(other.Facets) && Archetype == other.Archetype;
        }
    }
}
