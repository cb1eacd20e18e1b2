using System.Collections.Generic;

namespace Fentato.AI
{
    public enum FindRouteState
    {
        Idle,
        // Still searching: call again on a later frame.
        Soon,
        FoundRoute,
        // The search used up its closed list before reaching the goal, which lies too far off.
        FoundGoal,
        // No route joins start and goal.
        NotFound
    }

    public class RouteNode<T>
    {
        internal int Priority;
        internal int Gone;
        internal int Heuristic;

        public T node; // Node for which this node describes the search

        internal T parentNode;
        internal List<T> neighbours;
        internal int QueueIndex;

        public override string ToString()
        {
            return "RouteNode: " + node;
        }
    }

    public class Route<T>
    {
        private readonly RouteNode<T>[] innerList;

        public int Count { get { return this.count; } }

        private int count;

        public Route(int maxSize)
        {
            this.innerList = new RouteNode<T>[maxSize];
            for (int i = 0; i < maxSize; i++)
            {
                this.innerList[i] = new RouteNode<T>();
            }
            this.count = 0;
        }

        internal void Clear()
        {
            // Only the count is reset; the stored nodes stay in the array and are overwritten by
            // later Add calls.
            this.count = 0;
        }

        public void Add(RouteNode<T> node)
        {
            // No bounds check: adding more than the maxSize given to the constructor throws
            // IndexOutOfRangeException.
            this.innerList[this.count] = node;
            this.count++;
        }

        internal void RemoveAt(int index)
        {
            // Shifts every later entry down one slot, keeping the order of the rest; the slot at
            // the old end keeps its stale reference.
            for (int i = index + 1, j = index; i < this.count; i++, j++)
            {
                this.innerList[j] = this.innerList[i];
            }
            this.count--;
        }

        public RouteNode<T> this[int index]
        {
            get { return this.innerList[index]; }
            set { this.innerList[index] = value; }
        }
    }

    public partial class RouteFinder<T> : RouteFinding<T> where T : System.IEquatable<T>, Estimating<T>
    {
        private readonly FastPriorityQueue<T> open;
        private readonly Route<T> closed;
        private readonly int openSize;
        private readonly int closedSize;
        private readonly int maxNodeSearchesPerUpdate;
        private readonly int heuristicScale;
        public Navigating<T> Network { get; set; }


        public FindRouteState CurrentState { get; private set; }

        public int NodeSearchCountThisFrame { get; private set; }

        public RouteFinder(int openSize, int closedSize, int maxNodeSearchesPerUpdate)
            : this(openSize, closedSize, maxNodeSearchesPerUpdate, DefaultHeuristicScale)
        {
        }

        public RouteFinder(int openSize, int closedSize, int maxNodeSearchesPerUpdate, int heuristicScale)
        {
            this.maxNodeSearchesPerUpdate = maxNodeSearchesPerUpdate;
            this.openSize = openSize;
            this.closedSize = closedSize;
            this.heuristicScale = heuristicScale;

            this.open = new FastPriorityQueue<T>(openSize);
            this.closed = new Route<T>(closedSize);
        }

        // call this at the beginning of your game loop, or in whatever loop makes sense for your game.
        // it resets a counter tracking how many nodes were searched this frame
        public void NewFrame()
        {
            NodeSearchCountThisFrame = 0;
        }

        public void GoIdle()
        {
            CurrentState = FindRouteState.Idle;
        }

        public FindRouteState FindRoute(T start, T end, int nodeSearchCount, out Route<T> route)
        {
            // Seeds the per-frame counter with work already done elsewhere this frame, so the
            // search budget counts it too.
            NodeSearchCountThisFrame = nodeSearchCount;
            return FindRoute(start, end, out route);
        }

        // Call this method from the update loop, with the exact same input as long as the route is not found.
        // the input parameters are only used on the first call, to initialize. They are subsequently not used until a route is found.
        public FindRouteState FindRoute(T start, T end, out Route<T> route)
        {
            route = null;

            switch (CurrentState)
            {
                case FindRouteState.Idle:
                    CurrentState = StartFindPath(start, end, out route);
                    break;
                case FindRouteState.Soon:
                    CurrentState = FindPathSearch(end, out route);
                    break;
                case FindRouteState.FoundRoute:
                    // The route handed back is the closed list itself, shared with the finder, so
                    // a new search clears it and overwrites its contents.
                    route = closed;
                    break;
                // NotFound and FoundGoal are sticky: later calls return them unchanged until GoIdle
                // resets the state.
                case FindRouteState.NotFound:
                    break;
            }

            return CurrentState;
        }

        private FindRouteState StartFindPath(T start, T end, out Route<T> route)
        {
            route = null;

            // Do some sanity checks

            if (!Network.CanNavigate(start, end))
            {
                return FindRouteState.NotFound;
            }

            // Clear lists

            this.open.Clear();
            this.closed.Clear();

            RouteNode<T> firstStep = new RouteNode<T>
            {
                Gone = 0,
                Heuristic = 1,
            };
            firstStep.Priority = firstStep.Gone + firstStep.Heuristic;
            firstStep.node = start;
            // The start node's parent is set to the goal, so the start node has no parent of its
            // own; code walking parents back from the goal must stop at the start node rather than
            // follow this link.
            firstStep.parentNode = end;
            firstStep.neighbours = Network.NeighboursFor(start);

            this.open.Push(firstStep);

            return FindPathSearch(end, out route);
        }

        private void CalculateSuccessors(RouteNode<T> parentNode, System.Collections.IEnumerable list, T end)
        {
            // Iterate all node's neighbours
            foreach (T testNode in list)
            {
                int gone = parentNode.Gone + testNode.HeuristicScaledDistanceToNeighbour(parentNode.node);

                int foundOpenIndex = open.IndexOf(testNode);

                // A neighbour is only considered again when it is not yet open or this route
                // reaches it more cheaply than the open entry does; ties keep the existing entry.
                if (foundOpenIndex == -1 || open[foundOpenIndex].Gone > gone)
                {
                    int foundClosedIndex = -1;
                    // Linear scan over the closed list, so each successor check costs time in
                    // proportion to the number of nodes already closed.
                    for (int i = 0; i < closed.Count; i++)
                    {
                        // found the node in the closed list
                        if (closed[i].node.Equals(testNode))
                        {
                            foundClosedIndex = i;
                            break;
                        }
                    }

                    // This path to neighbour is better than any previous one. Record it!
                    if (foundClosedIndex == -1 || closed[foundClosedIndex].Gone > gone)
                    {
                        // The estimate is multiplied by heuristicScale so it shares units with the
                        // scaled step distances that make up Gone; a larger scale biases the
                        // search toward the goal over strict shortest paths.
                        int heuristic = testNode.DistanceEstimateTo(end) * this.heuristicScale;

                        var foundFirstChild = new RouteNode<T>
                        {
                            node = testNode,
                            Heuristic = heuristic,
                            parentNode = parentNode.node,
                            Gone = gone,
                        };

                        foundFirstChild.Priority = foundFirstChild.Gone + foundFirstChild.Heuristic;
                        foundFirstChild.neighbours = this.Network.NeighboursFor(testNode);
                        open.Push(foundFirstChild);
                    }
                }
            }
        }
    }
}
