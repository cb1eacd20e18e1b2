/*
 * Pins Location's neighbour steps, its flat index within a Size, its bounds test and its
 * pseudo-random values, all of which other code and saved data depend on.
 */
using System.Linq;

using Fentato.Dwergheim.Models;

using Xunit;

namespace Fentato.Dwergheim.Storage.Tests
{
    public class LocationTests
    {
        [Fact]
        public void NeighboursStepOneCellAlongEachAxis()
        {
            var at = new Location(5, 5, 5);

            Assert.Equal(new Location(5, 4, 5), at.North());
            Assert.Equal(new Location(5, 6, 5), at.South());
            Assert.Equal(new Location(6, 5, 5), at.East());
            Assert.Equal(new Location(4, 5, 5), at.West());
            Assert.Equal(new Location(5, 5, 6), at.Above());
            Assert.Equal(new Location(5, 5, 4), at.Below());
            // Cardinals must run north, east, south, west, in that order.
            Assert.Equal(new[] { at.North(), at.East(), at.South(), at.West() }, Directions.Cardinals.Select(direction => at + direction));
        }

        /// <summary>
        /// The index is x + width*(y + height*z), so x varies fastest. For example, with size
        /// (4,3,2), cell (3,2,1) gives 3 + 4*(2 + 3*1) = 23, and (0,1,0) gives 4.
        /// </summary>
        [Theory]
        [InlineData(0, 0, 0, 0)]
        [InlineData(3, 0, 0, 3)]
        [InlineData(0, 1, 0, 4)]
        [InlineData(3, 2, 1, 23)]
        public void IndexInSizeIsRowMajorAndReversible(int x, int y, int z, int index)
        {
            var size = new Size(4, 3, 2);
            var location = new Location(x, y, z);

            Assert.Equal(index, location.IndexIn(size));
            Assert.Equal(location, Location.FromIndexInSize(index, size));
            Assert.True(location.IsWithin(size));
        }

        /// <summary>
        /// Each row steps just past one bound: x of -1, and x, y or z equal to the size along that
        /// axis.
        /// </summary>
        [Theory]
        [InlineData(-1, 0, 0)]
        [InlineData(4, 0, 0)]
        [InlineData(0, 3, 0)]
        [InlineData(0, 0, 2)]
        public void CellsOutsideTheSizeAreNotWithin(int x, int y, int z)
        {
            Assert.False(new Location(x, y, z).IsWithin(new Size(4, 3, 2)));
        }

        [Fact]
        public void PseudoRandomValuesAreStableAndInRange()
        {
            var at = new Location(12, 34, 5);

            // Peers in lockstep and saved worlds rely on these staying the same.
            Assert.Equal(-1220138650, at.PseudoRandom(99));
            Assert.Equal(10, at.FourBitPseudoRandom(7));
            Assert.Equal(2, at.ThreeBitPseudoRandom(7));
            Assert.NotEqual(at.PseudoRandom(99), at.East().PseudoRandom(99));
            // Across 200 seeds the four-bit value stays within 0..15 and reaches all 16 values.
            var values = Enumerable.Range(0, 200).Select(seed => at.FourBitPseudoRandom(seed)).ToList();
            Assert.All(values, value => Assert.InRange(value, 0, 15));
            Assert.Equal(16, values.Distinct().Count());
        }
    }
}
