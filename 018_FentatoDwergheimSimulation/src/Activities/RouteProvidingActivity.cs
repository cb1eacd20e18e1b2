/*
 * Base for activities that expose a route. Its helper estimates pathfinding updates as half the
 * volume between the endpoints divided by the per-update node search limit, never below 1; an
 * Anywhere endpoint gives 1.
 */
using System;
using System.Collections.ObjectModel;
using Fentato.AI;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.AI;

namespace Fentato.Dwergheim.Simulation.Activities
{
    abstract class RouteProvidingActivity : BaseActivity, RouteProviding
    {
        public abstract ReadOnlyCollection<Location> Route { get; }

        protected static int EstimateUpdatesFromEndpoints(Location start, Location end) {
            if (start == Location.Anywhere || end == Location.Anywhere)
                return 1;

            int searchedVolume = Location.VolumeBetween(start, end) / 2;
            return Math.Max(1, searchedVolume / RouteNavigating.MaxNodeSearchesPerUpdate);
        }
    }
}
