/*
 * Finds a route between two locations in two stages: regionPathFinder first finds a coarse route
 * over regions, then pathFinder searches locations while NeighboursFor lets it see only the
 * current, previous and next region on that coarse route. The object is the Network of both inner
 * finders, so their searches call back into its CanNavigate and NeighboursFor, and NeighboursFor
 * moves regionProgress forward as the search enters each next region. FindRoute is called again on
 * each update and acts on the region finder's state. When the location search cannot reach a
 * sub-goal, FindHalfwayGoal halves the span of regions it aims for. When it reaches a sub-goal
 * short of the end, the part is saved in partWayRoute and the next span is searched, and the parts
 * are joined once the final end is reached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.AI;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation.AI
{
  internal class RegionBoundRouteFinder : RouteFinding<Location>, Navigating<Region>, Navigating<Location>
  {
    /// <summary>
    /// Node-search cost charged for the two RegionContaining lookups made on the first FindRoute
    /// call.
    /// </summary>
    internal const int RegionContainingRequestNodeSearchCountEquivalent = 10;
    private readonly RouteFinding<Location> pathFinder;
    private readonly RouteFinding<Region> regionPathFinder;
    /// <summary>
    /// Coarse route from the region finder; regionProgress and both pathRegion indices index into
    /// it.
    /// </summary>
    private Route<Region> regionRoute;
    private Region regionStart;
    private Region regionEnd;
    /// <summary>
    /// Index in regionRoute of the region the location search has reached; only NeighboursFor
    /// advances it, and GoIdle and FindHalfwayGoal set it back.
    /// </summary>
    private int regionProgress;
    private Location pathStart;
    /// <summary>
    /// Target of the current location sub-search: either the first location of the region at
    /// pathRegionEndIndex or the caller's final end.
    /// </summary>
    private Location pathEnd;
    private int pathRegionStartIndex;
    private int pathRegionEndIndex;
    /// <summary>
    /// Parts found so far, joined so that each part's first node overwrites the previous part's
    /// last node.
    /// </summary>
    private RouteNode<Location>[] partWayRoute;

    public FindRouteState CurrentState
    {
      get
      {
        // The region finder's state is reported until it has a route; after that the location
        // finder's state is. A FoundGoal from the region finder is reported as NotFound.
        switch (regionPathFinder.CurrentState)
        {
          case FindRouteState.FoundRoute:
            return pathFinder.CurrentState;
          case FindRouteState.FoundGoal:
            return FindRouteState.NotFound;
          default:
            return regionPathFinder.CurrentState;
        }
      }
    }

    public int NodeSearchCountThisFrame
    {
      get
      {
        if (regionPathFinder.CurrentState == FindRouteState.FoundRoute)
        {
          return pathFinder.NodeSearchCountThisFrame;
        }

        return regionPathFinder.NodeSearchCountThisFrame;
      }
    }

    internal RouteNavigating World { get; set; }
    /// <summary>
    /// A value that is not a RouteNavigating is stored as null by the as-cast.
    /// </summary>
    Navigating<Location> RouteFinding<Location>.Network { get { return World; } set { World = value as RouteNavigating; } }

    public RegionBoundRouteFinder()
      : this(new RouteFinder<Location>(500, 2000, RouteNavigating.MaxNodeSearchesPerUpdate),
        new RouteFinder<Region>(200, 1000, RouteNavigating.MaxNodeSearchesPerUpdate))
    {
    }

    internal RegionBoundRouteFinder(RouteFinding<Location> pathFinder, RouteFinding<Region> regionPathFinder)
    {
      this.pathFinder = pathFinder;
      this.regionPathFinder = regionPathFinder;
      // With this object as their network, region searches use the Navigating<Region> members and
      // location searches use the Navigating<Location> members.
      this.pathFinder.Network = this;
      this.regionPathFinder.Network = this;
    }

    // Navigating<Region> implementation for region path finder
    public bool CanNavigate(Region start, Region end)
    {
      // Regions count as mutually reachable only when their segments have the same Id.
      return start.Segment.Id == end.Segment.Id;
    }

    public List<Region> NeighboursFor(Region location)
    {
      return location.Neighbours.ToList();
    }

    // Navigating<Location> implementation for world path finder
    public bool CanNavigate(Location start, Location end)
    {
      return World.CanNavigate(start, end);
    }

    public List<Location> NeighboursFor(Location location)
    {
      List<Location> neighbours = new List<Location>();
      List<Location> actualNeighbours = World.NeighboursFor(location);
      // Reads regionRoute, so it works only while a location search runs over an already found
      // region route.
      Region previousRegion = regionProgress > 0 ? regionRoute[regionProgress - 1].node : null;
      Region currentRegion = regionRoute[regionProgress].node;
      Region nextRegion = NextRegion();
      // Progress moves at most one region per call. Example: with route A,B,C and progress 0,
      // expanding a location in B sets progress to 1 and keeps neighbours in A, B and C.
      if (nextRegion?.Contains(location) == true)
      {
        regionProgress++;
        previousRegion = currentRegion;
        currentRegion = nextRegion;
        nextRegion = NextRegion();
      }

      foreach (Location neighbour in actualNeighbours)
      {
        if (currentRegion.Contains(neighbour) || nextRegion?.Contains(neighbour) == true || previousRegion?.Contains(neighbour) == true)
        {
          neighbours.Add(neighbour);
        }
      }

      return neighbours;
    }

    // RouteFinding<Location> implemenatation
    public void NewFrame()
    {
      pathFinder.NewFrame();
      regionPathFinder.NewFrame();
    }

    public void GoIdle()
    {
      pathFinder.GoIdle();
      regionPathFinder.GoIdle();
      regionProgress = 0;
      partWayRoute = null;
    }

    // RouteFinding<Location> implementation for regions to paths
    public FindRouteState FindRoute(Location start, Location end, out Route<Location> route)
    {
      route = null;

      // Validate around current region progress
      ValidateRegionRoute();

      switch (regionPathFinder.CurrentState)
      {
        case FindRouteState.Idle:
          // Transition to manual state
          regionStart = World.RegionContaining(start);
          regionEnd = World.RegionContaining(end);
          pathStart = start;
          pathEnd = end;
          return FindRegionPath(start, end, RegionContainingRequestNodeSearchCountEquivalent, out route);

        case FindRouteState.Soon:
          // We're in a manual state, so we need to go through FindRegionPath to return to the normal state
          return FindRegionPath(start, end, 0, out route);

        case FindRouteState.FoundRoute:
          // Find the next part of the path
          return FindLocationPath(start, end, 0, out route);

        // The region finder's FoundGoal is treated as failure here as well.
        case FindRouteState.FoundGoal:
        case FindRouteState.NotFound:
          return FindRouteState.NotFound;

        default:
          return FindRouteState.Soon;
      }
    }

    private void ValidateRegionRoute()
    {
      // Checked only between location sub-searches, from the region before regionProgress onward;
      // finding any invalid region drops all progress through GoIdle.
      if (regionPathFinder.CurrentState == FindRouteState.FoundRoute && pathFinder.CurrentState != FindRouteState.FoundRoute)
      {
        for (int regionIndex = regionProgress == 0 ? 0 : regionProgress - 1; regionIndex < regionRoute.Count; regionIndex++)
        {
          if (regionRoute[regionIndex].node.IsInvalid)
          {
            GoIdle();
            return;
          }
        }
      }
    }

    private FindRouteState FindRegionPath(Location start, Location end, int nodeSearchCount, out Route<Location> route)
    {
      route = null;

      FindRouteState result = regionPathFinder.FindRoute(regionStart, regionEnd, nodeSearchCount, out regionRoute);
      if (result == FindRouteState.FoundRoute)
      {
        // Forming sub-route
        pathRegionStartIndex = 0;
        // The first span covers the whole region route.
        pathRegionEndIndex = regionRoute.Count - 1;
        // The searches already spent this frame are passed on, so the location search is charged
        // for them.
        return FindLocationPath(start, end, regionPathFinder.NodeSearchCountThisFrame + nodeSearchCount, out route);
      }
      return result;
    }

    private FindRouteState FindLocationPath(Location start, Location end, int nodeSearchCount, out Route<Location> route)
    {
      FindRouteState result = pathFinder.FindRoute(pathStart, pathEnd, nodeSearchCount, out route);
      // The location finder's FoundGoal means the sub-goal was not reached.
      if (result == FindRouteState.FoundGoal)
      {
        // Could not find path to next part of region route - find halfway goal
        return FindHalfwayGoal();
      }
      else if (result == FindRouteState.FoundRoute)
      {
        // pathEnd is still an intermediate goal, so this part is stored and the search moves on to
        // the next span.
        if (pathEnd != end)
        {
          CopyToPartWayRoute(route);
          FindNextRoutePart(end);
          return FindRouteState.Soon;
        }
        else if (pathStart != start)
        {
          CompletePartwayRoute(ref route);
          return FindRouteState.FoundRoute;
        }
      }

      return result;
    }

    private FindRouteState FindHalfwayGoal()
    {
      pathFinder.GoIdle();

      // Rewinds regionProgress so that NeighboursFor starts again from the span's first region.
      regionProgress = pathRegionStartIndex;

      // Example: span 0..8 becomes 0..4, then 0..2, 0..1 and 0..0, and at 0..0 the result is
      // NotFound.
      pathRegionEndIndex = pathRegionStartIndex + (pathRegionEndIndex - pathRegionStartIndex) / 2;
      pathEnd = regionRoute[pathRegionEndIndex].node.Locations.FirstOrDefault();
      if (pathRegionEndIndex == pathRegionStartIndex)
      {
        return FindRouteState.NotFound;
      }

      return FindRouteState.Soon;
    }

    private void FindNextRoutePart(Location end)
    {
      // Keeps the span width, including a width already halved. Example: span 0..4 with 10 regions
      // moves to 4..8, then 8..12, which is clamped to 9 with pathEnd set to the final end.
      int routeSize = pathRegionEndIndex - pathRegionStartIndex;
      pathFinder.GoIdle();

      pathRegionStartIndex = pathRegionEndIndex;
      pathRegionEndIndex += routeSize;

      pathStart = pathEnd;

      if (pathRegionEndIndex >= regionRoute.Count - 1)
      {
        pathRegionEndIndex = regionRoute.Count - 1;
        pathEnd = end;
      }
      else
      {
        pathEnd = regionRoute[pathRegionEndIndex].node.Locations.FirstOrDefault();
      }
    }

    private void CompletePartwayRoute(ref Route<Location> route)
    {
      // Example: parts [a,b,c] and route [c,d] give [a,b,c,d], since c is shared. The new nodes
      // copy only the node field.
      Route<Location> newRoute = new Route<Location>(partWayRoute.Length + route.Count);

      // Skip last node of partial route as it will be the same as the first node of the largest route
      for (int partIndex = 0; partIndex < partWayRoute.Length - 1; partIndex++)
      {
        newRoute.Add(partWayRoute[partIndex]);
      }

      for (int routeIndex = 0; routeIndex < route.Count; routeIndex++)
      {
        newRoute.Add(new RouteNode<Location>() { node = route[routeIndex].node });
      }

      route = newRoute;
    }

    private void CopyToPartWayRoute(Route<Location> route)
    {
      int copyIndex = 0;
      RouteNode<Location>[] newArray;
      if (partWayRoute == null)
      {
        newArray = new RouteNode<Location>[route.Count];
      }
      else
      {
        // We want the first node of the new route to overlap with the last node of the existing part-way route
        copyIndex = partWayRoute.Length - 1;

        newArray = new RouteNode<Location>[partWayRoute.Length + route.Count - 1];
        Array.Copy(partWayRoute, newArray, partWayRoute.Length - 1);
      }

      for (int routeIndex = 0; routeIndex < route.Count; routeIndex++)
      {
        newArray[copyIndex + routeIndex] = new RouteNode<Location>() { node = route[routeIndex].node };
      }

      partWayRoute = newArray;
    }

    private Region NextRegion()
    {
      // Returns null at the last region of the route.
      if (regionRoute.Count <= regionProgress + 1)
      {
        return null;
      }

      return regionRoute[regionProgress + 1].node;
    }
  }
}
