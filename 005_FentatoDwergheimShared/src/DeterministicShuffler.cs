/*
 * Shuffles a short list in place from one integer instead of a Random object, so equal bits always
 * give the same order.
 */
using System.Collections.Generic;

namespace Fentato.Dwergheim.Shared
{
    public static class DeterministicShuffler
    {
        public static void ShuffleLengthEightOrShorter<T>(this IList<T> list, int randomBits)
        {
            int n = list.Count;
            while (n > 1)
            {
                // With three items and bits 5, k is 2 and the shift by 2 leaves 1, so the next k
                // is 1. k is used as an index, so the bits must be non-negative.
                int k = randomBits % n;
                n--;
                randomBits >>= n;
                T value = list[k];
                list[k] = list[n];
                list[n] = value;
            }
        }
    }
}
