using System.Collections.Generic;

namespace Fentato.AI
{
    public enum FindPathState
    {
        Idle,
        FindingRoute,
        FoundRoute,
        NoRoute
    }

    public class PathFinderNode<T>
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
            return "PathFinderNode: " + node;
        }
    }

    public class PathFinderRoute<T>
    {
        private readonly PathFinderNode<T>[] innerList;

        public int Count { get { return this.count; } }

        private int count;

        internal PathFinderRoute(int maxSize)
        {
            this.innerList = new PathFinderNode<T>[maxSize];
            for (int i = 0; i < maxSize; i++)
            {
                this.innerList[i] = new PathFinderNode<T>();
            }
            this.count = 0;
        }

        internal void Clear()
        {
            // Only the count is reset; the stored nodes stay in the array and are overwritten by
            // later Add calls.
            this.count = 0;
        }

        internal void Add(PathFinderNode<T> node)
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

        public PathFinderNode<T> this[int index]
        {
            get { return this.innerList[index]; }
            set { this.innerList[index] = value; }
        }
    }

    public partial class PathFinder<T> where T : System.IEquatable<T>, Estimating<T>
    {
        private readonly FastPriorityQueue<T> open;
        private readonly PathFinderRoute<T> closed;
        private readonly int openSize;
        private readonly int closedSize;
        private readonly int maxNodeSearchesPerUpdate;
        private readonly int heuristicScale;
        public Navigating<T> Network;


        public FindPathState CurrentState { get; private set; }

        public int NodeSearchCountThisFrame { get; private set; }

        public PathFinder(int openSize, int closedSize, int maxNodeSearchesPerUpdate, int heuristicScale)
        {
            this.maxNodeSearchesPerUpdate = maxNodeSearchesPerUpdate;
            this.openSize = openSize;
            this.closedSize = closedSize;
            this.heuristicScale = heuristicScale;

            this.open = new FastPriorityQueue<T>(openSize);
            this.closed = new PathFinderRoute<T>(closedSize);
        }

        // call this at the beginning of your game loop, or in whatever loop makes sense for your game.
        // it resets a counter tracking how many nodes were searched this frame
        public void NewFrame()
        {
            NodeSearchCountThisFrame = 0;
        }

        public void GoIdle()
        {
            CurrentState = FindPathState.Idle;
        }

        public FindPathState FindPath(T start, T end, int nodeSearchCount, out PathFinderRoute<T> route)
        {
            // Seeds the per-frame counter with work already done elsewhere this frame, so the
            // search budget counts it too.
            NodeSearchCountThisFrame = nodeSearchCount;
            return FindPath(start, end, out route);
        }

        // Call this method from the update loop, with the exact same input as long as the route is not found.
        // the input parameters are only used on the first call, to initialize. They are subsequently not used until a route is found.
        public FindPathState FindPath(T start, T end, out PathFinderRoute<T> route)
        {
            route = null;

            switch (CurrentState)
            {
                case FindPathState.Idle:
                    CurrentState = StartFindPath(start, end, out route);
                    break;
                case FindPathState.FindingRoute:
                    CurrentState = FindPathSearch(end, out route);
                    break;
                case FindPathState.FoundRoute:
                    // The route handed back is the closed list itself, shared with the finder, so
                    // a new search clears it and overwrites its contents.
                    route = closed;
                    break;
                // NoRoute is sticky: later calls return it unchanged until GoIdle resets the
                // state.
                case FindPathState.NoRoute:
                    break;
            }

            return CurrentState;
        }

        private FindPathState StartFindPath(T start, T end, out PathFinderRoute<T> route)
        {
            route = null;

            // Do some sanity checks

            if (!Network.CanNavigate(start, end))
            {
                return FindPathState.NoRoute;
            }

            // Clear lists

            this.open.Clear();
            this.closed.Clear();

            PathFinderNode<T> firstStep = new PathFinderNode<T>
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

        private void CalculateSuccessors(PathFinderNode<T> parentNode, System.Collections.IEnumerable list, T end)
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

                        var foundFirstChild = new PathFinderNode<T>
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
