namespace Fentato.Dwergheim.Models
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// The cells a fluid has left, entered, or changed in a way that matters to navigation, since
    /// the last update ended.
    /// </summary>
    public class FluidChanges
    {
        public HashSet<Location> Emptied { get; } = new HashSet<Location>();
        public HashSet<Location> Entered { get; } = new HashSet<Location>();
        public HashSet<Location> NavigationChanges { get; } = new HashSet<Location>();

        public FluidChanges() { }

        /// <summary>
        /// A copy of changes with every location passed through convert, such as from the fluid's
        /// own cells to world cells.
        /// </summary>
        public FluidChanges(FluidChanges changes, Func<Location, Location> convert)
        {
            Emptied.UnionWith(changes.Emptied.Select(convert));
            Entered.UnionWith(changes.Entered.Select(convert));
            NavigationChanges.UnionWith(changes.NavigationChanges.Select(convert));
        }

        public void Clear()
        {
            Emptied.Clear();
            Entered.Clear();
            NavigationChanges.Clear();
        }
    }
}
