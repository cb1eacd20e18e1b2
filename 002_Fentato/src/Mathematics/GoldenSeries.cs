/*
 * Endless enumerator that starts at the golden ratio and applies x -> 1/x + 1 on each MoveNext,
 * which always returns true; the ratio is that map's fixed point, so values stay near 1.618.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Fentato.Mathematics
{
	public class GoldenSeries : IEnumerator<double>
	{
		// Wikipedia: Ratio between successive Fibonacci numbers
		static readonly double seed = (1f + Math.Sqrt(5)) / 2f;
		double current = seed;

		public double Current => current;

		object IEnumerator.Current => current;

		public void Dispose()
		{

		}

		public bool MoveNext()
		{
			// https://en.wikipedia.org/wiki/Continued_fraction
			current = (1f / (current)) + 1f;

			return true;
		}

		public void Reset()
		{
			current = seed;
		}
	}
}
