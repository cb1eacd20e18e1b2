/*
 * Abstract base for activities that search the world region by region for a location. Subclasses
 * build the RegionSearch in CreateSearches, and Reset rebuilds it so a restarted search begins
 * fresh. Each update advances the search from searchFrom, or from the performer's current location
 * when none was given, and on success copies the search's goal into GoalLocation.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.AI;
using Fentato.Dwergheim.Simulation.Searching;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities;

internal abstract class Locate : GoalProvidingActivity
{
    public override Location GoalLocation { get; protected set; } = Location.Anywhere;
    protected RegionSearch regionSearch;
    protected Provision notFoundFailReason = Provision.Nothing;
    private readonly Location? searchFrom;

    internal Locate(Location? searchFrom = null)
    {
        this.searchFrom = searchFrom;
    }

    public override void Reset()
    {
        CreateSearches();
        base.Reset();
    }

    public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
    {
        if (!IsComplete)
        {
            Location location = searchFrom ?? performer.Location;
            UpdateSearch(location, performer.Location, world);
        }
    }

    public override int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld)
    {
        // A finished search estimates one more update; otherwise one per region not yet searched,
        // e.g. 12 regions with 5 searched gives 7.
        return regionSearch.IsComplete ? 1 : inWorld.RegionCount - regionSearch.RegionsSearchedCount;
    }

    protected virtual void CreateSearches()
    {
    }

    private void UpdateSearch(Location location, Location performerLocation, ActivityInteractable world)
    {
        regionSearch.Update(location, performerLocation, world);
        if (regionSearch.DidSucceed)
        {
            GoalLocation = regionSearch.GoalLocation;
            Succeeded();
        }
        else if (regionSearch.IsComplete)
        {
            Failed(notFoundFailReason);
        }
    }
}
