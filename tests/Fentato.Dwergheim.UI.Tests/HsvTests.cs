/*
 * Checks the HSV conversion in two ways. A round trip to HSV and back must stay within one step
 * per channel. Interpolating between two hues must take the shorter way round the colour wheel.
 */
using Microsoft.Xna.Framework;
using Xunit;

namespace Fentato.Dwergheim.UI.Tests
{
    public class HsvTests
    {
        [Theory]
        [InlineData(255, 0, 0)]
        [InlineData(20, 40, 90)]
        [InlineData(250, 200, 30)]
        [InlineData(128, 128, 128)]
        [InlineData(10, 200, 120)]
        public void ConvertsToHsvAndBack(int r, int g, int b)
        {
            var color = new Color(r, g, b);

            var back = Hsv.FromColor(color).ToColor();

            Assert.InRange(back.R, color.R - 1, color.R + 1);
            Assert.InRange(back.G, color.G - 1, color.G + 1);
            Assert.InRange(back.B, color.B - 1, color.B + 1);
        }

        [Fact]
        public void LerpTurnsTheShortWayRoundTheHue()
        {
            var magenta = Hsv.FromColor(new Color(255, 0, 60));
            var orange = Hsv.FromColor(new Color(255, 60, 0));

            var between = magenta.Lerp(orange, 0.5f).ToColor();

            // The first colour's hue is about 346 degrees and the second's about 14. Halfway the
            // short way is 0, pure red; the long way would pass through 180.
            Assert.Equal(new Color(255, 0, 0), between);
        }
    }
}
