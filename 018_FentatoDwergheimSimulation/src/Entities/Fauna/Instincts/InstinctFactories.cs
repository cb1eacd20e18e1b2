/*
 * Factories that assemble instincts from ordered activity lists. Activities are linked through
 * lambdas, so a later step reads an earlier step's result when it runs, not when it is built: the
 * route finder asks for the located goal, and the traversal asks for the found route. Every
 * factory here except `MoveInsideInstinctFactory` is a singleton with a private constructor.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Simulation.AI;

namespace Fentato.Dwergheim.Simulation.Entities.Fauna.Instincts
{
    internal class MoveInsideInstinctFactory : InstinctCreating
    {
        public Instinct MakeInstinct(Location at, int priority, ActivityInteractable world)
        {
            // Accepts covered locations. Regions with no cover contribute an empty set and so are
            // skipped.
            var locateInside = new LocateLocation(
                location => world.IsUnderCover(location),
                region => region.HasCovered ? region.Locations : new HashSet<Location>());
            var findRoute = new FindRoute(() => locateInside.GoalLocation);
            var traverse = new TraverseRoute(() => locateInside.GoalLocation, () => findRoute.Route, 1);
            return new Instinct
                ("Moving inside",
                priority,
                new List<Activity> { locateInside, findRoute, traverse });
        }
    }

    internal class MoveToAdjacentInstinctFactory : InstinctCreating
    {
        private MoveToAdjacentInstinctFactory() { }

        internal static MoveToAdjacentInstinctFactory Instance = new MoveToAdjacentInstinctFactory();

        public Instinct MakeInstinct(Location at, int priority, ActivityInteractable world)
        {
            // Routes to the first accessible tile adjacent to `at`, for targets that cannot be
            // stood on. The traversal goal stays `at` itself.
            var findRoute = new FindFirstRouteToAnyInCluster(() => world.FindAccessibleLocationsAdjacentTo(at));
            var traverse = new TraverseRoute(() => at, () => findRoute.Route, 1);
            return new Instinct
                ("Moving",
                priority,
                new List<Activity> { findRoute, traverse });
        }
    }

    internal class MoveToInstinctFactory : InstinctCreating
    {
        private MoveToInstinctFactory() { }

        internal static MoveToInstinctFactory Instance = new MoveToInstinctFactory();

        public Instinct MakeInstinct(Location at, int priority, ActivityInteractable world)
        {
            // Routes straight to `at`, so the target tile must be reachable.
            var findRoute = new FindRoute(() => at);
            var traverse = new TraverseRoute(() => at, () => findRoute.Route, 1);
            return new Instinct
                ("Moving",
                priority,
                new List<Activity> { findRoute, traverse });
        }
    }

    internal class RetaliateInstinctFactory : InstinctCreating
    {
        internal static RetaliateInstinctFactory Instance = new RetaliateInstinctFactory();
        /// <summary>
        /// Not part of `InstinctCreating`; reports that this action is carried out from a
        /// neighbouring tile.
        /// </summary>
        public bool IsPerformedFromAdjacent => true;

        private RetaliateInstinctFactory() { }

        public Instinct MakeInstinct(Location at, int priority, ActivityInteractable world)
        {
            // The target is resolved per performer, as whatever at `at` is hostile to or an enemy
            // of it.
            var melee = new MeleeActivity
                (performer => world.HostileToOrEnemyOfActorAt(at, performer));
            return new Instinct(
                "Attack",
                priority,
                new List<Activity> { melee });
        }
    }
}
