/*
 * Carries the mood display and two parallel lists that share an index: one bar value and one
 * life-threat flag per need.
 */
using System.Collections.Generic;
using System.Linq;

namespace Fentato.Dwergheim.Shared.UI
{
    public class NeedsDisplay: System.IEquatable<NeedsDisplay>
    {
        public readonly MoodDisplay Mood;
        public readonly List<BarValues> Satisfactions;
        public readonly List<bool> IsLifeThreatening;

        public NeedsDisplay() : this(new MoodDisplay(), new List<BarValues>(), new List<bool>())
        {
            // Runs after the chained constructor has created the empty lists. i goes from 400 to
            // 406 inclusive, so each list gets seven defaults: a blank bar and false.
            for (int i = 400; i <= 406; i++)
            {
                Satisfactions.Add(new BarValues());
                IsLifeThreatening.Add(false);
            }
        }
        
        public NeedsDisplay(MoodDisplay mood, List<BarValues> satisfactions, List<bool> isLifeThreatening)
        {
            Mood = mood;
            Satisfactions = satisfactions;
            IsLifeThreatening = isLifeThreatening;
        }

        public bool Equals(NeedsDisplay other)
        {
            // All three parts compare in order, and lists of different lengths are unequal. Other
            // must not be null.
            return Mood.Equals(other.Mood)
                && Satisfactions.SequenceEqual(other.Satisfactions)
                && IsLifeThreatening.SequenceEqual(other.IsLifeThreatening);
        }
    }
}
