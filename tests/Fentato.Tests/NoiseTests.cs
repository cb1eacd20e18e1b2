/*
 * Checks that OpenSimplexNoise repeats for one seed, differs for another, stays within -1 to 1 and
 * reaches beyond 0.3 either way.
 */
using System.Linq;
using Fentato.Noise;
using Xunit;

namespace Fentato.Tests
{
    public class NoiseTests
    {
        /// <summary>
        /// Interleaves 200 two-dimensional and 200 three-dimensional samples along fixed lines, 400
        /// values in all.
        /// </summary>
        private static double[] Sample(int seed)
        {
            var noise = new OpenSimplexNoise(seed);
            return Enumerable.Range(0, 200)
                .SelectMany(i => new[] { noise.Evaluate(i * 0.37, i * -0.53), noise.Evaluate(i * 0.29, i * 0.11, i * -0.71) })
                .ToArray();
        }

        [Fact]
        public void IsTheSameFieldForTheSameSeedAndAnotherForAnother()
        {
            var first = Sample(42);

            Assert.Equal(first, Sample(42));
            Assert.NotEqual(first, Sample(43));
            Assert.All(first, value => Assert.InRange(value, -1, 1));
            Assert.Contains(first, value => value > 0.3);
            Assert.Contains(first, value => value < -0.3);
        }
    }
}
