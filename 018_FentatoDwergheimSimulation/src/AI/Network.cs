/*
 * Keeps one flag byte per cell of a width × height × depth grid, recording whether the cell can be
 * walked across, left upwards or downwards, flown through or swum in, plus visibility,
 * water-source and hidden markers. UpdateNode derives a cell's navigation bits from the ground's
 * terrain and fluid state, and UpdateNodeVisibility then marks a cell visible when it or any
 * surrounding cell carries a navigation bit. GenerateNetwork runs both passes over the whole grid;
 * UpdateForChangedLocations runs them only around changed cells. The neighbour queries read these
 * bytes directly and reach adjacent cells by index arithmetic (±1 for x, ±Width for y,
 * ±Width·Height for z), so flags must be current before they are queried.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation.AI
{
    // Connected network of up (transition to second level up), down (transition to second level down), and cardinal E, W, N, S movement options.
    // i.e. we can traverse from one node up or down if each node supports up or down traversal respectively in a Z 2 block network.  And we can traverse cardinal movement between nodes by checking if cardinal movement is supported for each node.
    // We can quickly search around if some end travel point is supported or not based on the supports
    // These are _only_ navigable regions--not inherently connected to anything, it merely represents the options underlying any given node
    internal class Network
    {
        /// <summary>
        /// One bit per property, one byte per cell; IsNavigable, IsUpNavigable, IsDownNavigable and
        /// IsCovering below test these bits with literal masks, so moving a bit here means changing
        /// those masks too.
        /// </summary>
        [Flags]
        private enum Flags : byte
        {
            None = 0,
            Navigable = 1 << 0,
            UpNavigable = 1 << 1,       // surface--transition to second level up (e.g. sunken hallway or cavern)
            DownNavigable = 1 << 2,     // solid rock underfoot--transition to second level down (e.g. cave system or trap door)
            FlightNavigable = 1 << 3,   // no ground underfoot--can traverse this as open space if flying
            /// <summary>
            /// A cell with this bit fails IsNavigable, IsUpNavigable and IsDownNavigable, because
            /// each of those masks also requires this bit to be clear.
            /// </summary>
            SwimNavigable = 1 << 4,     // fluid--can swim in this space
            /// <summary>
            /// Set only by UpdateNodeVisibility and wiped whenever UpdateNode rewrites the cell.
            /// </summary>
            Visible = 1 << 5,
            WaterSource = 1 << 6,
            /// <summary>
            /// UpdateNode gives unrevealed terrain this bit alone, and UpdateNodeVisibility never
            /// marks such a cell visible.
            /// </summary>
            HiddenCavern = 1 << 7,

            /// <summary>
            /// Used with Is, which is true when any one of these bits is set, not when all are.
            /// </summary>
            AllNavigable = Navigable | UpNavigable | DownNavigable | FlightNavigable | SwimNavigable
        }

        private readonly Size size;
        /// <summary>
        /// The neighbour code treats x as varying fastest, then y, then z: index ± 1 is west/east,
        /// index ± Width is north/south and index ± Width·Height is below/above. Example: in a 10 ×
        /// 8 × 4 grid the cell above is at index + 80.
        /// </summary>
        private readonly byte[] network;
        /// <summary>
        /// Matches the 27 entries of directions: every combination of -1, 0 and 1 on each axis, the
        /// cell's own position included.
        /// </summary>
        private const int AllNeighboursCount = 27;

        /// <summary>
        /// The (0,0,0) entry makes a cell one of its own neighbours, which both
        /// UpdateNodeVisibility and UpdateForChangedLocations depend on.
        /// </summary>
        private readonly Location[] directions = {
            new Location(-1, -1, 0), new Location(0, -1, 0), new Location(1, -1, 0),
            new Location(-1, 0, 0), new Location(0, 0, 0), new Location(1, 0, 0),
            new Location(-1, 1, 0), new Location(0, 1, 0), new Location(1, 1, 0),
            new Location(-1, -1, -1), new Location(0, -1, -1), new Location(1, -1, -1),
            new Location(-1, 0, -1), new Location(0, 0, -1), new Location(1, 0, -1),
            new Location(-1, 1, -1), new Location(0, 1, -1), new Location(1, 1, -1),
            new Location(-1, -1, 1), new Location(0, -1, 1), new Location(1, -1, 1),
            new Location(-1, 0, 1), new Location(0, 0, 1), new Location(1, 0, 1),
            new Location(-1, 1, 1), new Location(0, 1, 1), new Location(1, 1, 1)
        };

        /// <summary>
        /// Scratch buffer that AllNeighboursOf overwrites and returns on every call, so each result
        /// must be fully read before AllNeighboursOf runs again.
        /// </summary>
        private readonly Location[] allNeighbours = new Location[AllNeighboursCount];

        /// <summary>
        /// Every byte starts at zero, so nothing is navigable or visible until GenerateNetwork or
        /// UpdateForChangedLocations has run.
        /// </summary>
        internal Network(Size size)
        {
            this.size = size;
            network = new byte[size.Width * size.Height * size.Depth];
        }

        // This is for _full_ network updates--that requires going through the entire network and verifying and updating all of the nodes, so this should be _rare_
        [SuppressMessage("ReSharper", "LoopCanBeConvertedToQuery")] // because this is a performance-heavy sequence
        internal void GenerateNetwork(NavigationFlagging ground)
        {
            // First pass rebuilds every cell's navigation bits, which also clears Visible
            // everywhere.
            for (var z = 0; z < size.Depth; z++)
            {
                for (var y = 0; y < size.Height; y++)
                {
                    for (var x = 0; x < size.Width; x++)
                    {
                        UpdateNode(new Location(x, y, z), ground);
                    }
                }
            }

            // Runs only after the first pass has finished, because a cell's visibility depends on
            // the new flags of neighbours that come later in iteration order.
            for (var z = 0; z < size.Depth; z++)
            {
                for (var y = 0; y < size.Height; y++)
                {
                    for (var x = 0; x < size.Width; x++)
                    {
                        UpdateNodeVisibility(new Location(x, y, z));
                    }
                }
            }
        }

        /// <summary>
        /// Toggles only the WaterSource bit and leaves the cell's other flags alone; a later
        /// UpdateNode of the same cell recomputes the bit from the ground and can overwrite this.
        /// Locations are not bounds-checked here.
        /// </summary>
        internal void SetNodesAsWaterSources(IEnumerable<Location> locations)
        {
            foreach (var location in locations)
            {
                var index = location.IndexIn(size);
                network[index] |= (byte)Flags.WaterSource;
            }
        }

        /// <summary>
        /// After clearing the bit, IsWaterSource can still be true for a cell through the
        /// open-space-over-fluid rule in IsUncoveredDeepWaterBelow.
        /// </summary>
        internal void UnsetNodesAsWaterSources(IEnumerable<Location> locations)
        {
            foreach (var location in locations)
            {
                var index = location.IndexIn(size);
                network[index] &= (byte)~Flags.WaterSource;
            }
        }

        // This is for _partial_ network update--only update the neighbors of changed locations, as well as visibility for all neighbors of nodes with updated neighbors since that's a 2nd level neighbors check.  This is relatively fast compared to doing a whole network update at once, so this should be done en masse as changes occur
        internal void UpdateForChangedLocations(IEnumerable<Location> changedLocations, NavigationFlagging ground)
        {
            // Every changed cell is rewritten before any visibility is examined, so the pass below
            // sees the new flags of all changed cells rather than a mix of old and new.
            foreach (var changedLocation in changedLocations)
            {
                UpdateNode(changedLocation, ground);
            }

            // A set, so a cell bordering several changed cells is re-evaluated once. Because
            // directions includes (0,0,0), each changed cell is a candidate too, and UpdateNode
            // has just cleared its Visible bit.
            var neighbourLocationsForVisibility = new HashSet<Location>();
            foreach (var changedLocation in changedLocations)
            {
                var allNeighbours = AllNeighboursOf(changedLocation);
                foreach (var neighbourLocation in allNeighbours)
                {
                    // Neighbours that are already visible are skipped, so this pass can add
                    // visibility to a neighbour but never remove it.
                    if (neighbourLocation.IsWithin(size) && !IsVisible(neighbourLocation))
                    {
                        neighbourLocationsForVisibility.Add(neighbourLocation);
                    }
                }
            }

            foreach (var neighbourLocation in neighbourLocationsForVisibility)
            {
                UpdateNodeVisibility(neighbourLocation);
            }
        }

        /// <summary>
        /// Out-of-grid locations are simply not navigable; a cell flagged both Navigable and
        /// SwimNavigable is also rejected.
        /// </summary>
        internal bool IsNavigable(Location location)
        {
            return location.IsWithin(size) && IsNavigable(NodeAt(location));
        }

        /// <summary>
        /// True for a cell with the WaterSource bit, or for an open-space cell directly over fluid;
        /// always false outside the grid.
        /// </summary>
        internal bool IsWaterSource(Location location)
        {
            return location.IsWithin(size) && (Is(NodeAt(location), Flags.WaterSource) || IsUncoveredDeepWaterBelow(location));
        }

        /// <summary>
        /// Out-of-grid locations never cover, so asking about the cell above a top-layer location
        /// returns false.
        /// </summary>
        internal bool IsCovering(Location location)
        {
            return location.IsWithin(size) && IsCovering(NodeAt(location));
        }

        /// <summary>
        /// Direct one-step moves only. The location itself is indexed without a bounds check, so it
        /// must lie inside the grid.
        /// </summary>
        internal List<Location> NeighboursFor(Location location)
        {
            var neighbours = new List<Location>();

            var index = location.IndexIn(size);
            var node = network[index];

            // Going up needs UpNavigable here and DownNavigable on the cell above; the Z test
            // keeps index + Width·Height inside the array.
            if (IsUpNavigable(node) && location.Z + 1 < size.Depth)
            {
                var aboveNode = network[index + (size.Width * size.Height)];
                if (IsDownNavigable(aboveNode))
                {
                    neighbours.Add(location.Above());
                }
            }
            // Mirror of the upward case: DownNavigable here and UpNavigable on the cell below.
            if (IsDownNavigable(node) && location.Z - 1 >= 0)
            {
                var belowNode = network[index - (size.Width * size.Height)];
                if (IsUpNavigable(belowNode))
                {
                    neighbours.Add(location.Below());
                }
            }
            // Cardinal moves are offered only from a walkable cell. A SwimNavigable cell gets an
            // empty list, because this check and both vertical checks require that bit clear.
            if (IsNavigable(node))
            {
                // Despite the names, AddHorizontalNeighbours adds west/east (x) and
                // AddVerticalNeighbours adds north/south (y), both within this layer.
                AddHorizontalNeighbours(location, neighbours, index);
                AddVerticalNeighbours(location, neighbours, index);
            }

            return neighbours;
        }

        /// <summary>
        /// Beyond the direct moves, adds cells two steps away through a walkable intermediate: the
        /// four cardinals of the layer above or below, and the four diagonals of this layer. A
        /// diagonal is added when it and either orthogonal cell between it and the origin are
        /// walkable. The origin is never in the result, and no cell appears twice.
        /// </summary>
        internal List<Location> AllNeighboursFor(Location location)
        {
            var neighbours = new List<Location>();

            var index = location.IndexIn(size);
            var node = network[index];

            // After a climb, the cell above also contributes its four same-layer cells when it is
            // itself walkable, so targets reached by a climb plus one cardinal step are included.
            if (IsUpNavigable(node) && location.Z + 1 < size.Depth)
            {
                var aboveIndex = index + (size.Width * size.Height);
                var aboveNode = network[aboveIndex];
                if (IsDownNavigable(aboveNode))
                {
                    neighbours.Add(location.Above());
                    if (IsNavigable(aboveNode))
                    {
                        AddVerticalNeighbours(location.Above(), neighbours, aboveIndex);
                        AddHorizontalNeighbours(location.Above(), neighbours, aboveIndex);
                    }
                }
            }
            if (IsDownNavigable(node) && location.Z - 1 >= 0)
            {
                var belowIndex = index - (size.Width * size.Height);
                var belowNode = network[belowIndex];
                if (IsUpNavigable(belowNode))
                {
                    neighbours.Add(location.Below());
                    if (IsNavigable(belowNode))
                    {
                        AddVerticalNeighbours(location.Below(), neighbours, belowIndex);
                        AddHorizontalNeighbours(location.Below(), neighbours, belowIndex);
                    }
                }
            }
            if (IsNavigable(node))
            {
                // North and south are handled first; each adds the intermediate cell and then that
                // cell's west and east cells, which are the four diagonals.
                if (location.Y - 1 >= 0)
                {
                    var northIndex = index - size.Width;
                    var northNode = network[northIndex];
                    if (IsNavigable(northNode))
                    {
                        neighbours.Add(location.North());
                        AddHorizontalNeighbours(location.North(), neighbours, northIndex);
                    }
                }
                if (location.Y + 1 < size.Height)
                {
                    var southIndex = index + size.Width;
                    var southNode = network[southIndex];
                    if (IsNavigable(southNode))
                    {
                        neighbours.Add(location.South());
                        AddHorizontalNeighbours(location.South(), neighbours, southIndex);
                    }
                }
                if (location.X - 1 >= 0)
                {
                    var westIndex = index - 1;
                    var westNode = network[westIndex];
                    if (IsNavigable(westNode))
                    {
                        var westLocation = location.West();
                        neighbours.Add(westLocation);

                        // The diagonal may already have come in through north or south. Example:
                        // with north and west both walkable, north-west was added with north, and
                        // this Contains check skips it.
                        if (westLocation.Y - 1 >= 0 && !neighbours.Contains(westLocation.North()))
                        {
                            var northWestNode = network[westIndex - size.Width];
                            if (IsNavigable(northWestNode))
                            {
                                neighbours.Add(westLocation.North());
                            }
                        }

                        if (westLocation.Y + 1 < size.Height && !neighbours.Contains(westLocation.South()))
                        {
                            var southWestNode = network[westIndex + size.Width];
                            if (IsNavigable(southWestNode))
                            {
                                neighbours.Add(westLocation.South());
                            }
                        }
                    }
                }
                if (location.X + 1 < size.Width)
                {
                    var eastIndex = index + 1;
                    var eastNode = network[eastIndex];
                    if (IsNavigable(eastNode))
                    {
                        var eastLocation = location.East();
                        neighbours.Add(eastLocation);

                        if (eastLocation.Y - 1 >= 0 && !neighbours.Contains(eastLocation.North()))
                        {
                            var northEastNode = network[eastIndex - size.Width];
                            if (IsNavigable(northEastNode))
                            {
                                neighbours.Add(eastLocation.North());
                            }
                        }

                        if (eastLocation.Y + 1 < size.Height && !neighbours.Contains(eastLocation.South()))
                        {
                            var southEastNode = network[eastIndex + size.Width];
                            if (IsNavigable(southEastNode))
                            {
                                neighbours.Add(eastLocation.South());
                            }
                        }
                    }
                }
            }

            return neighbours;
        }

        /// <summary>
        /// Adds location's west and east cells when they are walkable. index must be location's own
        /// array index. Location's own flags are not checked here.
        /// </summary>
        private void AddHorizontalNeighbours(Location location, List<Location> neighbours, int index)
        {
            if (location.X - 1 >= 0)
            {
                var westNode = network[index - 1];
                if (IsNavigable(westNode))
                {
                    neighbours.Add(location.West());
                }
            }
            if (location.X + 1 < size.Width)
            {
                var eastNode = network[index + 1];
                if (IsNavigable(eastNode))
                {
                    neighbours.Add(location.East());
                }
            }
        }

        /// <summary>
        /// Same as AddHorizontalNeighbours along y: north is index − Width and south is index +
        /// Width.
        /// </summary>
        private void AddVerticalNeighbours(Location location, List<Location> neighbours, int index)
        {
            if (location.Y - 1 >= 0)
            {
                var northNode = network[index - size.Width];
                if (IsNavigable(northNode))
                {
                    neighbours.Add(location.North());
                }
            }
            if (location.Y + 1 < size.Height)
            {
                var southNode = network[index + size.Width];
                if (IsNavigable(southNode))
                {
                    neighbours.Add(location.South());
                }
            }
        }
        /// <summary>
        /// Judges the move by Z alone: any higher target counts as a step up, any lower one as a
        /// step down, and a same-layer target needs both cells walkable. Adjacency and grid bounds
        /// are not checked, so callers must supply neighbouring in-grid cells.
        /// </summary>
        internal bool CanTraverseOneSpace(Location from, Location to)
        {
            var fromNode = NodeAt(from);
            var toNode = NodeAt(to);

            if (to.Z > from.Z)  // Z is vertical, so only check if we can transition Up
            {
                return IsUpNavigable(fromNode) && IsDownNavigable(toNode);
            }

            if (to.Z < from.Z)  // Z is vertical, so only check if we can transition Down
            {
                return IsDownNavigable(fromNode) && IsUpNavigable(toNode);
            }

            return IsNavigable(fromNode) && IsNavigable(toNode);
        }

        // Find above/below and N/E/S/W locations adjacent to the input location, and that are reachable i.e. navigable
        internal List<Location> FindAccessibleLocationsAdjacentTo(Location location)
        {
            // Unlike NeighboursFor, the starting cell's own flags are never read; only the target
            // is tested (DownNavigable above, UpNavigable below, walkable for cardinals), so this
            // also works from a cell that cannot itself be walked.
            var neighbours = new List<Location>();

            var index = location.IndexIn(size);

            if (location.Z + 1 < size.Depth)
            {
                var aboveNode = network[index + (size.Width * size.Height)];
                if (IsDownNavigable(aboveNode))
                {
                    neighbours.Add(location.Above());
                }
            }
            if (location.Z - 1 >= 0)
            {
                var belowNode = network[index - (size.Width * size.Height)];
                if (IsUpNavigable(belowNode))
                {
                    neighbours.Add(location.Below());
                }
            }
            if (location.Y - 1 >= 0)
            {
                var northNode = network[index - size.Width];
                if (IsNavigable(northNode))
                {
                    neighbours.Add(location.North());
                }
            }
            if (location.Y + 1 < size.Height)
            {
                var southNode = network[index + size.Width];
                if (IsNavigable(southNode))
                {
                    neighbours.Add(location.South());
                }
            }
            if (location.X - 1 >= 0)
            {
                var westNode = network[index - 1];
                if (IsNavigable(westNode))
                {
                    neighbours.Add(location.West());
                }
            }
            if (location.X + 1 < size.Width)
            {
                var eastNode = network[index + 1];
                if (IsNavigable(eastNode))
                {
                    neighbours.Add(location.East());
                }
            }

            return neighbours;
        }

        /// <summary>
        /// Tests only the Visible bit and, unlike the other location queries, has no bounds check,
        /// so the location must lie inside the grid.
        /// </summary>
        internal bool IsVisible(Location location)
        {
            return (NodeAt(location) & (byte)Flags.Visible) == (byte)Flags.Visible;
        }

        // Update the location for any changes to ground / creature / furniture.
        private void UpdateNode(Location location, NavigationFlagging ground)
        {
            var terrain = ground.TerrainFlagsAt(location);
            var index = location.IndexIn(size);

            bool isFluid, hasWaterSource;
            ground.GetFluidStatus(location, out isFluid, out hasWaterSource);

            // The reset drops every earlier flag, Visible included, so the cell's visibility has
            // to be recomputed after this call.
            network[index] = 0;     // reset
            // Unrevealed terrain goes to the else branch and keeps only HiddenCavern, with no
            // navigation or water-source bits.
            if ((terrain & TerrainFlags.IsUnrevealed) == 0)
            {
                // Handle fluid
                if (isFluid)
                {
                    // Fluid takes precedence: the horizontal, up and down terrain flags are
                    // ignored for this cell.
                    network[index] |= (byte)Flags.SwimNavigable;
                }
                else
                {
                    // Handle horizontal navigable
                    if ((terrain & TerrainFlags.IsHorizontallyNavigable) == TerrainFlags.IsHorizontallyNavigable)
                    {
                        // Plain assignment sets the same bits an OR would, because the byte was
                        // just reset to zero.
                        network[index] = (byte)(Flags.FlightNavigable | Flags.Navigable);
                    }

                    // Handle up navigable
                    if ((terrain & TerrainFlags.IsUpwardsNavigable) == TerrainFlags.IsUpwardsNavigable)
                    {
                        network[index] |= (byte)(Flags.UpNavigable | Flags.FlightNavigable);
                    }

                    // Handle down navigable
                    if ((terrain & TerrainFlags.IsDownwardsNavigable) == TerrainFlags.IsDownwardsNavigable)
                    {
                        network[index] |= (byte)(Flags.DownNavigable | Flags.FlightNavigable);
                    }

                    // Handle flight
                    if (terrain == TerrainFlags.IsOpenSpace)
                    {
                        // The test above compares the whole terrain value, so IsOpenSpace combined
                        // with any other terrain flag does not reach this line.
                        network[index] |= (byte)Flags.FlightNavigable;
                    }
                }

                // Handle water source
                if (hasWaterSource)
                {
                    // Applies to fluid and non-fluid cells alike.
                    network[index] |= (byte)Flags.WaterSource;
                }
            }
            else
            {
                network[index] = (byte)Flags.HiddenCavern;
            }
        }

        /// <summary>
        /// Only ever sets Visible, never clears it; clearing is left to UpdateNode. It stops at the
        /// first neighbour that qualifies.
        /// </summary>
        private void UpdateNodeVisibility(Location location)
        {
            var node = NodeAt(location);

            // Hidden cells stay invisible even when next to open ground.
            if (Is(node, Flags.HiddenCavern))
            {
                return;
            }

            // Can we see it?  We do this here because it requires checking multiple neighbors' flags on single location check
            var neighbours = AllNeighboursOf(location);
            foreach (var neighbour in neighbours)
            {
                if (neighbour.IsWithin(size))
                {
                    var neighbourNode = NodeAt(neighbour);
                    // A single navigation bit is enough, so flyable-only or swimmable-only cells
                    // also reveal their neighbours. Because (0,0,0) is in directions, a navigable
                    // cell reveals itself.
                    if (Is(neighbourNode, Flags.AllNavigable))
                    {
                        var index = location.IndexIn(size);
                        network[index] |= (byte)Flags.Visible;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// No bounds check of its own.
        /// </summary>
        private byte NodeAt(Location location)
        {
            return network[location.IndexIn(size)];
        }

        /// <summary>
        /// The location itself is not bounds-checked here; IsWaterSource tests it before calling.
        /// </summary>
        private bool IsUncoveredDeepWaterBelow(Location location)
        {
            var below = location.Below();
            // Mask 25 is Navigable | FlightNavigable | SwimNavigable (1 + 8 + 16); of those three,
            // only FlightNavigable may be set, meaning open space that is neither walkable nor
            // fluid. Example: node 8 over a swimmable cell gives true; node 9 (also walkable)
            // gives false.
            return (NodeAt(location) & 25) == (byte)Flags.FlightNavigable && below.IsWithin(size) && Is(NodeAt(below), Flags.SwimNavigable);
        }

        /// <summary>
        /// The returned cells may lie outside the grid (e.g. z = -1 for a bottom-layer cell), so
        /// callers filter them with IsWithin.
        /// </summary>
        private Location[] AllNeighboursOf(Location location)
        {
            for (var i = 0; i < directions.Length; i++)
            {
                allNeighbours[i] = location + directions[i];
            }

            return allNeighbours;
        }

        // navigable (1) and not swimmable (16)
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private bool IsNavigable(byte node)
        {
            // Example: node 9 (Navigable | FlightNavigable) gives 9 & 17 = 1, true; node 17 gives
            // 17, false.
            return (node & 0b00010001) == 1;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private bool IsDownNavigable(byte node)
        {
            // The mask keeps DownNavigable and SwimNavigable, so DownNavigable without fluid is
            // required: 4 and 12 pass, 20 fails.
            return (node & 0b00010100) == (byte)Flags.DownNavigable;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private bool IsUpNavigable(byte node)
        {
            // Same pattern with UpNavigable: 2 and 10 pass, 18 fails.
            return (node & 0b00010010) == (byte)Flags.UpNavigable;
        }

        private bool IsCovering(byte node)
        {
            // Covering means either exactly the Visible bit alone (value 32), or Navigable set
            // with DownNavigable clear. Example: 9 covers; 13 (also DownNavigable) does not; 40
            // (Visible | FlightNavigable) does not.
            return node == (byte)Flags.Visible || (node & 0b00000101) == (byte)Flags.Navigable;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private bool Is(byte node, Flags flags)
        {
            // True when any bit of flags is present, so a combined mask such as AllNavigable gives
            // an any-of test.
            return (node & (byte)flags) != 0;
        }
    }
}
