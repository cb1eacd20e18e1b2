/*
 * Describes one knowledge entry: the id it is about, its bar value and an array of insight ids,
 * stored as given.
 */
using System.Linq;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Shared.UI
{
    public class KnowledgeItemDisplay: System.IEquatable<KnowledgeItemDisplay>
    {
        public readonly ThingId Id;
        public readonly BarValues Value;
        public const int InsightsCount = 30;
        public readonly ThingId[] Insights;

        public KnowledgeItemDisplay(ThingId knowledgeAbout, BarValues value, ThingId[] insights)
        {
            Id = knowledgeAbout;
            Value = value;
            Insights = insights;
        }

        public bool Equals(KnowledgeItemDisplay other)
        {
            // Insights compare element by element in order, so arrays of different lengths are
            // unequal. Other must not be null.
            return Id == other.Id
                   && Value.Equals(other.Value)
                   && Insights.SequenceEqual(other.Insights);
        }
    }
}
