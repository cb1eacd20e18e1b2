/*
 * Tries destinations one by one, in list order, until a route to one of them is found. The list is
 * re-read from destinationsFunc on each update, progress indexes the destination being tried, and
 * a single child finder works on it. CheckProgress takes the first successful route and succeeds.
 * When a child fails, it advances progress and drops the child, so the next update starts one for
 * the next destination. Subclasses change which child is built and how results are judged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fentato.Dwergheim.Models;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities
{
    /// <summary>
    ///     Finds first route to any of destinations, in order. Completes when route found and does NOT check entire
    ///     cluster for existing shortest route.
    /// </summary>
    internal class FindFirstRouteToAnyInCluster : RouteProvidingActivity
    {
        protected ReadOnlyCollection<Location> route;

        protected readonly Func<List<Location>> destinationsFunc;

        protected FindRouteBase routeFinder;

        /// <summary>
        /// Index of the destination now being tried; reaching the list's count means every
        /// destination has failed.
        /// </summary>
        protected int progress;

        public override ReadOnlyCollection<Location> Route => route;


        internal FindFirstRouteToAnyInCluster(Func<List<Location>> destinationsFunc)
        {
            this.destinationsFunc = destinationsFunc;
        }


        public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
        {
            var destinations = destinationsFunc();
            if (progress < destinations.Count)
            {
                if (routeFinder == null)
                {
                    // The lambda reads the progress field when it is called, while the list is the
                    // one fetched in this update.
                    routeFinder = CreateRouteFinder(() => destinations[progress]);
                }

                CheckProgress();
                routeFinder.Update(deltaSeconds, performer, world);
                CheckProgress();
            }
            else if (destinations.Count == 0)
            {
                Succeeded();
            }
        }


        public override void Reset()
        {
            // The current child is reset but kept, so the next update reuses it.
            routeFinder?.Reset();
            progress = 0;
            route = null;
            base.Reset();
        }


        public override int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld)
        {
            var destinations = destinationsFunc();
            if (destinations.Count == 0)
            {
                return 1;
            }

            if (routeFinder == null)
            {
                // Planning estimates use the same finder as Update, aimed at the current
                // destination; the instance then gets reused by Update.
                routeFinder = CreateRouteFinder(() => destinations[Math.Min(progress, destinations.Count - 1)]);
            }

            return routeFinder.EstimatedUpdatesRemaining(performer, inWorld);
        }


        protected virtual FindRouteBase CreateRouteFinder(Func<Location> desinationFunc)
        {
            return new FindRoute(desinationFunc);
        }


        protected virtual void CheckProgress()
        {
            if (routeFinder.DidSucceed)
            {
                route = routeFinder.Route;
                routeFinder = null;
                Succeeded();
            }
            else if (routeFinder.IsComplete)
            {
                progress++;
                if (progress >= destinationsFunc().Count)
                {
                    // The failure reason reported is that of the last destination tried.
                    Failed(routeFinder.FailReason);
                }

                routeFinder = null;
            }
        }
    }
}
