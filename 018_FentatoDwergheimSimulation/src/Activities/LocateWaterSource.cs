/*
 * Searches region by region, from searchFrom or the performer's location, for a location next to a
 * water source.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.AI;
using Fentato.Dwergheim.Simulation.Searching;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities;

internal class LocateWaterSource : Locate
{
    internal LocateWaterSource(Location? searchFrom = null) : base(searchFrom)
    {
        CreateSearches();
    }

    protected override void CreateSearches()
    {
        regionSearch = new RegionSearch(
            (Location location, ActivityInteractable world) => world.IsWaterSourceAdjacentTo(location),
            region => region.HasWaterSource ? region.Locations : new HashSet<Location>());
    }
}
