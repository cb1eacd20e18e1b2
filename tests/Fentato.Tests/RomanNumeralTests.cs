/*
 * Checks RomanNumeral.FromInt on zero, on subtractive pairs (CM, XC and IV in 1994), on a leading
 * minus for negatives and on four Ms for 4000.
 */
using Fentato.MathExtensions;
using Xunit;

namespace Fentato.Tests
{
    public class RomanNumeralTests
    {
        [Theory]
        [InlineData(0, "Nulla")]
        [InlineData(1994, "MCMXCIV")]
        [InlineData(-4, "-IV")]
        [InlineData(4000, "MMMM")]
        public void FromIntIsGreedyWithSignAndZero(int n, string expected)
        {
            Assert.Equal(expected, RomanNumeral.FromInt(n));
        }
    }
}
