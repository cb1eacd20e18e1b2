/*
 * Checks that each workshop template maps world tiles to template indices one to one. It runs for
 * each of the four corners the footprint can be dragged toward. Every cell must get a distinct
 * index, and the tile looked up by location must match the template's tile array. The index must
 * also map back to the same world location. Finally, the worker spot must land inside the dragged
 * footprint.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Xunit;

namespace Fentato.Dwergheim.Tables.Tests
{
    public class WorkshopTemplateTests
    {
        /// <summary>
        /// The far corner as the workshop tool snaps it: east and south, west, north, or both.
        /// </summary>
        [Theory]
        [InlineData(1, 1)]
        [InlineData(-1, 1)]
        [InlineData(1, -1)]
        [InlineData(-1, -1)]
        public void EachCellOfTheFootprintMapsToItsOwnTileAndBack(int towardsX, int towardsY)
        {
            foreach (var template in WorkshopTemplate.Templates.Values)
            {
                var from = new Location(10, 10, 3);
                // The far corner lies Width-1 and Height-1 tiles away in the chosen direction. For
                // example, a 3 by 3 footprint dragged with (-1, 1) from (10, 10, 3) ends at (8,
                // 12, 3).
                var to = new Location(from.X + ((template.Size.Width - 1) * towardsX), from.Y + ((template.Size.Height - 1) * towardsY), from.Z);
                var seen = new HashSet<int>();
                foreach (var location in Cells(from, to))
                {
                    int index = template.IndexForLocationInVolume(from, to, location);
                    // HashSet.Add returns false on a repeat, so two cells sharing an index fail
                    // here.
                    Assert.True(seen.Add(index));
                    Assert.Equal(template.Tiles[index], template.TileForLocationInVolume(from, to, location));
                    Assert.Equal(location, template.ToWorldLocation(from, to, Location.FromIndexInSize(index, template.Size)));
                }
                // No repeats plus a count equal to the volume means the indices cover the whole
                // template.
                Assert.Equal(template.Size.Volume(), seen.Count);
                Assert.Contains(template.ToWorldLocation(from, to, template.WorkerLocation), Cells(from, to));
            }
        }

        private static IEnumerable<Location> Cells(Location from, Location to)
        {
            // Min and Max order the corners, so the loops run forward whichever way the footprint
            // was dragged.
            var min = Location.Min(from, to);
            var max = Location.Max(from, to);
            for (int z = min.Z; z <= max.Z; z++)
                for (int y = min.Y; y <= max.Y; y++)
                    for (int x = min.X; x <= max.X; x++)
                        yield return new Location(x, y, z);
        }
    }
}
