/*
 * Shuffles a list in place by Fisher–Yates. It draws from a given Random, or from one static
 * Random shared by every call to the one-argument overload.
 */
using System;
using System.Collections.Generic;

namespace Fentato.Dwergheim.Shared
{
    public static class Shuffler
    {
        static Random rng = new Random();

        public static void Shuffle<T>(this IList<T> list)
        {
            Shuffle(list, rng);
        }

        public static void Shuffle<T>(this IList<T> list, Random random)
        {
            int n = list.Count;
            while (n > 1)
            {
                n--;
                // Next(n + 1) gives a value from 0 to n inclusive, so an item may stay where it
                // is.
                int k = random.Next(n + 1);
                T value = list[k];
                list[k] = list[n];
                list[n] = value;
            }
        }
    }
}
