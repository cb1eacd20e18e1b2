namespace Fentato.AI
{
    /// <summary>
    /// Distances a route finder needs from its nodes.
    /// </summary>
    public interface Estimating<T>
    {
        /// <summary>
        /// The cost of the step between this node and a neighbour; it adds up along a route.
        /// </summary>
        int HeuristicScaledDistanceToNeighbour(T neighbour);

        /// <summary>
        /// A guess at the distance to goal. The finder multiplies it by its heuristic scale to
        /// bring it into the units of the step costs.
        /// </summary>
        int DistanceEstimateTo(T goal);
    }
}
