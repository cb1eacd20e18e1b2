/*
 * Double helpers for values on a 0..1 scale: clamping, easing curves, a scaled bell curve and
 * truncation to a given number of decimals.
 */
using System;

namespace Fentato.MathExtensions
{
	public static class DoubleExtensions
	{
		private const double Root2PI = 2.50662827463100024161235523934010416269302368164062;

		public static double Clamp(this double value, double min, double max)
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

		public static double BellCurveOfPortion(this double value)
		{
			// Maps 0..1 onto -4..4 and divides the standard normal density by 0.4, so 0.5 gives
			// about 0.997 while 0 and 1 give about 0.0003.
			var x = (value * 8) - 4;
			return Math.Pow(Math.E, -(x * x) / 2) / Root2PI / 0.4;
		}


		// https://easings.net/#
		// t is between 0 and 1
		public static double EaseInOutQuad(this double t)
		{
			return t < 0.5 ? 2 * t * t : -1 + ((4 - 2 * t) * t);
		}

		public static double EaseInCubic(this double t)
		{
			return t * t * t;
		}

		public static double EaseOutCubic(this double t)
		{
			// The pre-decrement makes this (t-1)^3 + 1, so t = 0.5 gives 0.875.
			return (--t) * t * t + 1;
		}

		public static double EaseInOutCubic(this double t)
		{
			return t < 0.5 ? 4 * t * t * t : (t - 1) * (2 * t - 2) * (2 * t - 2) + 1;
		}

		public static double EaseInOutQuart(this double t)
		{
			return t < 0.5 ? 8 * t * t * t * t : 1 - 8 * (--t) * t * t * t;
		}

		public static double EaseInOutQuint(this double t)
		{
			return t < 0.5 ? 16 * t * t * t * t * t : 1 + 16 * (--t) * t * t * t * t;
		}

		public static double Truncate(this double number, int digits)
		{
			var pow = Math.Pow(10, digits);
			// The int cast drops the rest toward zero: 3.14159 with 2 digits gives 314 / 100 =
			// 3.14.
			return (int)(pow * number) / pow;
		}
	}
}
