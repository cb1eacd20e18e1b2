/*
 * Pairs a mood bar value with the list of modifiers behind it; the defaults are a new BarValues
 * and an empty list.
 */
using System.Collections.Generic;
using System.Linq;

namespace Fentato.Dwergheim.Shared.UI
{
    public class MoodDisplay : System.IEquatable<MoodDisplay>
    {
        public readonly BarValues Value;
        public readonly List<MoodModifierDisplay> Modifiers;
        
        public MoodDisplay() : this(new BarValues(), new List<MoodModifierDisplay>())
        {
        }
        
        public MoodDisplay(BarValues mood, List<MoodModifierDisplay> modifiers)
        {
            Value = mood;
            Modifiers = modifiers;
        }

        public bool Equals(MoodDisplay other)
        {
            // A null other yields false. Value uses BarValues.Equals, while modifiers must match
            // in the same order, each through MoodModifierDisplay.Equals.
            return other != null 
                   && Value.Equals(other.Value) 
                   && Modifiers.SequenceEqual(other.Modifiers);
        }
    }
}
