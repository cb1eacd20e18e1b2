/*
 * Offers a vicinity size, a Location route finder, a height-map refresh after a proxy is removed,
 * and a way to add chained proxies.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.AI;
using Fentato.AI;

namespace Fentato.Dwergheim.Simulation.Jobs
{
    interface JobCoordinating
    {
        int VicinitySize { get; }
        RouteFinder<Location> VicinityPathFinder { get; }
        void UpdateHeightMapForRemovedProxy(Location at);
        void AddChainedProxy(JobProxy proxy, Location at, AgentInteractable world);
    }
}
