/*
 * Builds one connected patch of traversable cells inside a block. A flood fill follows the
 * network's neighbour relation from a start cell, stays within the block's bounds, and collects
 * the cells, the item locations among them, their centroid and the water/cover flags. The
 * constructor then scans the block's six faces and records each run of cells that can step out of
 * the block as a packed 64-bit connection, and only after that registers the region with the
 * network. The two distance methods let regions serve as route-finding nodes, while Neighbours,
 * Segment and IsInvalid hold state that other code maintains.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.AI;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation.AI
{
    internal class Region : IEquatable<Region>, Estimating<Region>
    {
        [Flags]
        private enum Flags : byte
        {
            None = 0,
            HasWaterSource = 1 << 0,
            HasCovered = 1 << 1,
            IsInvalid = 1 << 2
        }

        /// <summary>
        /// Equality and hashing read the first cell this set enumerates, so the set should not
        /// change while the region sits in a hash-based collection.
        /// </summary>
        internal readonly HashSet<Location> Locations;
        /// <summary>
        /// The same list object the flood fill produced; after construction it is kept current
        /// through AddItemLocation and RemoveItemLocation.
        /// </summary>
        internal readonly List<Location> ItemLocations;
        internal readonly Connections Connections;
        internal readonly HashSet<Region> Neighbours;
        internal readonly Location Centroid;
        internal Segment Segment;

        /// <summary>
        /// The flood fill sets HasWaterSource and HasCovered; IsInvalid is set when the region is
        /// retired.
        /// </summary>
        private Flags flags;

        internal bool HasWaterSource
        {
            get => IsFlagSet(Flags.HasWaterSource);
            set => SetFlag(Flags.HasWaterSource, value);
        }

        internal bool HasCovered
        {
            get => IsFlagSet(Flags.HasCovered);
            private set => SetFlag(Flags.HasCovered, value);
        }

        /// <summary>
        /// Depends only on the Neighbours set, which this class never fills itself.
        /// </summary>
        internal bool IsIsolated => Neighbours.Count == 0;

        internal bool IsInvalid
        {
            get => IsFlagSet(Flags.IsInvalid);
            set => SetFlag(Flags.IsInvalid, value);
        }

        private bool IsFlagSet(Flags flag)
        {
            return (flags & flag) == flag;
        }

        private void SetFlag(Flags flag, bool set)
        {
            if (set)
            {
                flags |= flag;
            }
            else
            {
                // Clears just this bit; the casts are needed because ~ applied to a byte yields an
                // int.
                flags = (Flags)((byte)flags & ~((byte)flag));
            }
        }

        /// <summary>
        /// Shared empty placeholder with no cells, no connections and Segment.Null;
        /// RegionBlock.RegionContaining returns it when no region matches.
        /// </summary>
        internal static Region Null = new Region();

        internal Region() : this(new HashSet<Location>(), new List<Location>(), 0, Location.Zero, new Connections(), new HashSet<Region>(), Segment.Null)
        {
        }

        /// <summary>
        /// The flood fill runs in the chained constructor before this body, so Locations is
        /// complete when the face scans test membership. network.Add comes last, so the network
        /// receives the region only after its connections are recorded.
        /// </summary>
        internal Region(Location location, Location min, Size size, NavigableNetwork network, ICollection<Location> allItemLocations)
            : this(location, new FloodFiller(min, size, network, allItemLocations), new Connections(), new HashSet<Region>(), Segment.Null)
        {
            // y = 0
            AddConnections(min, new Size(size.Width, 1, size.Depth), new Location(0, -1, 0), ConnectionDirection.East, network, true);

            // y = height - 1
            AddConnections(new Location(min.X, min.Y + size.Height - 1, min.Z), new Size(size.Width, 1, size.Depth), new Location(0, 1, 0), ConnectionDirection.East, network, false);

            // x = width - 1
            AddConnections(new Location(min.X + size.Width - 1, min.Y, min.Z), new Size(1, size.Height, size.Depth), new Location(1, 0, 0), ConnectionDirection.South, network, true);

            // x = 0
            AddConnections(min, new Size(1, size.Height, size.Depth), new Location(-1, 0, 0), ConnectionDirection.South, network, false);

            // z = depth - 1
            AddConnections(new Location(min.X, min.Y, min.Z + size.Depth - 1), new Size(size.Width, size.Height, 1), new Location(0, 0, 1), ConnectionDirection.Above, network, true);

            // z = 0
            AddConnections(min, new Size(size.Width, size.Height, 1), new Location(0, 0, -1), ConnectionDirection.Above, network, false);

            network.Add(this);
        }

        /// <summary>
        /// The step used to walk along a face, keyed by the direction stored in each connection:
        /// East walks along x, South along y, and Above also along x across a top or bottom face.
        /// </summary>
        private static readonly Dictionary<ConnectionDirection, Location> connectionMoves = new Dictionary<ConnectionDirection, Location>
            {
                { ConnectionDirection.East, new Location(1, 0, 0) },
                { ConnectionDirection.South, new Location(0, 1, 0) },
                { ConnectionDirection.Above, new Location(1, 0, 0) }
            };

        /// <summary>
        /// C# evaluates arguments left to right, so FloodFill runs first, and the filler's
        /// ItemLocations, Flags and Centroid are read only after it has filled them.
        /// </summary>
        private Region(Location location, FloodFiller floodFiller, Connections connections, HashSet<Region> neighbours, Segment segment)
            : this(floodFiller.FloodFill(location), floodFiller.ItemLocations, floodFiller.Flags, floodFiller.Centroid, connections, neighbours, segment)
        {
        }

        private Region(HashSet<Location> locations, List<Location> itemLocations, Flags flags, Location centroid, Connections connections, HashSet<Region> neighbours, Segment segment)
        {
            Locations = locations;
            ItemLocations = itemLocations;
            this.flags = flags;
            Centroid = centroid;
            Connections = connections;
            Neighbours = neighbours;
            Segment = segment;
        }

        internal void AddItemLocation(Location newLocationWithItem)
        {
            ItemLocations.Add(newLocationWithItem);
        }

        internal void RemoveItemLocation(Location newLocationWithoutItems)
        {
            ItemLocations.Remove(newLocationWithoutItems);
        }

        public override string ToString()
        {
            return $"{Centroid}, {Segment}";
        }

        public override bool Equals(object obj)
        {
            var region = obj as Region;
            if (region == null)
            {
                return false;
            }

            if (ReferenceEquals(this, region))
            {
                return true;
            }

            // Only the first cell each Locations set enumerates is compared, not the whole set.
            return Locations.FirstOrDefault() == region.Locations.FirstOrDefault();
        }

        public override int GetHashCode()
        {
            return Locations.FirstOrDefault().GetHashCode();
        }

        public bool Equals(Region other)
        {
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (ReferenceEquals(other, null))
            {
                return false;
            }

            return Locations.FirstOrDefault() == other.Locations.FirstOrDefault();
        }

        /// <summary>
        /// As for locations, a straight step of one cell between centroids costs Location.StepCost.
        /// </summary>
        public int HeuristicScaledDistanceToNeighbour(Region neighbour)
        {
            // The product is truncated to an int. Example: if the squared distance between
            // centroids is 25, the result is 5 × Location.StepCost.
            return (int)(Math.Sqrt(Location.EuclidDistanceSquared(Centroid, neighbour.Centroid)) * Location.StepCost);
        }

        /// <summary>
        /// In cells between centroids; the route finder scales it.
        /// </summary>
        public int DistanceEstimateTo(Region goal)
        {
            return Location.EuclidDistance(Centroid, goal.Centroid);
        }

        /// <summary>
        /// Scans one face slab of the block. From each face cell inside this region, it walks along
        /// the face by connectionMoves while the cells stay in the region. Each maximal run of
        /// cells whose outward step (travelDirection) is traversable becomes one connection, with X
        /// from bit 48, Y from bit 32, Z from bit 16, the direction from bit 8 and the run length
        /// OR'd into the low bits. useTo chooses whether the stored coordinates are those of the
        /// run's first outside cell or its first inside cell.
        /// </summary>
        private void AddConnections(Location min, Size size, Location travelDirection, ConnectionDirection connectionDirection, NavigableNetwork network, bool useTo)
        {
            for (var z = min.Z; z < min.Z + size.Depth; z++)
            {
                for (var y = min.Y; y < min.Y + size.Height; y++)
                {
                    // The y and z bounds are repeated here because the loop body reassigns y and z
                    // to where the walk stopped.
                    for (var x = min.X; x < min.X + size.Width && y < min.Y + size.Height && z < min.Z + size.Depth; x++)
                    {
                        var location = new Location(x, y, z);

                        ulong connection = 0;
                        uint travelLength = 0;

                        while (Locations.Contains(location))
                        {
                            var travelTo = location + travelDirection;
                            var isNavigable = network.Contains(travelTo) && network.CanTraverseOneSpace(location, travelTo);
                            if (isNavigable)
                            {
                                // Only the first cell of a run sets the coordinates; later cells
                                // in the run just increase travelLength.
                                if (connection == 0)
                                {
                                    var useLocation = location;
                                    if (useTo)
                                    {
                                        useLocation = travelTo;
                                    }
                                    // 00000000 00000000   00000000 00000000   00000000 00000000   00000000 0000000 00000000 00000000   00000000 00000000   00000000 00000000
                                    // -----X----- -----Y-----   -----Z-----
                                    connection =
                                        ((ulong)useLocation.X << 48) |
                                        ((ulong)useLocation.Y << 32) |
                                        ((ulong)useLocation.Z << 16) |
                                        ((ulong)connectionDirection << 8);
                                }
                                travelLength++;
                            }
                            else
                            {
                                // If the move isn't valid then reset the connection, but log the current connection first
                                if (travelLength > 0)
                                {
                                    // A blocked step ends the current run. Example: outward steps
                                    // open, open, blocked, open along a face give one connection
                                    // of length 2 and a later one of length 1.
                                    connection |= travelLength;
                                    Connections.Add(connection);
                                }
                                travelLength = 0;
                                connection = 0;
                            }

                            location += connectionMoves[connectionDirection];
                        }

                        // Add the last connection if needed--we either broke out of the loop or reached the edge of the region
                        if (travelLength > 0)
                        {
                            // Emits the run that was still open when the walk left the region.
                            connection |= travelLength;
                            Connections.Add(connection);
                        }

                        // Jump to end of line so we can check the next section
                        x = location.X;
                        // With x set just above, the scan resumes where the walk stopped; the
                        // loop's x++ then moves past the first cell outside the region, because
                        // the walked cells are already covered.
                        y = location.Y;
                        z = location.Z;
                    }
                }
            }
        }

        internal bool Contains(Location p)
        {
            return Locations.Contains(p);
        }

        /// <summary>
        /// Single use: once FloodFill has been called, Centroid, ItemLocations and Flags describe
        /// the filled cells.
        /// </summary>
        private class FloodFiller
        {
            private readonly Location min;
            private readonly Size size;
            private readonly NavigableNetwork network;
            private readonly ICollection<Location> allItemLocations;
            private readonly HashSet<Location> locations;

            internal Location Centroid { get; private set; }
            internal List<Location> ItemLocations { get; }
            internal Flags Flags { get; private set; }

            internal FloodFiller(Location min, Size size, NavigableNetwork network, ICollection<Location> allItemLocations)
            {
                this.min = min;
                this.size = size;
                this.network = network;
                this.allItemLocations = allItemLocations;
                locations = new HashSet<Location>();
                ItemLocations = new List<Location>();
                Flags = Flags.None;
            }

            internal HashSet<Location> FloodFill(Location location)
            {
                FloodFillRecurse(location);
                // Centroid holds the sum of every visited cell until this division, and the count
                // is at least 1 because the start cell is always added. Example: cells (0,0,0),
                // (1,0,0) and (2,0,0) sum to (3,0,0), giving (1,0,0).
                Centroid /= locations.Count;
                return locations;
            }

            private void FloodFillRecurse(Location pos)
            {
                // The start cell is added without a traversability test; RegionBlock checks
                // IsTraversable before creating a region.
                locations.Add(pos);

                if (allItemLocations.Contains(pos))
                {
                    ItemLocations.Add(pos);
                }

                // Once a water source has been found, the cardinal check is skipped for every
                // remaining cell.
                if ((Flags & Flags.HasWaterSource) != Flags.HasWaterSource)
                {
                    // These cells may lie outside the block; only their water-source status is
                    // read.
                    var cardinalNeighbours = Models.Directions.Cardinals.Select(cardinal => pos + cardinal);
                    foreach (var cardinalNeighbour in cardinalNeighbours)
                    {
                        if (network.IsWaterSource(cardinalNeighbour))
                        {
                            Flags |= Flags.HasWaterSource;
                            break;
                        }
                    }
                }

                // One traversable cell whose cell above is covering marks the whole region as
                // covered.
                if ((Flags & Flags.HasCovered) != Flags.HasCovered)
                {
                    if (network.IsTraversable(pos) && network.IsCovering(pos.Above()))
                    {
                        Flags |= Flags.HasCovered;
                    }
                }

                // Depth-first recursion, so the call depth can reach the number of cells in the
                // block.
                Centroid += pos;
                var neighbours = network.NeighboursFor(pos);
                foreach (var neighbour in neighbours)
                {
                    // Neighbours are followed only while their offset from min lies within size,
                    // so the region never extends past its block.
                    if ((neighbour - min).IsWithin(size) && !locations.Contains(neighbour))
                    {
                        // Will never re-add a previously-visited location
                        FloodFillRecurse(neighbour);
                    }
                }
            }
        }
    }
}
