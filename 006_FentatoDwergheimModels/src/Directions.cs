namespace Fentato.Dwergheim.Models
{
    /// <summary>
    /// Unit steps to add to a Location. Cardinals are in the order north, east, south, west
    /// (0 to 3), which flow directions index into.
    /// </summary>
    public static class Directions
    {
        public static readonly Location North = new Location(0, -1, 0);
        public static readonly Location East = new Location(1, 0, 0);
        public static readonly Location South = new Location(0, 1, 0);
        public static readonly Location West = new Location(-1, 0, 0);
        public static readonly Location Above = new Location(0, 0, 1);
        public static readonly Location Below = new Location(0, 0, -1);

        public static readonly Location[] Cardinals = { North, East, South, West };

        public static readonly Location[] All = { North, East, South, West, Above, Below };
    }
}
