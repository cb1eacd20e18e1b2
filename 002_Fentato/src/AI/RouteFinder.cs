namespace Fentato.AI
{
    /// <summary>
    /// The search loop of the route finder; the rest of the class is in PathFinder.cs.
    /// </summary>
    public partial class RouteFinder<T>
    {
        /// <summary>
        /// The heuristic scale of the three-argument constructor. Step costs of ten thousand per
        /// unit of estimated distance make this weigh the estimate about 1.7 times a straight step,
        /// so a search heads for the goal before it tries other ways.
        /// </summary>
        public const int DefaultHeuristicScale = 17071;

        /// <summary>
        /// Expands open nodes, cheapest first, until the goal is closed or this frame's budget of
        /// node searches is spent. A found route is the closed list cut down to the chain of
        /// parents from the start to the goal, in that order.
        /// </summary>
        private FindRouteState FindPathSearch(T end, out Route<T> route)
        {
            route = null;

            while (this.NodeSearchCountThisFrame < this.maxNodeSearchesPerUpdate)
            {
                if (this.open.Count == 0)
                {
                    // Nodes dropped from a full open list may have led on.
                    return this.open.HasDropped ? FindRouteState.FoundGoal : FindRouteState.NotFound;
                }

                if (this.closed.Count == this.closedSize)
                {
                    return FindRouteState.FoundGoal;
                }

                RouteNode<T> current = this.open.Pop();
                this.NodeSearchCountThisFrame++;
                this.closed.Add(current);

                if (current.node.Equals(end))
                {
                    this.KeepRouteOnly();
                    route = this.closed;
                    return FindRouteState.FoundRoute;
                }

                this.CalculateSuccessors(current, current.neighbours, end);
            }

            return FindRouteState.Soon;
        }

        /// <summary>
        /// Walks back from the goal, the last closed node, through the latest closed node for each
        /// parent, and removes the nodes off that chain. A parent is always closed before its
        /// child, so the walk only moves towards the start, the first closed node.
        /// </summary>
        private void KeepRouteOnly()
        {
            T wanted = this.closed[this.closed.Count - 1].parentNode;
            for (int i = this.closed.Count - 2; i >= 0; i--)
            {
                if (this.closed[i].node.Equals(wanted))
                {
                    wanted = this.closed[i].parentNode;
                }
                else
                {
                    this.closed.RemoveAt(i);
                }
            }
        }
    }
}
