namespace Fentato.Dwergheim.Models
{
    using System;
    using Fentato.MathExtensions;

    /// <summary>
    /// The common scale of the simulation's characteristics, skills, needs, relationships and
    /// skill-check rolls (0 to 180, with 90 in the middle), and the shaping curves read on it.
    /// The curves take a portion from 0 to 1 and give a portion from 0 to 1. They are built from
    /// fixed-point steps only, so every peer gets the same result. Placeholder shapes: each even
    /// index rises and the odd index after it is the same shape falling (1 minus it).
    /// </summary>
    public static class Values
    {
        public static readonly FixedPoint Min = FixedPoint.Zero;
        public static readonly FixedPoint HalfMax = FixedPoint.FromInt(90);
        public static readonly FixedPoint Max = FixedPoint.FromInt(180);

        public static readonly Func<FixedPoint, FixedPoint>[] RelationCurves = Build(
            t => t,
            t => FixedPoint.One - Square(FixedPoint.One - t),
            t => t * t,
            t => t * t * (FixedPoint.FromInt(3) - FixedPoint.Two * t),
            t => t * t * t,
            t => FixedPoint.One - Cube(FixedPoint.One - t),
            t => Square(t * t),
            t => FixedPoint.One - Square(Square(FixedPoint.One - t)));

        private static FixedPoint Square(FixedPoint x) => x * x;

        private static FixedPoint Cube(FixedPoint x) => x * x * x;

        private static Func<FixedPoint, FixedPoint>[] Build(params Func<FixedPoint, FixedPoint>[] rising)
        {
            var curves = new Func<FixedPoint, FixedPoint>[rising.Length * 2];
            for (int i = 0; i < rising.Length; i++)
            {
                var shape = rising[i];
                curves[i * 2] = t => shape(FixedPoint.Clamp(t, FixedPoint.Zero, FixedPoint.One));
                curves[(i * 2) + 1] = t => FixedPoint.One - shape(FixedPoint.Clamp(t, FixedPoint.Zero, FixedPoint.One));
            }
            return curves;
        }
    }
}
