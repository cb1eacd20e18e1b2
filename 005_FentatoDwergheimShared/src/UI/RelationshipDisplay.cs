/*
 * Describes one relationship row with these fields: the other party's name and id, and a text. It
 * also holds RelationshipTo as a number and RelationshipFrom as a string. Finally come an increase
 * and a decrease, each with a reason id, and whether the row can be selected.
 */
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Shared.UI
{
    public class RelationshipDisplay : System.IEquatable<RelationshipDisplay>
    {
        public readonly string RecipientName;
        public readonly ThingId RecipientId;
        public readonly string Description;
        public readonly int RelationshipTo;
        public readonly string RelationshipFrom;
        public readonly int Increase;
        public readonly ThingId IncreaseReason;
        public readonly int Decrease;
        public readonly ThingId DecreaseReason;
        public readonly bool IsSelectable;

        public RelationshipDisplay(
            string recipientName, 
            ThingId recipientId, 
            string description, 
            int relationshipTo,
            string relationshipFrom,
            int increase,
            ThingId increaseReason,
            int decrease,
            ThingId decreaseReason, 
            bool isSelectable)
        {
            RecipientName = recipientName;
            RecipientId = recipientId;
            Description = description;
            RelationshipTo = relationshipTo;
            RelationshipFrom = relationshipFrom;
            Increase = increase;
            IncreaseReason = increaseReason;
            Decrease = decrease;
            DecreaseReason = decreaseReason;
            IsSelectable = isSelectable;
        }

        public bool Equals(RelationshipDisplay other)
        {
            // Compares all ten fields, texts and IsSelectable included, so a change in wording or
            // in selectability alone makes two rows unequal. Other must not be null.
            return RecipientName == other.RecipientName
                   && RecipientId == other.RecipientId
                   && Description == other.Description
                   && RelationshipTo == other.RelationshipTo
                   && RelationshipFrom == other.RelationshipFrom
                   && Increase == other.Increase
                   && IncreaseReason == other.IncreaseReason
                   && Decrease == other.Decrease
                   && DecreaseReason == other.DecreaseReason
                   && IsSelectable == other.IsSelectable;
        }
    }
}
