/*
 * Holds an optional cursor tip and a list of InformationItem entries, and treats two instances as
 * equal when the tips match and the item lists match element by element.
 */
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Shared.UI
{
    public class Information : System.IEquatable<Information>
    {
        /// <summary>
        /// Static category labels shared by all instances; no other member of this class reads
        /// them.
        /// </summary>
        public static readonly string[] Titles = {"People", "Fauna", "Feature", "Items", "Flora", "Water", "Terrain"};

        public readonly List<InformationItem> InformationItems;
        public readonly string CursorTip;

        /// <summary>
        /// The tip defaults to null, so an instance built without a tip only equals another
        /// instance that also has no tip.
        /// </summary>
        public Information() : this(null, new List<InformationItem>()) { }
        public Information(List<InformationItem> informationItems) : this(null, informationItems) { }
        public Information(string cursorTip, List<InformationItem> informationItems)
        {
            CursorTip = cursorTip;
            InformationItems = informationItems;
        }

        public override bool Equals(object obj)
        {
            // Any object that is not an Information becomes null here and so compares unequal.
            return Equals(obj as Information);
        }

        public bool Equals(Information other)
        {
            return other != null &&
                   CursorTip == other.CursorTip &&
                   InformationItems.SequenceEqual(other.InformationItems);
        }

        public override int GetHashCode()
        {
            return 1524460599 + EqualityComparer<List<InformationItem>>.Default.GetHashCode(InformationItems);
        }

        public override string ToString()
        {
            // Shows each item's own string form, separated by commas; the cursor tip is not
            // included.
            return $"Items: {string.Join(", ", InformationItems)}";
        }
    }
}
