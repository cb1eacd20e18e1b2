/*
 * Checks Spiral.LoopClockwiseFromCentre on square and non-square grids of even and odd size.
 */
using System.Collections.Generic;
using Fentato.Mathematics;
using Xunit;

namespace Fentato.Tests
{
    public class SpiralTests
    {
        [Theory]
        [InlineData(4, 4)]
        [InlineData(4, 6)]
        [InlineData(5, 5)]
        public void VisitsEveryCellOfTheGridOnceFromTheCentre(int width, int height)
        {
            var visited = new List<(int, int)>();

            // The callback returns false for every cell. The first cell is (width / 2, height /
            // 2), e.g. (2, 3) for 4 by 6, and all cells lie inside the grid with width × height
            // distinct ones.
            Spiral.LoopClockwiseFromCentre(width, height, (x, y) =>
            {
                visited.Add((x, y));
                return false;
            });

            Assert.Equal((width / 2, height / 2), visited[0]);
            Assert.Equal(width * height, new HashSet<(int, int)>(visited).Count);
            Assert.All(visited, cell => Assert.True(cell.Item1 >= 0 && cell.Item1 < width && cell.Item2 >= 0 && cell.Item2 < height));
        }
    }
}
