/*
 * Searches region by region for a location that passes a caller's predicate. It checks all of a
 * region's locations unless a selector is given to narrow which locations of each region are
 * tested.
 */
using System;
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.AI;
using Fentato.Dwergheim.Simulation.Searching;

namespace Fentato.Dwergheim.Simulation.Activities;

internal class LocateLocation : Locate
{
    private readonly Func<Location, bool> isTheLocation;
    private readonly Func<Region, IEnumerable<Location>> regionLocationsToSearch;

    internal LocateLocation(Func<Location, bool> isTheLocation) : this(isTheLocation, region => region.Locations)
    {

    }

    internal LocateLocation(Func<Location, bool> isTheLocation, Func<Region, IEnumerable<Location>> regionLocationsToSearch) : base()
    {
        this.isTheLocation = isTheLocation;
        this.regionLocationsToSearch = regionLocationsToSearch;
        // Built in the constructor so regionSearch exists before any Reset.
        CreateSearches();
    }

    protected override void CreateSearches()
    {
        Func<Location, ActivityInteractable, bool> meetsRequirements =
            delegate (Location location, ActivityInteractable _)
            {
                return isTheLocation.Invoke(location);
            };
        regionSearch = new RegionSearch(meetsRequirements, regionLocationsToSearch);
    }
}
