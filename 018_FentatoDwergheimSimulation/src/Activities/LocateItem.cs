/*
 * Searches region by region for a location holding an item that passes isTheItem, checking only
 * each region's item locations. It fails with the given Provision reason when none is found. Once
 * the base search succeeds, the update fetches the matching items at GoalLocation and keeps the
 * first in ItemLocated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.AI;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.Dwergheim.Simulation.Searching;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities;

internal class LocateItem : Locate
{
    internal Item ItemLocated { get; private set; }
    private readonly Func<Item, bool> isTheItem;
    private readonly int maxDistance;

    internal LocateItem(
        Func<Item, bool> isTheItem,
        Provision notFoundFailReason,
        Location? searchFrom = null,
        int maxDistance = -1) : base(searchFrom)
    {
        this.isTheItem = isTheItem;
        this.maxDistance = maxDistance;
        this.notFoundFailReason = notFoundFailReason;
        // Built in the constructor so regionSearch exists before the first Reset.
        CreateSearches();
    }

    public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
    {
        base.Update(deltaSeconds, performer, world);
        if (IsComplete && DidSucceed)
        {
            // Successfully located an item -- store it
            var items = world.ItemsWithTraitsAt(GoalLocation, new List<Func<Item, bool>>() { isTheItem });
            // FirstOrDefault leaves ItemLocated null if no matching item is found at GoalLocation.
            ItemLocated = items.FirstOrDefault();
        }
    }

    protected override void CreateSearches()
    {
        Func<Location, ActivityInteractable, bool> meetsRequirements =
            delegate (Location location, ActivityInteractable world)
            {
                return world.ItemsWithTraitsAt(location, new List<Func<Item, bool>>() { isTheItem }).Count > 0;
            };
        regionSearch = new RegionSearch(meetsRequirements, region => region.ItemLocations, maxDistance);
    }

    public override void Reset()
    {
        // The base Reset rebuilds the search; clearing ItemLocated afterwards keeps a previous
        // run's item from leaking into the next.
        base.Reset();
        ItemLocated = null;
    }
}
