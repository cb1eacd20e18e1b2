/*
 * Runs the fluid simulation over a small hand-built channel whose terrain flags come through the
 * same land templates the world uses. Each test makes a Fluid of the channel's size, marks its
 * solids from that terrain, then adds water and steps Update with fixed time steps. The tests
 * check three things: source water reaches the low end, a state saved and reloaded over the same
 * terrain gives the same checksum and amounts, and a one-unit puddle waits through a pending
 * evaporation before it empties and is reported.
 */
using System.Collections.Generic;

using Fentato.Dwergheim.Models;
using Fentato.MathExtensions;

using Xunit;

namespace Fentato.Dwergheim.Fluids.Tests
{
    public class FluidTests
    {
        /// <summary>
        /// A channel along x at y = 1, walled on every side, whose ground falls from z 4 at the
        /// east end to z 0 at the west end. Its flags come from the land as the world reads them:
        /// solid granite, a granite floor on top of it and open air above.
        /// </summary>
        private class Slope : TerrainFlagging
        {
            internal static readonly Size Size = new Size(8, 3, 6);
            /// <summary>
            /// Ground height for each x along the channel; the 5s at both ends make solid end
            /// walls. At x 1 the ground is 0, so z 0 is solid and z 1 is the granite floor, which
            /// is the bottom cell the first test watches. At x 6 the ground is 4, so the source at
            /// z 5 sits on its floor.
            /// </summary>
            private static readonly int[] groundHeights = { 5, 0, 1, 2, 3, 4, 4, 5 };

            public TerrainFlags TerrainFlagsAt(Location location)
            {
                // Rows off the channel take their ground from Size.Depth, so every cell in them is
                // solid, walling off y 0 and y 2.
                var ground = location.Y != 1 ? Size.Depth : groundHeights[location.X];
                var land = location.Z <= ground ? LandConstants.Combine(LandConstants.Solid, ThingId.Granite)
                    : location.Z == ground + 1 ? LandConstants.Combine(0, ThingId.Granite)
                    : (byte)0;
                // The land byte's id picks a terrain template, and that template's flags are what
                // the fluid sees.
                return LandTerrain.Templates[(int)LandConstants.IdFromLand(land)].Flags;
            }
        }

        private static readonly FixedPoint Tick = FixedPoint.FromInt(1);

        private static Fluid NewWater()
        {
            var water = new Fluid(Slope.Size);
            water.InitialiseSolids(new Slope());
            return water;
        }

        [Fact]
        public void WaterFromASourceFlowsDownhill()
        {
            Flowing water = NewWater();
            var bottom = new Location(1, 1, 1);
            water.AddSource(new Location(6, 1, 5), 4);

            for (var i = 0; i < 40; i++)
            {
                water.Update(Tick, 0);
            }

            Assert.True(water.AmountAt(bottom) > 0);
        }

        [Fact]
        public void SavedWaterReloadsToTheSameChecksum()
        {
            var water = NewWater();
            water.AddSource(new Location(6, 1, 5), 4);
            for (var i = 0; i < 10; i++)
            {
                water.Update(Tick, 0);
            }

            // Rebuilt from the saved state over a fresh copy of the same terrain.
            var reloaded = new Fluid(water.State(), new Slope());

            // Guards against the two checksums agreeing only because both are zero.
            Assert.NotEqual(0UL, water.CalculateChecksum());
            Assert.Equal(water.CalculateChecksum(), reloaded.CalculateChecksum());
            Assert.Equal(water.AmountAt(new Location(5, 1, 5)), reloaded.AmountAt(new Location(5, 1, 5)));
        }

        [Fact]
        public void AShallowPuddleEvaporatesOnceItsTimeIsUp()
        {
            var water = NewWater();
            var puddle = new Location(1, 1, 1);
            water.AddContiguousFluid(new HashSet<Location> { puddle }, 1);
            var hundredSeconds = FixedPoint.FromInt(100);

            for (var i = 0; i < 3; i++)
            {
                water.Update(hundredSeconds, 0);
            }
            // After 300 seconds the puddle still holds its one unit while a single evaporation
            // waits in the saved state. Three more 100-second steps, 600 seconds in all, empty it,
            // and EndUpdate then lists the cell as emptied.
            Assert.Equal(1, water.AmountAt(puddle));
            Assert.Single(water.State().Evaporations);

            for (var i = 0; i < 3; i++)
            {
                water.Update(hundredSeconds, 0);
            }
            Assert.Equal(0, water.AmountAt(puddle));
            Assert.Contains(puddle, water.EndUpdate().Emptied);
        }
    }
}
