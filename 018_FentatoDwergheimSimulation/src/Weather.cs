/*
 * Holds mutable weather values in fixed-point, starting with sunlight at 1 and temperature at 15.
 */
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation
{
    internal class Weather
    {
        internal FixedPoint Sunlight;
        internal FixedPoint Temperature;

        internal Weather()
        {
            Sunlight = FixedPoint.FromInt(1);
            Temperature = FixedPoint.FromInt(15);
        }
    }
}
