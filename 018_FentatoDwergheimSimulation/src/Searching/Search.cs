/*
 * Shared base for searches that record candidate goal locations and then settle on the nearest
 * one. Subclasses test each location with SearchLocation and add hits to locations. When they call
 * ChooseClosestLocation, the completion flag and the result are set.
 */
using System;
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Items;

namespace Fentato.Dwergheim.Simulation.Searching
{
    internal abstract class Search
    {
        public bool IsComplete { get; private set; }
        public bool DidSucceed { get; private set; }
        public Location GoalLocation { get; private set; }
        public IReadOnlyList<Location> AllLocations => locations;
        
        protected List<Location> locations = new List<Location>();
        private readonly Func<Location, ActivityInteractable, bool> isGoalLocatedAt;
        protected readonly int maxDistance;

        internal Search(Func<Location, ActivityInteractable, bool> isGoalLocatedAt, int maxDistance = -1)
        {
            this.isGoalLocatedAt = isGoalLocatedAt;
            this.maxDistance = maxDistance;
        }
        
        protected bool SearchLocation(Location searchingFrom, Location location, ActivityInteractable world)
        {
            // A maxDistance of -1 means unlimited. Locations that are too far are rejected before
            // the goal predicate runs.
            return (maxDistance == -1 || Location.BlockDistance(searchingFrom, location) <= maxDistance)
                   && isGoalLocatedAt(location, world);
        }

        protected void ChooseClosestLocation(Location from)
        {
            // Starting one past the limit lets only in-range locations win. Because of >=, the
            // first-found location wins a tie.
            var closestDistance = maxDistance == -1 ? int.MaxValue : maxDistance + 1;
            foreach (var location in locations)
            {
                var distanceFrom = Location.BlockDistance(from, location);
                if (distanceFrom >= closestDistance)
                {
                    continue;
                }
                closestDistance = distanceFrom;
                GoalLocation = location;
                DidSucceed = true;
            }
            // With no locations, IsComplete is set while DidSucceed stays false and GoalLocation
            // keeps its default.
            IsComplete = true;
        }
    }
}
