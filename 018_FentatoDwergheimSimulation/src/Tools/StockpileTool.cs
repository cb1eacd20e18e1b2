/*
 * Defines the stockpile tools. For a drag, the accepted tiles are computed once per volume by
 * finding a usable seed tile and flood filling from it, and the result is cached. Tiles join only
 * if they are empty or belong to the seed's stockpile, so one drag never merges two stockpiles.
 * Drags are limited to the start's level.
 */
using Fentato.Dwergheim.Models;
using System.Collections.Generic;
using Fentato.Mathematics;

namespace Fentato.Dwergheim.Simulation.Tools
{
    internal class StockpileTool : Tool
    {
        /// <summary>
        /// Holds the tiles accepted for the volume given by cacheMin and cacheMax. Calls with the
        /// same bounds answer from this set.
        /// </summary>
        private readonly HashSet<Location> cache = new HashSet<Location>();

        /// <summary>
        /// Location.Anywhere marks an empty cache, so the first drag always differs from it and
        /// triggers a fill.
        /// </summary>
        private Location cacheMin = Location.Anywhere;
        private Location cacheMax = Location.Anywhere;

        public StockpileTool(UserToolId toolId) : base(toolId, Tile.StockpileStored)
        {
        }

        internal override bool CanBeUsedWithin(Location at, ThingId building, ToolInteractable world, Location volumeStart, Location volumeEnd)
        {
            // Stockpiles are laid out on one level only, the level where the drag began.
            if (at.Z != volumeStart.Z)
            {
                return false;
            }

            Location volumeMin = Location.Min(volumeStart, volumeEnd);
            Location volumeMax = Location.Max(volumeStart, volumeEnd);

            // The cache is rebuilt only when the normalised bounds change, not for each tile
            // queried.
            if (volumeMin != cacheMin || volumeMax != cacheMax)
            {
                cache.Clear();

                // Doubling the span lets a spiral centred on the start reach every corner whatever
                // corner the drag began from. A 3 by 2 span gives 7 by 5.
                int width = 2 * (volumeMax.X - volumeMin.X) + 1;
                int height = 2 * (volumeMax.Y - volumeMin.Y) + 1;

                Location start = volumeStart;

                // If the start tile can't be used, the nearest usable tile inside the volume
                // becomes the seed. With none, the cache bounds are reset and false is returned.
                if (CanBeUsed(start, building, world) || Spiral.LoopClockwiseFromCentre(width, height, (x, y) =>
                {
                    // Subtracting half the spiral size puts the spiral's centre on start. A width
                    // of 7 gives x from 0 to 6, which becomes offsets -3 to +3.
                    Location spiralLocation = new Location(start.X + x - width / 2, start.Y + y - height / 2, start.Z);

                    // Spiral points outside the drag are skipped, so the seed always lies inside
                    // the volume.
                    if (spiralLocation.X >= volumeMin.X && spiralLocation.X <= volumeMax.X && spiralLocation.Y >= volumeMin.Y && spiralLocation.Y <= volumeMax.Y
                    && CanBeUsed(spiralLocation, building, world))
                    {
                        // Returning true stops the spiral, and start now holds the nearest usable
                        // tile.
                        start = spiralLocation;

                        return true;
                    }

                    return false;
                }))
                {
                    // The bounds are stored before the fill because CacheFloodFill uses cacheMin
                    // and cacheMax as its limits.
                    cacheMin = volumeMin;
                    cacheMax = volumeMax;
                    // A null guid means the seed is bare ground.
                    string guid = world.StockpileAt(start)?.Guid;

                    CacheFloodFill(start, building, guid, world);
                }
                else
                {
                    cacheMin = Location.Anywhere;
                    cacheMax = Location.Anywhere;
                    return false;
                }
            }

            // Tiles the fill never reached are rejected.
            return cache.Contains(at);
        }

        internal override bool CanBeUsed(Location at, ThingId building, ToolInteractable world)
        {
            TerrainFlags flags = world.TerrainFlagsAt(at);

            // Viable and Open must both be set; Farmed, Submerged and UnminedEarth must all be
            // clear.
            return (flags & (TerrainFlags.Viable | TerrainFlags.Open)) == (TerrainFlags.Viable | TerrainFlags.Open) && (flags & (TerrainFlags.Farmed | TerrainFlags.Submerged | TerrainFlags.UnminedEarth)) == TerrainFlags.None;
        }

        internal override string Instructions(ThingId building) => "Select open, unfarmed ground for stockpiles";

        /// <summary>
        /// A recursive four-way fill that adds usable tiles inside the cached bounds.
        /// </summary>
        private void CacheFloodFill(Location location, ThingId building, string startStockpileGuid, ToolInteractable world)
        {
            // The bounds check and the visited check keep the fill inside the drag and stop it
            // revisiting tiles.
            if (location.X < cacheMin.X || location.X > cacheMax.X || location.Y < cacheMin.Y || location.Y > cacheMax.Y || cache.Contains(location))
            {
                return;
            }

            if (!CanBeUsed(location, building, world))
            {
                return;
            }

            string stockpileGuid = world.StockpileAt(location)?.Guid;

            // A tile joins if it has no stockpile, or if it belongs to the seed's stockpile. When
            // the seed guid is null, only bare tiles match, so any existing stockpile blocks the
            // fill there.
            if ((startStockpileGuid != null && stockpileGuid == startStockpileGuid) || world.StockpileAt(location) == null)
            {
                cache.Add(location);

                // Only accepted tiles spread the fill further; a rejected tile ends that branch.
                foreach (Location direction in Directions.Cardinals)
                {
                    CacheFloodFill(location + direction, building, startStockpileGuid, world);
                }
            }
        }
    }
}
