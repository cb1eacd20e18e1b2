/*
 * Writes a new land byte into the flat terrain array at one location and marks that location
 * changed. It also marks a navigation change when the write flips whether the cell is traversable.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation.Transactions.TerrainTransactions;

class SetLand(Location location, byte newLand) : TerrainTransacting
{
    public Location Location { get; } = location;
    private readonly byte newLand = newLand;
    public HashSet<Location> NavigationChanges { get; } = [];
    public HashSet<Location> Changes { get; } = [];

    public bool Do(byte[] terrain, AgentInteractable world)
    {
        // Traversable land is always written. Land value 0 is written only when the location is
        // not occupied, and any other non-traversable value is rejected with false.
        if (LandConstants.IsTraversable(newLand) ||
            (newLand == 0 && !world.IsLocationOccupied(Location)))
        {
            int index = Location.IndexIn(world.Size);
            byte oldLand = terrain[index];
            terrain[index] = newLand;
            Changes.Add(Location);
            if (LandConstants.IsTraversable(newLand) != LandConstants.IsTraversable(oldLand))
                NavigationChanges.Add(Location);
            return true;
        }

        return false;
    }
}
