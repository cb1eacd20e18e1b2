/*
 * Finds a route between two locations in two stages: a region-level search first picks a chain of
 * regions inside one room, then a location-level search runs only over locations in the previous,
 * current and next region of that chain. Both PathFinder instances use this object as their
 * network, so their neighbour and reachability queries come back here, and location-level queries
 * are forwarded to Network. FindPath advances whichever search is active on each call, and
 * NewFrame and GoIdle pass through to both searches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.AI;
using Fentato.Dwergheim.Models;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.AI
{
    internal class RouteFinder : Navigating<Region>, Navigating<Location>
    {
        /// <summary>
        /// Node budget given to both PathFinder instances in the constructor, so a change affects
        /// only route finders constructed afterwards.
        /// </summary>
        internal static int MaxNodeSearchesPerUpdate = 50;
        internal ActivityInteractable Network;

        private readonly PathFinder<Location> pathFinder;
        private readonly PathFinder<Region> regionPathFinder;

        /// <summary>
        /// regionRoute is the region chain found by regionPathFinder, and regionProgress indexes
        /// the region the location search has reached on it; regionStart and regionEnd hold the
        /// regions looked up on a fresh FindPath call.
        /// </summary>
        private PathFinderRoute<Region> regionRoute;
        private Region regionStart;
        private Region regionEnd;
        private int regionProgress;

        public RouteFinder()
        {
            pathFinder = new PathFinder<Location>(500, 2500, MaxNodeSearchesPerUpdate, 17071) { Network = this };
            regionPathFinder = new PathFinder<Region>(200, 1000, MaxNodeSearchesPerUpdate, 1) { Network = this };
        }

        // Navigating<Region>
        public bool CanNavigate(Region start, Region end)
        {
            // Regions are reachable from each other only when their rooms share an Id, so the
            // region search never crosses rooms.
            return start.Room.Id == end.Room.Id;
        }

        public List<Region> NeighboursFor(Region location)
        {
            return location.Neighbours.ToList();
        }

        // Navigating<Location>
        public bool CanNavigate(Location start, Location end)
        {
            return ((Navigating<Location>)Network).CanNavigate(start, end);
        }

        // Navigating<Location>
        public List<Location> NeighboursFor(Location location)
        {
            List<Location> result = new List<Location>();
            List<Location> neighbours = ((Navigating<Location>)Network).NeighboursFor(location);
            // Requires a completed region route, with regionRoute non-null and regionProgress in
            // range; allowed neighbours come from up to three consecutive regions on that route.
            Region previousRegion = regionProgress > 0 ? regionRoute[regionProgress - 1].node : null;
            Region currentRegion = regionRoute[regionProgress].node;
            Region nextRegion = NextRegion();
            // A query from a location inside the next region advances regionProgress as a side
            // effect, shifting the window forward; e.g. with route A, B, C at progress 0, a query
            // from a location in B moves progress to 1 and allows A, B and C.
            if (nextRegion?.Contains(location) == true)
            {
                regionProgress++;
                previousRegion = currentRegion;
                currentRegion = nextRegion;
                nextRegion = NextRegion();
            }
            foreach (Location l in neighbours)
            {
                // Neighbours in any other region are dropped, which keeps the location search
                // inside the corridor chosen by the region search.
                if (currentRegion.Contains(l) || nextRegion?.Contains(l) == true || previousRegion?.Contains(l) == true)
                {
                    result.Add(l);
                }
            }
            return result;
        }

        internal void NewFrame()
        {
            pathFinder.NewFrame();
            regionPathFinder.NewFrame();
        }

        internal void GoIdle()
        {
            pathFinder.GoIdle();
            regionPathFinder.GoIdle();
            regionProgress = 0;
        }

        internal FindPathState FindPath(Location start, Location end, out PathFinderRoute<Location> route)
        {
            route = null;
            // Runs before the switch so that, if a region on the remaining route became invalid,
            // GoIdle has already been called on both searches and the state read below reflects
            // that.
            if (regionPathFinder.CurrentState == FindPathState.Completed) { ValidateRegionRoute(); }
            switch (regionPathFinder.CurrentState)
            {
                case FindPathState.Fresh:
                    // Start and end regions are looked up only on a fresh search; later Computing
                    // calls reuse them.
                    regionStart = Network.RegionContaining(start);
                    regionEnd = Network.RegionContaining(end);
                    return FindRegionPath(start, end, 10, out route);
                case FindPathState.Computing:
                    return FindRegionPath(start, end, 0, out route);
                case FindPathState.Completed:
                    // Once the region route is complete, each call goes to the location search,
                    // whose neighbour queries are narrowed by NeighboursFor above.
                    return pathFinder.FindPath(start, end, out route);
                case FindPathState.Failed:
                    return FindPathState.Failed;
                default:
                    return FindPathState.Computing;
            }
        }

        private void ValidateRegionRoute()
        {
            if (regionPathFinder.CurrentState == FindPathState.Completed && pathFinder.CurrentState != FindPathState.Completed)
            {
                // Starts one region behind the current progress, or at 0 when progress is 0,
                // because NeighboursFor still allows stepping back into the previous region.
                // Skipped once the location search has completed, so a finished route is kept.
                for (int i = regionProgress == 0 ? 0 : regionProgress - 1; i < regionRoute.Count; i++)
                {
                    if (regionRoute[i].node.IsInvalid)
                    {
                        GoIdle();
                        break;
                    }
                }
            }
        }

        private FindPathState FindRegionPath(Location start, Location end, int nodeSearchCount, out PathFinderRoute<Location> route)
        {
            route = null;
            FindPathState fps = regionPathFinder.FindPath(regionStart, regionEnd, nodeSearchCount, ref regionRoute);
            if (fps == FindPathState.Completed)
            {
                // The location search starts in the same call that finishes the region search,
                // with the region search's node count for this frame plus nodeSearchCount.
                return pathFinder.FindPath(start, end, regionPathFinder.NodeSearchCountThisFrame + nodeSearchCount, ref route);
            }
            return fps;
        }

        private Region NextRegion()
        {
            // Returns null when regionProgress is on the last region; e.g. a route of 3 regions at
            // progress 2 gives 3 <= 3, so null.
            if (regionRoute.Count <= regionProgress + 1) { return null; }
            return regionRoute[regionProgress + 1].node;
        }
    }
}
