/*
 * Hands out RouteFinder instances from one shared pool of 100 and takes them back.
 */
using Fentato.Dwergheim.Simulation.Memory;

namespace Fentato.Dwergheim.Simulation.AI
{
    internal static class RouteFinderPool
    {
        private static readonly FixedSizeResourcePool<RouteFinder> pool = new FixedSizeResourcePool<RouteFinder>(100);

        internal static void Allocate() { }

        internal static RouteFinder New()
        {
            return pool.New();
        }

        /// <summary>
        /// Idles and flushes the finder before returning it, so the next user starts with no search
        /// state, then nulls the caller's reference.
        /// </summary>
        internal static void Delete(ref RouteFinder routeFinder)
        {
            routeFinder.GoIdle();
            routeFinder.NewFrame();
            pool.Delete(routeFinder);
            routeFinder = null;
        }
    }
}
