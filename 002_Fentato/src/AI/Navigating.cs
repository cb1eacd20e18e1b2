using System.Collections.Generic;

namespace Fentato.AI
{
    /// <summary>
    /// The graph a route finder searches.
    /// </summary>
    public interface Navigating<T>
    {
        /// <summary>
        /// False when no route can join start and end, so the search need not begin.
        /// </summary>
        bool CanNavigate(T start, T end);

        List<T> NeighboursFor(T node);
    }
}
