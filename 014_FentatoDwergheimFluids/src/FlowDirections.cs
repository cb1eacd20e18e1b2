/*
 * Packs four 2-bit values into a single byte, slot one in the lowest bits and slot four in the
 * highest. Equality and hashing use only that byte.
 */
using System;

namespace Fentato.Dwergheim.Fluids
{
	internal struct FlowDirections : IEquatable<FlowDirections>
	{
		readonly byte directions;

		public byte First => (byte)((directions >> 0) & 0x03);
		public byte Second => (byte)((directions >> 2) & 0x03);

		public byte Third => (byte)((directions >> 4) & 0x03);

		public byte Fourth => (byte)((directions >> 6) & 0x03);

		internal FlowDirections(byte first, byte second, byte third, byte fourth)
		{
			// With arguments 1, 2, 3 and 0 the byte is 48 + 8 + 1 = 57.
			directions = (byte)(fourth << 6 | third << 4 | second << 2 | first);
		}

		public override bool Equals(object obj)
		{
			if (obj is FlowDirections other)
				return Equals(other);

			return false;
		}

		public bool Equals(FlowDirections other)
		{
			return directions == other.directions;
		}

		public override int GetHashCode()
		{ return directions.GetHashCode(); }

		public override string ToString()
		{ return $"{First}, {Second}, {Third}, {Fourth}"; }

		internal int IndexOf(byte cardinal)
		{
			// When a value appears in several slots, the earliest slot's index is returned.
			if (cardinal == First) return 0;
			if (cardinal == Second) return 1;
			if (cardinal == Third) return 2;
			// Any value not found in the first three slots yields 3, even if the fourth slot does
			// not hold it.
			return 3;
		}
	}
}
