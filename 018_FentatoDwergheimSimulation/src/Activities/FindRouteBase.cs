/*
 * Shared search loop for single-destination route activities. The first update takes a route
 * finder from the subclass, which draws it from a pool. Each update then starts a new frame on
 * that finder and asks for a route from the performer's tile to the current destination, copying
 * the found nodes into an array on success. Reset only idles the finder for reuse, while Cleanup
 * idles it and hands it back through DestroyRouteFinder.
 */
using System;
using System.Collections.ObjectModel;
using Fentato.AI;
using Fentato.Dwergheim.Models;
using static Fentato.Dwergheim.Simulation.AI.RouteFinderPools;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities
{
    /// <summary>
    ///     Base for all non meta route finding. Given any, even invalid, destination, this will find
    ///     a route to nearest valid destination or fail.
    /// </summary>
    internal abstract class FindRouteBase : RouteProvidingActivity
    {
        private readonly Func<Location> destinationFunc;

        private Location[] route;

        private RouteFinding<Location> routeFinder;

        public override ReadOnlyCollection<Location> Route
        {
            get
            {
                if (route != null)
                {
                    // A fresh read-only wrapper over the same array is made on every read; the
                    // value is null until a route is found.
                    return new ReadOnlyCollection<Location>(route);
                }

                return null;
            }
        }


        internal FindRouteBase(Func<Location> destinationFunc)
        {
            this.destinationFunc = destinationFunc;
        }


        public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
        {
            if (routeFinder == null)
            {
                routeFinder = CreateRouteFinder(performer, world);
                if (routeFinder == null)
                {
                    Failed();
                    return;
                }
            }

            routeFinder.NewFrame();

            // The destination is read on every update, so a destination that changes between
            // updates is followed.
            var destination = destinationFunc();
            if (destination == Location.Anywhere)
            {
                Failed(Provision.NoRoute);
                return;
            }

            var state = routeFinder.FindRoute(performer.Location, destination, out var route);
            switch (state)
            {
                // Each path entry's node is copied out, so the stored route no longer depends on
                // the pooled finder's data.
                case FindRouteState.FoundRoute:
                    this.route = new Location[route.Count];
                    for (var i = 0; i < route.Count; i++)
                    {
                        this.route[i] = route[i].node;
                    }

                    Succeeded();
                    break;
                case FindRouteState.NotFound:
                // Any other state leaves the activity running, and the search is called again on
                // the next update.
                case FindRouteState.FoundGoal:
                    Failed(Provision.NoRoute);
                    break;
            }
        }


        public override void Reset()
        {
            // The finder is kept and only idled, so a later Update reuses it instead of drawing
            // another from the pool.
            routeFinder?.GoIdle();
            route = null;
            base.Reset();
        }


        public override int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld)
        {
            return EstimateUpdatesFromEndpoints(performer.Location, destinationFunc());
        }


        protected abstract RouteFinding<Location> CreateRouteFinder(Acting performer, ActivityInteractable world);


        protected abstract void DestroyRouteFinder(RouteFinding<Location> routeFinder);


        protected override void Cleanup()
        {
            if (routeFinder != null)
            {
                // The finder is idled and given a new frame before it goes back to its pool. The
                // field is then cleared so the finder is not handed back twice.
                routeFinder.GoIdle();
                routeFinder.NewFrame();
                DestroyRouteFinder(routeFinder);
                routeFinder = null;
            }
        }
    }
}
