/*
 * Two static pools of route finders with fixed capacities of 100 region-bound finders and 25 short
 * finders; Allocate has an empty body.
 */
using Fentato.Dwergheim.Simulation.Memory;

namespace Fentato.Dwergheim.Simulation.AI
{
  internal static class RouteFinderPools
  {
    internal static void Allocate()
    {
    }

    internal static readonly FixedSizeResourcePool<RegionBoundRouteFinder> RegionBoundRouteFinderPool = new FixedSizeResourcePool<RegionBoundRouteFinder>(100);
    internal static readonly FixedSizeResourcePool<ShortRouteFinder> ShortRouteFinderPool = new FixedSizeResourcePool<ShortRouteFinder>(25);
  }
}
