/*
 * Describes one contribution to mood: the id of its cause, a text and a fixed-point amount.
 */
using Fentato.Dwergheim.Models;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Shared.UI
{
    public class MoodModifierDisplay : System.IEquatable<MoodModifierDisplay>
    {
        public readonly ThingId CauseId;
        public readonly string Description;
        public readonly FixedPoint Amount;

        public MoodModifierDisplay(ThingId causeId, string description, FixedPoint amount)
        {
            CauseId = causeId;
            Description = description;
            Amount = amount;
        }

        public bool Equals(MoodModifierDisplay other)
        {
            // Description takes part in equality, so the same cause and amount with reworded text
            // counts as different. Amount uses FixedPoint's == operator.
            return other != null
                && CauseId == other.CauseId
                && Description == other.Description
                && Amount == other.Amount;
        }
    }
}
