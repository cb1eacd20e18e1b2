using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Models
{
    public static class ItemQualityExtensions
    {
        private static readonly FixedPoint[] Factors =
        {
            FixedPoint.FromFloat(0.5f),  // Terrible
            FixedPoint.FromFloat(0.7f),  // Shoddy
            FixedPoint.FromFloat(0.85f), // Poor
            FixedPoint.One,              // Average
            FixedPoint.FromFloat(1.15f), // Good
            FixedPoint.FromFloat(1.3f),  // Excellent
            FixedPoint.FromFloat(1.5f),  // Legendary
        };

        /// <summary>
        /// How much an item's quality scales what it does (protection, damage): one for Average.
        /// </summary>
        public static FixedPoint Factor(this ItemQuality quality)
        {
            return Factors[(int)quality];
        }
    }
}
