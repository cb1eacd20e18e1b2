/*
 * A box between two corner locations, From and To, with a test for whether a point lies inside it.
 */
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Shared
{
    public class Volume
    {
        public Location From;
        public Location To;

        public Volume() : this(Location.Zero) { }
        public Volume(Location from)
        {
            From = from;
        }

        /// <summary>
        /// Takes the bounds from Location.Min and Location.Max of the corners, so From and To may
        /// be given in either order. Each axis test includes its edges.
        /// </summary>
        public bool Contains(Location point)
        {
            var min = Location.Min(From, To);
            var max = Location.Max(From, To);
            return point.X >= min.X && point.X <= max.X &&
                    point.Y >= min.Y && point.Y <= max.Y &&
                    point.Z >= min.Z && point.Z <= max.Z;
        }
    }
}
