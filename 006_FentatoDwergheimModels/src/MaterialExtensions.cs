namespace Fentato.Dwergheim.Models
{
    using Fentato.MathExtensions;

    /// <summary>
    /// Material look-ups written on the material's id. The durations are placeholder work units
    /// on the scale of Material's.
    /// </summary>
    public static class MaterialExtensions
    {
        private static readonly FixedPoint StokeDuration = FixedPoint.FromInt(180);

        /// <summary>
        /// How long it takes to stoke a stove with fuel of this material; the same for every fuel.
        /// </summary>
        public static FixedPoint StokeDurationFor(this ThingId fuel) => StokeDuration;
    }
}
