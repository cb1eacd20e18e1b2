/*
 * Describes one like or dislike: its id, value and text, plus an increase and a decrease, each
 * with the id of its reason.
 */
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Shared.UI
{
    public class PreferenceItemDisplay : System.IEquatable<PreferenceItemDisplay>
    {
        public readonly ThingId Id;
        public readonly int Value;
        public readonly string Description;
        public readonly int Increase;
        public readonly ThingId IncreaseReason;
        public readonly int Decrease;
        public readonly ThingId DecreaseReason;

        /// <summary>
        /// Shorthand for an entry with no change recorded: both amounts are 0 and both reasons are
        /// ThingId 0.
        /// </summary>
        public PreferenceItemDisplay(ThingId id, int value, string description) : this(id, value, description, 0, 0, 0, 0)
        {
        }
        
        public PreferenceItemDisplay(ThingId id, int value, string description, int increase, ThingId increaseReason, int decrease, ThingId decreaseReason)
        {
            Id = id;
            Value = value;
            Description = description;
            Increase = increase;
            IncreaseReason = increaseReason;
            Decrease = decrease;
            DecreaseReason = decreaseReason;
        }

        public bool Equals(PreferenceItemDisplay other)
        {
            // All seven fields take part, Description included. Other must not be null.
            return Id == other.Id
                && Value == other.Value
                && Description == other.Description
                && Increase == other.Increase
                && IncreaseReason == other.IncreaseReason
                && Decrease == other.Decrease
                && DecreaseReason == other.DecreaseReason;
        }
    }
}
