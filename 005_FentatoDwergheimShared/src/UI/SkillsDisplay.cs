/*
 * Holds one bar value per skill and compares two displays by their skill lists, in order, with
 * SequenceEqual.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fentato.Dwergheim.Shared.UI
{
    public class SkillsDisplay: IEquatable<SkillsDisplay>
    {
        public readonly List<BarValues> Skills;
        
        public SkillsDisplay() : this(new List<BarValues>())
        {
            // one for each skill
            for (int i = 128; i <= 144; i++)
            {
                // The bounds 128 through 144 inclusive make 17 passes, so the parameterless
                // constructor starts with 17 default entries.
                Skills.Add(new BarValues());
            }
        }

        public SkillsDisplay( List<BarValues> skills)
        {
            Skills = skills;
        }

        public bool Equals(SkillsDisplay other)
        {
            return Skills.SequenceEqual(other.Skills);
        }
    }
}
