using System.Collections.Generic;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// The kind of tool each responsibility is done with; an agent equips one for each
    /// responsibility it holds and drops those it no longer needs.
    /// </summary>
    internal static class ResponsibilityEquipmentFlags
    {
        internal static readonly Dictionary<ResponsibilityFlags, ItemFlags> Values = new Dictionary<ResponsibilityFlags, ItemFlags>
        {
            [ResponsibilityFlags.Builder] = ItemFlags.Hammer,
            [ResponsibilityFlags.Miner] = ItemFlags.Pick,
            [ResponsibilityFlags.Forester] = ItemFlags.Axe,
            [ResponsibilityFlags.Farmer] = ItemFlags.Planter | ItemFlags.Sickle,
            [ResponsibilityFlags.Butcher] = ItemFlags.Skinner,
        };
    }
}
