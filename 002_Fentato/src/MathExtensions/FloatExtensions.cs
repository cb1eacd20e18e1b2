/*
 * Float counterparts of the clamp and bell-curve helpers, plus Fade, the polynomial 6t^5 - 15t^4 +
 * 10t^3, which maps 0, 0.5 and 1 to themselves.
 */
using System;

namespace Fentato.MathExtensions
{
	public static class FloatExtensions
	{
		private const double Root2PI = 2.50662827463100024161235523934010416269302368164062;

		public static float Fade(this float t)
		{
			return t * t * t * ((t * ((t * 6) - 15)) + 10);
		}

		public static float Clamp(this float value, float min, float max)
		{
			if (value < min)
			{
				return min;
			}

			if (value > max)
			{
				return max;
			}

			return value;
		}

		public static float BellCurveOfPortion(this float value)
		{
			// The curve is computed in double and cast back to float.
			double x = (value * 8) - 4;
			return (float)(Math.Pow(Math.E, -(x * x) / 2) / Root2PI / 0.4);
		}
	}
}
