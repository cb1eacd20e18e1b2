/*
 * Splits relationships into a present list and an external list, both empty by default.
 */
using System.Collections.Generic;
using System.Linq;

namespace Fentato.Dwergheim.Shared.UI
{
    public class RelationshipsDisplay: System.IEquatable<RelationshipsDisplay>
    {
        public readonly List<RelationshipDisplay> PresentRelationships;
        public readonly List<RelationshipDisplay> ExternalRelationships;

        public RelationshipsDisplay() : this(new List<RelationshipDisplay>(), new List<RelationshipDisplay>())
        {
        }
        
        public RelationshipsDisplay(List<RelationshipDisplay> presentRelationships, List<RelationshipDisplay> externalRelationships)
        {
            PresentRelationships = presentRelationships;
            ExternalRelationships = externalRelationships;
        }

        public bool Equals(RelationshipsDisplay other)
        {
            // Both lists compare by index through RelationshipDisplay.Equals, so the same rows in
            // another order, or moved between the two lists, are unequal. Other must not be null.
            return PresentRelationships.SequenceEqual(other.PresentRelationships)
                && ExternalRelationships.SequenceEqual(other.ExternalRelationships);
        }
    }
}
