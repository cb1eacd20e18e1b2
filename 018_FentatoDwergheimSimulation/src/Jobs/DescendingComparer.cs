/*
 * Reverses the default ordering by swapping the arguments, so 3 sorts before 1.
 */
using System.Collections.Generic;

namespace Fentato.Dwergheim.Simulation.Jobs
{
    internal class DescendingComparer<T> : IComparer<T>
    {
        public int Compare(T x, T y)
        {
            return Comparer<T>.Default.Compare(y, x);
        }
    }
}
