/*
 * Clamps an int into min..max, checking the lower bound before the upper.
 */
namespace Fentato.MathExtensions
{
	public static class IntExtensions
	{
		public static int Clamp(this int value, int min, int max)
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
	}
}
