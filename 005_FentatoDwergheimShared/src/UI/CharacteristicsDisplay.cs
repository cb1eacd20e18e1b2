/*
 * Holds an ordered list of BarValues and treats two displays as equal when their lists match
 * element by element.
 */
using System.Collections.Generic;
using System.Linq;

namespace Fentato.Dwergheim.Shared.UI
{
    public class CharacteristicsDisplay : System.IEquatable<CharacteristicsDisplay>
    {
        public readonly List<BarValues> Characteristics;

        /// <summary>
        /// The loop runs from 200 to 224 inclusive, so a default display starts with 25 zeroed
        /// bars.
        /// </summary>
        public CharacteristicsDisplay() : this(new List<BarValues>())
        {
            for (int i = 200; i <= 224; i++) Characteristics.Add(new BarValues()); 
        }

        public CharacteristicsDisplay(List<BarValues> characteristics)
        {
            Characteristics = characteristics;
        }

        public bool Equals(CharacteristicsDisplay other)
        {
            return Characteristics.SequenceEqual(other.Characteristics);
        }
    }
}
