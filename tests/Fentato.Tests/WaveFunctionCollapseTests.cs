/*
 * Checks that WaveFunctionCollapse, given a 6 by 6 checkerboard of 1s and 2s, produces a 10 by 8
 * grid where no cell equals its left or upper neighbour.
 */
using System;
using Fentato.Noise;
using Xunit;

namespace Fentato.Tests
{
    public class WaveFunctionCollapseTests
    {
        [Fact]
        public void CollapsesACheckerboardIntoACheckerboard()
        {
            var source = new uint[6 * 6];
            for (int i = 0; i < source.Length; i++)
            {
                // With x = i % 6 and y = i / 6, (x + y) % 2 + 1 alternates 1 and 2 along both rows
                // and columns.
                source[i] = (uint)(((i % 6) + (i / 6)) % 2) + 1;
            }

            // A seeded Random keeps the run repeatable, and the output is read row by row as x + y
            // × 10.
            var collapse = new WaveFunctionCollapse((6, 6), 3, new Random(7));
            collapse.GenerateTiles(source);
            var output = collapse.Collapse((10, 8));

            for (int y = 0; y < 8; y++)
            {
                for (int x = 0; x < 10; x++)
                {
                    uint value = output[x + (y * 10)];
                    Assert.InRange(value, 1u, 2u);
                    if (x > 0)
                    {
                        Assert.NotEqual(output[x - 1 + (y * 10)], value);
                    }

                    if (y > 0)
                    {
                        Assert.NotEqual(output[x + ((y - 1) * 10)], value);
                    }
                }
            }
        }
    }
}
