/*
 * Searches region by region for a location on the outer border of the map, where x or y equals 0
 * or the world's width or height minus one.
 */
using System;
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.AI;
using Fentato.Dwergheim.Simulation.Searching;
namespace Fentato.Dwergheim.Simulation.Activities;

internal class LocateAccessibleEdge : Locate
{
    private const int MaxPossible = 8;
    private readonly HashSet<Region> searchedRegions = new();

    internal LocateAccessibleEdge() : base()
    {
        // Built here as well as in Reset so that regionSearch exists before the first Reset.
        CreateSearches();
    }

    protected override void CreateSearches()
    {
        Func<Location, ActivityInteractable, bool> meetsRequirements =
            delegate (Location location, ActivityInteractable world)
            {
                return location.X == 0 ||
                    location.X == world.Size.Width - 1 ||
                    location.Y == 0 || 
                    location.Y == world.Size.Height - 1;
            };
        regionSearch = new RegionSearch(meetsRequirements, region => region.Locations);
    }
}
