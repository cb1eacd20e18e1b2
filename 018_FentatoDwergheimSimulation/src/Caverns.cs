/*
 * Tracks which cells of the region's cave system are still hidden, as a set where a member is
 * hidden and a non-member is visible. The set is filled either once by a terrain generator through
 * Generate or from saved ProtoLocation state, and State turns it back into that form. When
 * navigation changes, UpdateForNavigationChanges walks outward from each changed cell through the
 * neighbours that AccessibleNeighboursOf admits. It removes every hidden cell it reaches and
 * returns those cells, with lookups kept inside the region's Size.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation;

/// <summary>
/// Representation of all hidden locations inside the caves and caverns of the region.
/// </summary>
internal class Caverns
{
    /// <summary>
    /// Not readonly because Generate clears it after one use, so a second Generate call does
    /// nothing; the state-restoring constructor leaves it null, so restored caverns are never
    /// regenerated.
    /// </summary>
    private TerrainGenerating terrainGenerator;

    /// <summary>
    /// Removing a location from this set is what makes IsVisible return true for it. It starts
    /// empty, so every location counts as visible until Generate or the restoring constructor fills
    /// it.
    /// </summary>
    private readonly HashSet<Location> hiddenLocations = new();

    /// <summary>
    /// Bounds for neighbour lookups: X in [0, Width), Y in [0, Height), Z in [0, Depth).
    /// </summary>
    private readonly Size size;

    public Caverns(TerrainGenerating terrainGenerator, Size size)
    {
        this.terrainGenerator = terrainGenerator;
        this.size = size;
    }

    public Caverns(List<ProtoLocation> state, Size size)
    {
        this.size = size;
        hiddenLocations.UnionWith(state.Select(protoLocation => new Location(protoLocation)));
    }

    internal List<ProtoLocation> State() =>
            hiddenLocations.Select(loc => new ProtoLocation(loc)).ToList();

    /// <summary>
    /// The generator is handed the live set and fills it directly.
    /// </summary>
    internal void Generate()
    {
        if (terrainGenerator != null)
        {
            terrainGenerator.GenerateHiddenLocations(hiddenLocations);
            terrainGenerator = null;
        }
    }

    internal bool IsVisible(Location location)
    {
        return !hiddenLocations.Contains(location);
    }

    internal HashSet<Location> UpdateForNavigationChanges(HashSet<Location> changes, TerrainFlagging world)
    {
        HashSet<Location> newlyRevealedLocations = new();

        foreach (Location location in changes)
        {
            // Only changed cells whose flags share a bit with NavigableNeighbouringMask start a
            // walk. The changed cell itself is not passed to RecurseReveal, so it is revealed only
            // if some walk reaches it again through a neighbour.
            if ((world.TerrainFlagsAt(location) & TerrainFlags.NavigableNeighbouringMask) == TerrainFlags.None)
                continue;

            foreach (Location neighbour in AccessibleNeighboursOf(location, world))
            {
                // All walks share one result set and one hiddenLocations, so a cell reached from
                // two changes is removed and reported once.
                RecurseReveal(neighbour, newlyRevealedLocations, world);
            }
        }

        return newlyRevealedLocations;
    }

    /// <summary>
    /// Removing before visiting neighbours is what stops the walk: a location already revealed fails
    /// Remove, so cycles end. Pending locations are kept on an explicit stack, so call depth does not
    /// grow with the size of the connected cave.
    /// </summary>
    private void RecurseReveal(Location location, HashSet<Location> revealedLocations, TerrainFlagging world)
    {
        Stack<Location> pending = new();
        pending.Push(location);

        while (pending.Count > 0)
        {
            Location current = pending.Pop();
            if (hiddenLocations.Remove(current))
            {
                revealedLocations.Add(current);

                // Pushed last to first, so they pop in the order the recursive walk visited them.
                List<Location> neighbours = AccessibleNeighboursOf(current, world);
                for (int i = neighbours.Count - 1; i >= 0; i--)
                {
                    pending.Push(neighbours[i]);
                }
            }
        }
    }

    /// <summary>
    /// Returns the in-bounds face neighbours that can be entered from location. A test of (flags
    /// &amp; ~River) == Cave passes only when the flags are exactly Cave, with or without River.
    /// Sideways, a neighbour qualifies if it is such a cave or shares a bit with
    /// NavigableNeighbouringMask.
    /// </summary>
    private List<Location> AccessibleNeighboursOf(Location location, TerrainFlagging world)
    {
        List<Location> accessibleNeighbours = new();
        TerrainFlags locationFlags = world.TerrainFlagsAt(location);
        Location above = location.Above();
        Location below = location.Below();
        Location northern = location.North();
        Location southern = location.South();
        Location western = location.West();
        Location eastern = location.East();

        if (above.Z < size.Depth)
        {
            TerrainFlags terrainFlags = world.TerrainFlagsAt(above);
            // Going up to a navigable cell also needs the current cell to be a Depression; a pure
            // cave above needs nothing more.
            if (((terrainFlags & ~TerrainFlags.River) == TerrainFlags.Cave) ||
                ((terrainFlags & TerrainFlags.NavigableNeighbouringMask) != TerrainFlags.None && ((locationFlags & TerrainFlags.Depression) == TerrainFlags.Depression)))
            {
                accessibleNeighbours.Add(above);
            }
        }

        if (below.Z >= 0)
        {
            TerrainFlags terrainFlags = world.TerrainFlagsAt(below);
            if (((terrainFlags & ~TerrainFlags.River) == TerrainFlags.Cave) ||
                ((terrainFlags & TerrainFlags.NavigableNeighbouringMask) != TerrainFlags.None))
            {
                // Going down also needs the current cell to be a pure cave or a Cliff, whatever
                // the cell below is.
                if (((locationFlags & ~TerrainFlags.River) == TerrainFlags.Cave) || ((locationFlags & TerrainFlags.Cliff) == TerrainFlags.Cliff))
                {
                    accessibleNeighbours.Add(below);
                }
            }
        }

        if (northern.Y >= 0)
        {
            TerrainFlags terrainFlags = world.TerrainFlagsAt(northern);
            if ((terrainFlags & TerrainFlags.NavigableNeighbouringMask) != TerrainFlags.None || ((terrainFlags & ~TerrainFlags.River) == TerrainFlags.Cave))
            {
                accessibleNeighbours.Add(northern);
            }
        }

        if (southern.Y < size.Height)
        {
            TerrainFlags terrainFlags = world.TerrainFlagsAt(southern);
            if ((terrainFlags & TerrainFlags.NavigableNeighbouringMask) != TerrainFlags.None || ((terrainFlags & ~TerrainFlags.River) == TerrainFlags.Cave))
            {
                accessibleNeighbours.Add(southern);
            }
        }

        if (western.X >= 0)
        {
            TerrainFlags terrainFlags = world.TerrainFlagsAt(western);
            if ((terrainFlags & TerrainFlags.NavigableNeighbouringMask) != TerrainFlags.None || ((terrainFlags & ~TerrainFlags.River) == TerrainFlags.Cave))
            {
                accessibleNeighbours.Add(western);
            }
        }

        if (eastern.X < size.Width)
        {
            TerrainFlags terrainFlags = world.TerrainFlagsAt(eastern);
            if ((terrainFlags & TerrainFlags.NavigableNeighbouringMask) != TerrainFlags.None || ((terrainFlags & ~TerrainFlags.River) == TerrainFlags.Cave))
            {
                accessibleNeighbours.Add(eastern);
            }
        }

        return accessibleNeighbours;
    }
}
