/*
 * Spreads an agent's surroundings checks over many ticks. It walks a square spiral outward from
 * the agent across a width-by-height rectangle, and examines a few new cells per call. Cells are
 * tracked in absolute coordinates in `visited`. A cell seen once is skipped until a full sweep of
 * `maxI` spiral steps has passed, and only then is the set cleared. Moving the agent restarts the
 * spiral from its new position and fetches the region again. The examine callback runs only on
 * unvisited cells within sensory range of the agent's region.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.AI;
using Fentato.Dwergheim.Simulation.Jobs;
using System;
using System.Collections.Generic;

namespace Fentato.Dwergheim.Simulation.Entities
{
    internal class VicinityAwareness
    {
        internal const int MaxUpdatesToComplete = 60;

        private readonly int maxChecksPerFrame;

        private readonly int width;
        private readonly int height;
        private readonly int maxI;
        private readonly Action<Location, ActivityInteractable> examine;
        private readonly HashSet<PlanarLocation> visited;

        private Region region;
        private Location previousLocation;
        private int progress;
        private int t;
        private int x;
        private int y;
        private int dx;
        private int dy;

        internal VicinityAwareness(int width, int height, Action<Location, ActivityInteractable> action)
        {
            // The rectangle is limited to 16 by 16.
            if (width > (1 << 4) || height > (1 << 4))
            {
                throw new Exception("Too big");
            }

            var size = width * height;
            // For example, 16 by 16 gives 256 cells, and 256 / 60 rounded up is 5 checks per call,
            // so one sweep takes about 60 calls.
            maxChecksPerFrame = (int)Math.Ceiling((float)size / MaxUpdatesToComplete);
            this.width = width;
            this.height = height;
            examine = action;
            // `t` holds the longer side only long enough to compute `maxI`. After that, the spiral
            // turn reuses it as a swap temporary.
            t = Math.Max(width, height);
            maxI = t * t;
            x = y = dx = 0;
            dy = -1;
            visited = new HashSet<PlanarLocation>();
            previousLocation = Location.OffMap;
        }

        internal void Update(Location location, ActivityInteractable world)
        {
            // Move the rectangle start to the agent's current location.
            var start = new PlanarLocation(location.X - width / 2, location.Y - height / 2);
            // Moving restarts the spiral but keeps `visited`, so cells already seen from the old
            // position are still skipped.
            if (location != previousLocation)
            {
                RestartSpiralSearch();
                region = null;
            }

            if (region == null || region.IsInvalid)
            {
                region = world.RegionContaining(location);
            }

            // Spiral search and return blocks seen.
            for (var frames = 0; frames < maxChecksPerFrame; frames++)
            {
                // The spiral square is sized by the longer side, so steps outside the rectangle
                // are walked past without examining anything. Those steps still use up this call's
                // budget.
                if (-width / 2 <= x && x <= width / 2 && -height / 2 <= y && y <= height / 2)
                {
                    // The offset is shifted into rectangle coordinates and then added to the
                    // corner. For an agent at (10,10) in a 5 by 5 area, the corner is (8,8), and
                    // spiral step (0,0) lands on (10,10), the agent's own cell.
                    var locationIfCentredOnZero = new PlanarLocation(x + width / 2, y + height / 2);
                    var planarNewLocation = locationIfCentredOnZero + new PlanarLocation(start.X, start.Y);
                    if (visited.Contains(planarNewLocation))
                    {
                        // If you've already checked here.
                        frames--;
                    }
                    else
                    {
                        visited.Add(planarNewLocation);
                        var newLocation = new Location(planarNewLocation.X, planarNewLocation.Y, location.Z);
                        if (world.IsWithinSensoryRange(region, newLocation))
                        {
                            examine(newLocation, world);
                        }
                    }
                }

                // Spiral bits.
                if (x == y || (x < 0 && x == -y) || (x > 0 && x == 1 - y))
                {
                    t = dx;
                    dx = -dy;
                    dy = t;
                }
                x += dx;
                y += dy;
                progress++;

                // Reset when you've run of iterations.
                if (progress == maxI)
                {
                    visited.Clear();
                    RestartSpiralSearch();
                }
            }

            previousLocation = location;
        }

        internal void Reset()
        {
            // Setting the previous location to off the map makes the next `Update` treat the agent
            // as moved: the spiral restarts and the region is looked up again.
            previousLocation = Location.OffMap;
            RestartSpiralSearch();
        }

        private void RestartSpiralSearch()
        {
            progress = 0;
            x = y = dx = 0;
            dy = -1;
        }
    }
}
