/*
 * Offers as neighbours only those adjacent locations the world reports as unoccupied, so a search
 * using this navigator routes around occupied cells. Reachability is answered by the world's own
 * navigator, without the occupancy filter.
 */
using System.Collections.Generic;
using Fentato.AI;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.AI;

namespace Fentato.Dwergheim.Simulation.Activities
{
    class OccupiedAvoidingNavigator : Navigating<Location>
    {
        private readonly ActivityInteractable world;

        internal OccupiedAvoidingNavigator(ActivityInteractable world) {
            this.world = world;
        }

        public List<Location> NeighboursFor(Location location) {
            List<Location> neighbours = world.AllNeighboursFor(location);
            List<Location> acceptableNeighbours = new List<Location>();
            foreach (var neighbour in neighbours) {
                if (!world.IsLocationOccupied(neighbour))
                    acceptableNeighbours.Add(neighbour);
            }
            return acceptableNeighbours;
        }

        public bool CanNavigate(Location start, Location end) {
            // The cast requires the world object to implement Navigating<Location>; otherwise it
            // throws InvalidCastException.
            return ((Navigating<Location>)world).CanNavigate(start, end);
        }
    }
}
