/*
 * Runs RouteFinder over small text grids to check the shortest route, the failure states, a search
 * spread over frames under a node budget, and the bounded priority queue. Cell gives equality, a
 * fixed step cost and a Manhattan estimate. Grid gives four-way neighbours that skip walls and
 * edges, and AssertIsWalk checks that a route runs from start to end one grid step at a time.
 */
using System;
using System.Collections.Generic;
using Fentato.AI;
using Xunit;

namespace Fentato.Tests
{
    public class RouteFinderTests
    {
        private readonly struct Cell : IEquatable<Cell>, Estimating<Cell>
        {
            public readonly int X, Y;

            public Cell(int x, int y)
            {
                this.X = x;
                this.Y = y;
            }

            public bool Equals(Cell other) => this.X == other.X && this.Y == other.Y;

            /// <summary>
            /// Every neighbour reports the same 10000, so no step is cheaper than another.
            /// </summary>
            public int HeuristicScaledDistanceToNeighbour(Cell neighbour) => 10000;

            public int DistanceEstimateTo(Cell goal) => Math.Abs(goal.X - this.X) + Math.Abs(goal.Y - this.Y);
        }

        /// <summary>
        /// '#' is wall; steps go north, south, east and west.
        /// </summary>
        private class Grid : Navigating<Cell>
        {
            private readonly string[] rows;

            public Grid(params string[] rows)
            {
                this.rows = rows;
            }

            public bool CanNavigate(Cell start, Cell end) => true;

            public List<Cell> NeighboursFor(Cell cell)
            {
                var result = new List<Cell>();
                foreach (var (dx, dy) in new[] { (1, 0), (-1, 0), (0, 1), (0, -1) })
                {
                    int x = cell.X + dx, y = cell.Y + dy;
                    // Bounds are checked against each row's own length, and cells outside the grid
                    // or on '#' are left out.
                    if (y >= 0 && y < this.rows.Length && x >= 0 && x < this.rows[y].Length && this.rows[y][x] != '#')
                    {
                        result.Add(new Cell(x, y));
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Column 3 is wall from row 1 down, and (1, 1), (0, 3) and (1, 3) are walls too. So from
        /// (0, 4) the only way to (4, 4) goes up (2, 3), west to (0, 2), along the top row and down
        /// column 4: 17 cells counting both ends.
        /// </summary>
        private static readonly Grid Walled = new Grid(
            ".....",
            ".###.",
            "...#.",
            "##.#.",
            "...#.");

        private static void AssertIsWalk(Route<Cell> route, Cell start, Cell end)
        {
            Assert.True(route[0].node.Equals(start));
            Assert.True(route[route.Count - 1].node.Equals(end));
            for (int i = 1; i < route.Count; i++)
            {
                var (a, b) = (route[i - 1].node, route[i].node);
                Assert.Equal(1, Math.Abs(a.X - b.X) + Math.Abs(a.Y - b.Y));
            }
        }

        [Fact]
        public void FindsTheShortestWalkAroundWalls()
        {
            var finder = new RouteFinder<Cell>(100, 100, 1000) { Network = Walled };
            var state = finder.FindRoute(new Cell(0, 4), new Cell(4, 4), out var route);

            Assert.Equal(FindRouteState.FoundRoute, state);
            AssertIsWalk(route, new Cell(0, 4), new Cell(4, 4));
            Assert.Equal(17, route.Count);
        }

        [Theory]
        [InlineData(100, FindRouteState.NotFound)]
        [InlineData(3, FindRouteState.FoundGoal)]
        public void FailsWithNoRouteOrWhenItsClosedListRunsOut(int closedSize, FindRouteState expected)
        {
            // The start's region, (0, 0) to (1, 1), is four cells closed off by the wall column
            // and row, so the goal cannot be reached. With a closed list of 3 the expected state
            // is FoundGoal instead of NotFound. Either way no route is given, and asking again
            // gives the same state.
            var boxedIn = new Grid(
                "..#..",
                "..#..",
                "###..");
            var finder = new RouteFinder<Cell>(100, closedSize, 1000) { Network = boxedIn };

            Assert.Equal(expected, finder.FindRoute(new Cell(0, 0), new Cell(4, 0), out var route));
            Assert.Null(route);
            Assert.Equal(expected, finder.FindRoute(new Cell(0, 0), new Cell(4, 0), out _));
        }

        [Fact]
        public void SpreadsTheSearchOverFramesAndResumesWhereItStopped()
        {
            // The budget is 4 nodes a frame. The first call spends it and returns Soon, and a
            // second call that frame adds nothing. After NewFrame, passing 3 as work already done
            // leaves room for one node, so the count again reaches 4.
            var finder = new RouteFinder<Cell>(100, 100, 4) { Network = Walled };
            var (start, end) = (new Cell(0, 4), new Cell(4, 4));

            Assert.Equal(FindRouteState.Soon, finder.FindRoute(start, end, out _));
            Assert.Equal(4, finder.NodeSearchCountThisFrame);
            // With this frame's budget spent, another call does no work.
            Assert.Equal(FindRouteState.Soon, finder.FindRoute(start, end, out _));
            Assert.Equal(4, finder.NodeSearchCountThisFrame);
            // Work counted elsewhere this frame leaves less for the search.
            finder.NewFrame();
            finder.FindRoute(start, end, 3, out _);
            Assert.Equal(4, finder.NodeSearchCountThisFrame);

            int frames = 0;
            Route<Cell> route;
            do
            {
                finder.NewFrame();
                frames++;
            }
            while (finder.FindRoute(start, end, out route) == FindRouteState.Soon);

            Assert.InRange(frames, 2, 20);
            AssertIsWalk(route, start, end);
            Assert.Equal(17, route.Count);

            // After GoIdle, a request for a new pair is not answered at once but returns Soon.
            finder.GoIdle();
            finder.NewFrame();
            Assert.Equal(FindRouteState.Soon, finder.FindRoute(end, new Cell(0, 0), out _));
        }

        [Fact]
        public void PriorityQueuePopsTheLowestPriorityFirst()
        {
            // The capacity is 8 and there are nine pushes. The ninth, priority 2, is dropped even
            // though 9 is larger, so HasDropped is set and the rest pop in rising order with both
            // 3s kept.
            var queue = new FastPriorityQueue<Cell>(8);
            foreach (int priority in new[] { 5, 1, 7, 3, 3, 9, 0, 4, 2 })
            {
                queue.Push(new RouteNode<Cell> { node = new Cell(priority, 0), Priority = priority });
            }

            Assert.True(queue.HasDropped);
            Assert.Equal(-1, queue.IndexOf(new Cell(2, 0)));
            var popped = new List<int>();
            while (queue.Count > 0)
            {
                popped.Add(queue.Pop().Priority);
            }

            Assert.Equal(new[] { 0, 1, 3, 3, 4, 5, 7, 9 }, popped);
        }
    }
}
