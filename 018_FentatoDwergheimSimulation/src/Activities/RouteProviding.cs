/*
 * Exposes a route as a ReadOnlyCollection of Locations, which cannot be edited through this
 * property.
 */
using Fentato.Dwergheim.Models;
using System.Collections.ObjectModel;

namespace Fentato.Dwergheim.Simulation.Activities
{
    interface RouteProviding
    {
        ReadOnlyCollection<Location> Route { get; }
    }
}
