/*
 * Orders work by descending Priority and breaks ties by ascending Location; priority 5 sorts
 * before priority 2.
 */
using System;
using System.Collections.Generic;

namespace Fentato.Dwergheim.Simulation.Jobs
{
    internal class ByPriority : IComparer<Workable>
    {
        public int Compare(Workable x, Workable y)
        {
            int compare = y.Priority.CompareTo(x.Priority);
            if (compare == 0)
                return x.Location.CompareTo(y.Location);

            return compare;
        }
    }
}
