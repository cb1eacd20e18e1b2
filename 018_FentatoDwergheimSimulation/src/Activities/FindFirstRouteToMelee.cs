/*
 * Finds a route to a free tile next to a melee target and reserves that tile for the performer.
 * The first update collects the target's neighbour tiles that are open and not reserved, sorts
 * them nearest first and starts a cluster search over them. Later updates drive the search. Once
 * it succeeds, the route's end tile is checked against reservations again: it is claimed if free,
 * or the whole search is dropped to start over if taken.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities
{
    /// <summary>
    ///     Seeks first route to melee target, by trying unreserved free tiles around it closest first. The
    ///     performer's own tile counts as free if it is not crowded.
    /// </summary>
    internal class FindFirstRouteToMelee : RouteProvidingActivity
    {
        private readonly Func<Location> targetLocationFunc;
        private FindFirstRouteToAnyInCluster routeFinder;
        /// <summary>
        /// Last target location read; a null targetLocationFunc reuses this value.
        /// </summary>
        private Location targetLocation;

        public override bool DidSucceed => routeFinder?.DidSucceed ?? base.DidSucceed;

        public override bool IsComplete => routeFinder?.IsComplete ?? base.IsComplete;

        public override Provision FailReason =>
            routeFinder?.IsComplete == true && !routeFinder.DidSucceed ? routeFinder.FailReason : base.FailReason;


        public override ReadOnlyCollection<Location> Route => routeFinder?.Route;


        public FindFirstRouteToMelee(Func<Location> targetLocationFunc)
        {
            this.targetLocationFunc = targetLocationFunc;
        }


        public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
        {
            if (routeFinder == null)
            {
                if (targetLocationFunc != null)
                {
                    targetLocation = targetLocationFunc();
                }

                var possibleTargetNeighbours = world.AllNeighboursFor(targetLocation);
                var destinations = new List<Location>();
                foreach (var neighbour in possibleTargetNeighbours)
                {
                    // A neighbour qualifies when it is either the performer's own uncrowded tile
                    // or unoccupied, and IsMeleeReservationAt does not report it as reserved for
                    // this performer's id.
                    if ((neighbour == performer.Location && !world.IsCrowded(neighbour)) ||
                        !world.IsLocationOccupied(neighbour))
                    {
                        if (!world.Warfare.IsMeleeReservationAt(neighbour, performer.UniqueId))
                        {
                            destinations.Add(neighbour);
                        }
                    }
                }

                if (destinations.Count > 0)
                {
                    // Sorting by squared distance gives the same order as true distance without
                    // taking a square root.
                    destinations = destinations.OrderBy(location =>
                        Location.EuclidDistanceSquared(performer.Location, location)).ToList();

                    // A squared distance below 16 means the target is under four tiles away. For
                    // example, three tiles along one axis gives 9, so the hostile-avoiding finder
                    // is used; farther targets use the region-bound closest-in-cluster search.
                    if (Location.EuclidDistanceSquared(performer.Location, targetLocation) < 16)
                    {
                        routeFinder = new FindCombatRouteAroundHostile(() => destinations);
                    }
                    else
                    {
                        routeFinder = new FindFirstRouteToClosestInCluster(() => destinations);
                    }
                }
                else
                {
                    // With no usable neighbour the activity fails without a reason.
                    Failed();
                }
            }
            else
            {
                routeFinder.Update(deltaSeconds, performer, world);

                // Check if reserved
                if (routeFinder.IsComplete && routeFinder.DidSucceed)
                {
                    var destination = routeFinder.Route.Last();
                    if (world.Warfare.IsMeleeReservationAt(destination, performer.UniqueId))
                    {
                        // Dropping the finder makes DidSucceed, IsComplete and Route read this
                        // activity's own state again, so the next update rebuilds and re-sorts the
                        // candidates.
                        routeFinder = null;
                    }
                    else
                    {
                        world.Warfare.AddMeleeReservationAt(destination, performer.UniqueId);
                    }
                }
            }
        }


        public override void Reverse(Acting performer, ActivityInteractable world)
        {
            // Any melee reservation this performer holds is removed before the base reversal runs.
            world.Warfare.RemoveMeleeReservationFor(performer.UniqueId);
            base.Reverse(performer, world);
        }


        public override void Reset()
        {
            routeFinder = null;
            base.Reset();
        }


        public override int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld)
        {
            if (routeFinder == null)
            {
                return EstimateUpdatesFromEndpoints(performer.Location,
                    targetLocationFunc != null ? targetLocationFunc() : targetLocation);
            }

            return routeFinder.EstimatedUpdatesRemaining(performer, inWorld);
        }
    }
}
