using System;
using System.Text;

namespace Fentato.MathExtensions
{
	public class FixedPointOverflowException : Exception
	{
		public FixedPointOverflowException() { }
		public FixedPointOverflowException(string message) : base(message) { }
		public FixedPointOverflowException(string message, Exception innerException) : base(message, innerException) { }
	}
	public class FixedPointNaNException : Exception
	{
		public FixedPointNaNException() { }
		public FixedPointNaNException(string message) : base(message) { }
		public FixedPointNaNException(string message, Exception innerException) : base(message, innerException) { }
	}
	/// <summary>
	/// Signed 16.16 value: raw = value × 65536, so 1.5 is 0x00018000. Addition and subtraction wrap
	/// silently on overflow.
	/// </summary>
	public struct FixedPoint : IComparable<FixedPoint>
	{
		public static readonly FixedPoint Zero = FromInt(0);
		public static readonly FixedPoint One = FromInt(1);
		public static readonly FixedPoint Two = FromInt(2);

		/// <summary>
		/// These limits sit half a unit inside the int range: MaxValue is about 32767.5 (raw
		/// 0x7FFF7FFF) and MinValue about -32767.5 (raw 0x80008000).
		/// </summary>
		public static readonly FixedPoint MaxValue = new FixedPoint(0x7FFFFFFF - (rawOne >> 1));
		public static readonly FixedPoint MinPositive = new FixedPoint(1);
		public static readonly FixedPoint MaxNegative = new FixedPoint(-1);
		public static readonly FixedPoint MinValue = new FixedPoint(unchecked((int)0x80000000) + (rawOne >> 1));

		private const int rawOne = 0x00010000;
		private readonly int raw;

		public static FixedPoint FromInt(int value)
		{
			// Values above 32767 overflow the raw int and wrap.
			return FromRaw(value * rawOne);
		}

		public static FixedPoint FromFloat(float value)
		{
			// Rounds half away from zero to the nearest 1/65536.
			return new FixedPoint((int)((value * rawOne) + ((value * rawOne) >= 0 ? 0.5f : -0.5f)));
		}

		public static FixedPoint FromRaw(int raw)
		{
			return new FixedPoint(raw);
		}

		public static explicit operator FixedPoint(int integer)
		{
			return FromInt(integer);
		}

		public static explicit operator int(FixedPoint fixedInt)
		{
			return fixedInt.IntValue;
		}

		public static explicit operator FixedPoint(float floatVal)
		{
			return FromFloat(floatVal);
		}

		public static explicit operator float(FixedPoint fixedInt)
		{
			return fixedInt.FloatValue;
		}

		public static FixedPoint operator -(FixedPoint x)
		{
			return new FixedPoint(-x.raw);
		}

		public static FixedPoint operator +(FixedPoint lhs, FixedPoint rhs)
		{
			return FromRaw(lhs.raw + rhs.raw);
		}

		public static FixedPoint operator -(FixedPoint lhs, FixedPoint rhs)
		{
			return FromRaw(lhs.raw - rhs.raw);
		}

		public static FixedPoint operator *(FixedPoint lhs, FixedPoint rhs)
		{
			// The 64-bit product keeps the high bits, and shifting by 16 removes the doubled
			// scale: 1.5 × 2 gives 98304 × 131072 >> 16 = 196608, which is 3.0.
			var result = (long)lhs.raw * rhs.raw;

			if (result < 0)
			{
				--result;
			}

			result += 0x8000;

			return new FixedPoint((int)(result >> 16));
		}

		public static bool operator ==(FixedPoint a, FixedPoint b)
		{
			return a.raw == b.raw;
		}

		public static bool operator !=(FixedPoint a, FixedPoint b)
		{
			return a.raw != b.raw;
		}

		public static bool operator <(FixedPoint a, FixedPoint b)
		{
			return a.raw < b.raw;
		}
		public static bool operator >(FixedPoint a, FixedPoint b)
		{
			return a.raw > b.raw;
		}
		public static bool operator <=(FixedPoint a, FixedPoint b)
		{
			return a.raw <= b.raw;
		}
		public static bool operator >=(FixedPoint a, FixedPoint b)
		{
			return a.raw >= b.raw;
		}

		public override bool Equals(object obj)
		{
			if (obj is FixedPoint fixedPoint)
			{
				return raw == fixedPoint.raw;
			}

			return false;
		}

		public override int GetHashCode()
		{
			return raw.GetHashCode();
		}

		public int CompareTo(FixedPoint other)
		{
			return raw.CompareTo(other.raw);
		}

		/// <summary>
		/// Dividing by zero returns MinValue instead of throwing. The division runs on magnitudes,
		/// and the sign is applied at the end.
		/// </summary>
		public static FixedPoint operator /(FixedPoint numerator, FixedPoint divisor)
		{
			if (divisor.raw == 0)
			{
				return MinValue;
			}

			uint unum = (uint)(numerator.raw >= 0 ? numerator.raw : -numerator.raw);
			uint uden = (uint)(divisor.raw >= 0 ? divisor.raw : -divisor.raw);
			uint res = 0;
			// 16 fraction bits plus one extra bit, used for rounding at the end.
			int edgeHalf = 17;
			// When the divisor's raw value reaches 2^20 (magnitude 16 or more), a first quotient
			// is taken with a rounded-up, shifted divisor, and its product is subtracted so the
			// loop only refines the remainder.
			if ((uden & 0xFFF00000) != 0)
			{
				// the denominator is large, we know the result will be small
				// -> perform a clipped division
				uint shift512 = (uden >> 17) + 1;
				res = unum / shift512;
				unum -= (uint)((((ulong)res * uden) >> 17));
			}

			// Stripping zero nibbles from the divisor leaves fewer bits to append to the
			// numerator.
			while ((uden & 15) == 0 && edgeHalf >= 4)
			{
				// try to reduce uden while keeping edge_half >= 4
				uden >>= 4;
				edgeHalf -= 4;
			}

			while (unum > 0 && edgeHalf >= 0)
			{
				// try to append bits to the numerator  

				// append as many bits as we can  

				int shift = clz(unum);

				if (shift > edgeHalf)
				{
					shift = edgeHalf;
				}

				unum <<= shift;
				edgeHalf -= shift;

				// get new result bits by doing an integer division  

				uint q = unum / uden;
				unum %= uden;

				// append them to the current result  

				res += (uint)(q << edgeHalf);

				// upshift the remaining numerator/denominator  
				unum <<= 1;
				edgeHalf--;
			}

			// Adds half of the extra bit, then drops it, so the result rounds half up: 1/3 gives
			// raw 21845, which is about 0.33333.
			++res; // round result
			res >>= 1;

			int quotient;
			// The XOR of the raw values is negative exactly when the signs differ; the negation is
			// written in two's complement.
			if ((numerator.raw ^ divisor.raw) < 0)
			{
				// unary minus cannot be applied on unsigned integers
				quotient = (int)(~res + 1);
			}
			else
			{
				quotient = (int)res;
			}

			return new FixedPoint(quotient);
		}

		public static FixedPoint operator %(FixedPoint numerator, FixedPoint divisor)
		{
			// Modulo by zero returns Zero. Otherwise the sign follows the numerator: -5.5 % 2 is
			// -1.5.
			if (divisor.raw == 0)
			{
				return Zero;
			}

			return new FixedPoint(numerator.raw % divisor.raw);
		}

		/// <summary>
		/// Clamp a FixedPoint number.
		/// </summary>
		public static FixedPoint Clamp(FixedPoint x, FixedPoint min, FixedPoint max)
		{
			return Min(Max(x, min), max);
		}

		/// <summary>
		/// Returns the greater one of the two specified FixedPoint numbers.
		/// </summary>
		public static FixedPoint Max(FixedPoint a, FixedPoint b)
		{
			return a.raw > b.raw ? a : b;
		}

		/// <summary>
		/// Returns the smaller one of the two specified FixedPoint numbers.
		/// </summary>
		public static FixedPoint Min(FixedPoint a, FixedPoint b)
		{
			return a.raw < b.raw ? a : b;
		}

		/// <summary>
		/// The absolute value of the specified FixedPoint number.
		/// </summary>
		public static FixedPoint Abs(FixedPoint x)
		{
			return x.raw >= 0 ? x : new FixedPoint(-x.raw);
		}

		/// <summary>
		/// The floor of the specified FixedPoint number.
		/// </summary>
		/// <remarks>Equal to the largest integer not greater than the specified value.</remarks>
		public static FixedPoint Floor(FixedPoint x)
		{
			// Remove fractional part
			return new FixedPoint(x.raw & unchecked((int)0xFFFF0000));
		}

		/// <summary>
		/// The ceiling of the specified FixedPoint number.
		/// </summary>
		/// <remarks>Equal to the smallest integer not less than the specified value.</remarks>
		public static FixedPoint Ceil(FixedPoint x)
		{
			// Round up if any fractional part is set
			return new FixedPoint((x.raw & unchecked((int)0xFFFF0000)) + ((x.raw & 0xFFFF) != 0 ? rawOne : 0));
		}

		/// <summary>
		/// Square root of a FixedPoint number. The square root for negative numbers is equal to the square root of the equivalent positive number with its sign changed.
		/// </summary>
		/// <remarks>Reference: https://en.wikipedia.org/wiki/Methods_of_computing_square_roots#Digit-by-digit_calculation</remarks>
		/// <remarks>This is also similar to http://stackoverflow.com/a/10466567/193700 </remarks>
		public static FixedPoint Sqrt(FixedPoint inValue)
		{
			// Digit-by-digit integer root of the raw value in two passes. The first pass yields
			// the whole part; the second shifts by 16 and yields the fraction bits. Negative input
			// gets the root of its magnitude, negated.
			bool isNegative = inValue < Zero;
			var value = isNegative ? -inValue : inValue;

			uint num0 = (uint)value.raw;
			uint res = 0;
			uint decimalPlace;

			// Initially "bit" should be the highest bit of the input number which is equals to 1.
			if ((num0 & unchecked((uint)0xFFF00000)) != 0)
			{
				decimalPlace = 1 << 30;
			}
			else
			{
				decimalPlace = 1 << 18;
			}
			while (decimalPlace > num0)
			{
				decimalPlace >>= 2;
			}

			byte iteration = 0;
			while (iteration < 2)
			{
				while (decimalPlace != 0)
				{
					// if remaining number greater than multiplication of 2^(bit + 1)
					if (num0 >= res + decimalPlace)
					{
						num0 -= res + decimalPlace;
						res = (res >> 1) + decimalPlace;
					}
					else
					{
						res >>= 1;
					}

					decimalPlace >>= 2;
				}

				if (iteration == 0)
				{
					// A remainder wider than 16 bits would lose bits when shifted. It is
					// rebalanced against res first, and the 0x8000 terms keep the next comparison
					// equivalent.
					if (num0 > ushort.MaxValue)
					{
						num0 -= res;
						num0 = (num0 << 16) - 0x8000;
						res = (res << 16) + 0x8000;
					}
					else
					{
						num0 <<= 16;
						res <<= 16;
					}

					decimalPlace = 1 << 14;
				}

				iteration++;
			}

			// Rounds the last fraction bit up when the remainder exceeds the root.
			if (num0 > res)
			{
				res++;
			}

			return isNegative ? new FixedPoint(-(int)res) : new FixedPoint((int)res);
		}

		public int IntValue
		{
			get
			{
				// Rounds half away from zero, since integer division truncates: 2.5 gives 3 and
				// -2.5 gives -3.
				return raw < 0 ? ((raw - (rawOne >> 1)) / rawOne) : ((raw + (rawOne >> 1)) / rawOne);
			}
		}

		public float FloatValue
		{
			get
			{
				return (float)raw / rawOne;
			}
		}

		public int RawValue
		{
			get { return raw; }
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("[Float: ");
			sb.Append(FloatValue.ToString("N6"));
			sb.Append(", ");
			sb.Append("Int: ");
			sb.Append(IntValue.ToString());
			sb.Append(", ");
			sb.AppendFormat("Hex: 0x{0:X8}", raw);
			sb.Append("]");
			return sb.ToString();
		}

		private FixedPoint(int raw)
		{
			this.raw = raw;
		}

		/// <summary>
		/// Count of leading zero bits, with 32 for zero: 0x00010000 gives 15.
		/// </summary>
		private static byte clz(uint x)
		{
			byte r = 0;

			if (x == 0)
			{
				return 32;
			}

			while ((x & 0xF0000000) == 0)
			{
				r += 4;
				x <<= 4;
			}

			while ((x & 0x80000000) == 0)
			{
				r += 1;
				x <<= 1;
			}

			return r;
		}
	}
}
