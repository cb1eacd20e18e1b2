/*
 * Jumps to the successor when the vicinity location cannot be reached from the performer's
 * location or the route is longer than seven steps, and continues when it is nearby. The route
 * finder is kept between checks and pointed at the current world before each search.
 */
using Fentato.AI;
using Fentato.Dwergheim.Models;
using System;

namespace Fentato.Dwergheim.Simulation.Activities
{
    internal class CheckInVicinity : Check
    {
        private const int VicinitySize = 5;
        private readonly RouteFinder<Location> vicinityPathFinder;
        private readonly Func<Location> vicinityOfFunc;

        internal CheckInVicinity(Func<Location> vicinityOfFunc, Activity successor) : base(successor)
        {
            this.vicinityOfFunc = vicinityOfFunc;
            vicinityPathFinder = new RouteFinder<Location>(49, 49, 25);
        }

        internal override bool DoCheck(Acting performer, ActivityInteractable world)
        {
            Location workLocation = performer.Location;
            Location vicinityOf = vicinityOfFunc();

            // The finder is kept from earlier checks, so its network is set and it is idled and
            // moved to a new frame before each search.
            vicinityPathFinder.Network = world;
            vicinityPathFinder.GoIdle();
            vicinityPathFinder.NewFrame();
            bool isTribeNearby =
                vicinityPathFinder.FindRoute(workLocation, vicinityOf, out var route) == FindRouteState.FoundRoute && route.Count <= VicinitySize + 2; // Trying to boost navigatability with a bit of simple margin.
            return !isTribeNearby;
        }
    }
}
