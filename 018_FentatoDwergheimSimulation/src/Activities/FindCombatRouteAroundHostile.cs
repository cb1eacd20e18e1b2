/*
 * Keeps the closest-in-cluster search over a list of destinations, but tries each destination with
 * a FindCombatRoute, so every attempt avoids hostiles.
 */
using System;
using System.Collections.Generic;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation.Activities
{
    internal class FindCombatRouteAroundHostile : FindFirstRouteToClosestInCluster
    {
        internal FindCombatRouteAroundHostile(Func<List<Location>> destinationsFunc) : base(destinationsFunc)
        {
        }


        protected override FindRouteBase CreateRouteFinder(Func<Location> desinationFunc)
        {
            return new FindCombatRoute(desinationFunc);
        }
    }
}
