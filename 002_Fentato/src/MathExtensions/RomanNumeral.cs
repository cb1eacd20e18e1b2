/*
 * Writes an integer as Roman numerals greedily: from 1000 down to 1, each symbol is appended while
 * its value still fits, so 1994 gives M, CM, XC, IV.
 */
using System.Collections.Generic;
using System.Linq;

namespace Fentato.MathExtensions
{
	public static class RomanNumeral
	{
		static Dictionary<int, string> digitValues = new Dictionary<int, string>
		{
			{1000,"M"},
			{900,"CM"},
			{500,"D"},
			{400,"CD"},
			{100,"C"},
			{90,"XC"},
			{50,"L"},
			{40,"XL"},
			{10,"X"},
			{9,"IX"},
			{5,"V"},
			{4,"IV"},
			{1,"I"},
		};

		public static string FromInt(int n)
		{
			if (n == 0)
			{
				// Zero has no numeral, so a word is returned instead.
				return "Nulla";
			}

			string result = "";

			if (n < 0)
			{
				result = "-";
				n = -n;
			}

			// The keys are sorted here because a Dictionary does not guarantee key order.
			foreach (var v in digitValues.Keys.OrderByDescending(v => v))
			{
				var romanValue = digitValues[v];
				result = Reduce(result, v, romanValue, ref n);
			}

			return result;
		}

		private static string Reduce(string result, int value, string romanValue, ref int n)
		{
			while (n >= value)
			{
				result += romanValue;
				n = n - value;
			}

			return result;
		}
	}
}
