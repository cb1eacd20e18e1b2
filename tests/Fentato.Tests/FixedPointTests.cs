/*
 * Checks FixedPoint division, square root, multiplication and rounding against raw values and
 * against whole-number and float conversions.
 */
using Fentato.MathExtensions;
using Xunit;

namespace Fentato.Tests
{
    public class FixedPointTests
    {
        /// <summary>
        /// The raw values show one unit as 65536: 100 / 40 = 2.5 gives 163840 and -7 / 2 = -3.5
        /// gives -229376, while 1 / 3 = 21845.33 becomes 21845. Dividing by zero gives a set raw
        /// value instead of throwing.
        /// </summary>
        [Theory]
        [InlineData(1, 3, 21845)]
        [InlineData(-7, 2, -229376)]
        [InlineData(100, 40, 163840)]
        [InlineData(5, 0, int.MinValue + 0x8000)]
        public void DividesRoundingToTheNearestStep(int numerator, int divisor, int expectedRaw)
        {
            Assert.Equal(expectedRaw, (FixedPoint.FromInt(numerator) / FixedPoint.FromInt(divisor)).RawValue);
        }

        /// <summary>
        /// A negative input gives the negated root of its size, so -2.25 gives -1.5.
        /// </summary>
        [Theory]
        [InlineData(2.25f, 1.5f)]
        [InlineData(-2.25f, -1.5f)]
        [InlineData(10000f, 100f)]
        public void SquareRootKeepsTheSign(float value, float expected)
        {
            Assert.Equal(FixedPoint.FromFloat(expected), FixedPoint.Sqrt(FixedPoint.FromFloat(value)));
        }

        [Theory]
        [InlineData(-1, 1, -1)]
        [InlineData(-3, 2, -6)]
        [InlineData(4, -5, -20)]
        public void MultipliesNegativeProductsExactly(int lhs, int rhs, int expected)
        {
            Assert.Equal(FixedPoint.FromInt(expected), FixedPoint.FromInt(lhs) * FixedPoint.FromInt(rhs));
        }

        [Fact]
        public void RoundsAndTruncatesAsDocumented()
        {
            // For -2.5, IntValue and Floor both give -3, while Ceil gives -2.
            var minusTwoAndAHalf = FixedPoint.FromFloat(-2.5f);

            Assert.Equal(-3, minusTwoAndAHalf.IntValue);
            Assert.Equal(FixedPoint.FromInt(-3), FixedPoint.Floor(minusTwoAndAHalf));
            Assert.Equal(FixedPoint.FromInt(-2), FixedPoint.Ceil(minusTwoAndAHalf));
            Assert.Equal(FixedPoint.FromFloat(3f), FixedPoint.FromFloat(1.5f) * FixedPoint.Two);
        }
    }
}
