/*
 * Counts the set bits of a uint and finds its top set bit, both by recursing on right shifts.
 */
namespace Fentato.MathExtensions
{
	public static class UIntExtensions
	{
		public static int BitCount(this uint flags)
		{
			if ((flags & uint.MaxValue) != 0)
			{
				if ((flags & 1) == 1)
				{
					return 1 + BitCount(flags >> 1);
				}

				return BitCount(flags >> 1);
			}

			return 0;
		}

		public static int HighestBit(this uint flags)
		{
			if ((flags & uint.MaxValue) != 0)
			{
				return RecurseHighestBit(flags, 0);
			}

			return -1;
		}

		private static int RecurseHighestBit(this uint flags, int highest)
		{
			if ((flags & uint.MaxValue) != 0)
			{
				// There is one step per shift until the value is zero, so positions are one-based:
				// 1 gives 1 and 8 gives 4, while HighestBit maps 0 to -1.
				return RecurseHighestBit(flags >> 1, highest + 1);
			}

			return highest;
		}
	}
}
