using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Activities;

namespace Fentato.Dwergheim.Simulation.Entities.Fauna.Instincts
{
    /// <summary>
    /// Moves a member of a herd to the herd's destination. Many animals share one destination, so
    /// each picks its own reachable spot near it. Location.OffMap sends the animal to the nearest
    /// reachable map edge, where it leaves the map.
    /// </summary>
    internal class MoveHerdInstinctFactory : InstinctCreating
    {
        private MoveHerdInstinctFactory() { }

        internal static MoveHerdInstinctFactory Instance = new MoveHerdInstinctFactory();

        public Instinct MakeInstinct(Location at, int priority, ActivityInteractable world)
        {
            if (at == Location.OffMap)
            {
                var locateEdge = new LocateAccessibleEdge();
                var findRouteToEdge = new FindRoute(() => locateEdge.GoalLocation);
                var escape = new TraverseRouteToEscape(() => locateEdge.GoalLocation, () => findRouteToEdge.Route, 1);
                return new Instinct(
                    "Leaving",
                    priority,
                    new List<Activity> { locateEdge, findRouteToEdge, escape });
            }

            var chooseSpot = new ChooseRandomAccessibleNear(at);
            var findRoute = new FindRoute(() => chooseSpot.GoalLocation);
            var traverse = new TraverseRoute(() => chooseSpot.GoalLocation, () => findRoute.Route, 1);
            return new Instinct(
                "Moving",
                priority,
                new List<Activity> { chooseSpot, findRoute, traverse });
        }
    }
}
