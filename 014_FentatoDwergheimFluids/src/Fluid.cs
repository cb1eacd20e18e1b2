/*
 * Simulates one fluid over a terrain volume stored as one byte per cell in a grid padded with a
 * border layer on every side. The low four bits of each byte hold a volume from 0 to 15 and the
 * high four bits mark solid, floor, visited by the current flood, and gathered for a U-bend. Flow
 * reads amounts from cells and writes its moves into nextCells, while setup and direct edits write
 * both buffers so they agree. Pools are anchor cells from which UpdatePool floods each body, runs
 * UpdateCell for downward and sideways flow, tracks the highest and lowest surfaces, and levels
 * U-bends by teleporting units between them. Entered, emptied and deep-threshold cells collect in
 * a shared FluidChanges that EndUpdate hands out and clears. InitialiseSolids or the state
 * constructor must run before any update, because they build the flow director that UpdateCell
 * reads.
 */
using Fentato.Dwergheim.Models;
using Fentato.MathExtensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fentato.Dwergheim.Fluids
{
    public partial class Fluid : Flowing
    {
        /// <summary>
        /// Doubles as the volume mask and the top volume, so a cell holds 0 to 15 units; AddFluid
        /// clamps to it.
        /// </summary>
        public const byte MaxFluid = 15;
        public const byte Damp = 1;
        /// <summary>
        /// Depth at which AddNext and RemoveNext report a navigation change, and at which
        /// CollateInformation switches to the last depth word.
        /// </summary>
        public const byte Deep = 8;
        /// <summary>
        /// Flag bits above the volume nibble, mirrored by the private Flags enum. Solid marks rock,
        /// Floor stops fluid leaving downward, Updated marks cells visited by a flood over cells,
        /// and IsTeleportChecked marks cells gathered for a U-bend in nextCells.
        /// </summary>
        internal const byte Solid = 16;
        internal const byte Floor = 32;
        internal const byte Updated = 64;
        internal const byte IsTeleportChecked = 128;
        /// <summary>
        /// The sum 16+32+64+128, so ANDing with it keeps every flag and drops the volume.
        /// </summary>
        internal const byte NonVolume = 240;

        /// <summary>
        /// Evaporation lifetimes, counted down by deltaSeconds. A new evaporation starts at 480
        /// plus an offset from FourBitPseudoRandom, while 495 only seeds the probe that removes an
        /// entry by location.
        /// </summary>
        internal static readonly FixedPoint MinEvaporationDuration = FixedPoint.FromInt(480);
        internal static readonly FixedPoint MaxEvaporationDuration = FixedPoint.FromInt(495);

        /// <summary>
        /// Nine depth words. CollateInformation picks by depth for depths 1 to 7 and uses the last
        /// word for depth 8 and over.
        /// </summary>
        public static readonly FluidAdjectives WaterAdjectives = new FluidAdjectives {
                Adjective = "Wet",
                DepthAdjectives = new string[] { "", "Damp", "Boggy", "Ankle Deep", "Knee Deep", "Wadeable", "Wadeable", "Neck Deep", "Swimable" }
            };

        public static readonly FluidAdjectives LavaAdjectives = new FluidAdjectives {
                Adjective = "Hot",
                DepthAdjectives = new string[] { "", "Hot", "Burning Coal", "Flaming Lava", "Knee-burning Lava", "Superhot Lava", "Superhot Lava", "Superhot Lava", "Full of Lava" }
            };
        private readonly string name;
        private readonly string adjective;
        private readonly string[] depthAdjectives;

        /// <summary>
        /// Interior size in terrain coordinates, as passed in.
        /// </summary>
        internal readonly Size size;
        /// <summary>
        /// Interior size plus one border cell on each side, so terrain (x,y,z) is cell
        /// (x+1,y+1,z+1). For example, a 10 by 10 by 5 terrain gives 12 by 12 by 7, which is 1008
        /// bytes per buffer.
        /// </summary>
        private readonly Size cellsSize;
        /// <summary>
        /// Current state, read by flow and floods; the Updated bit is set and cleared here.
        /// </summary>
        private readonly byte[] cells;
        /// <summary>
        /// Target of this update's moves through AddNext and RemoveNext; the IsTeleportChecked bit
        /// lives here.
        /// </summary>
        private readonly byte[] nextCells;

        private readonly List<Source> sources;
        /// <summary>
        /// Sources placed in border cells just outside the interior edge, seeded with their rate by
        /// AddEdgeBlockage.
        /// </summary>
        private readonly List<Source> edgeBlockages;
        /// <summary>
        /// Anchor cells of fluid bodies. Several anchors can share one body until a flood finds
        /// them already visited.
        /// </summary>
        private readonly HashSet<Location> pools;
        /// <summary>
        /// Accumulates entered, emptied and navigation changes in cell coordinates until EndUpdate
        /// converts and clears them.
        /// </summary>
        private readonly FluidChanges changes;
        /// <summary>
        /// Cells whose Updated bit ClearTouched must reset, filled by the flood helpers other than
        /// UpdatePool.
        /// </summary>
        private readonly List<Location> touchedCells = new List<Location>();
        /// <summary>
        /// Cells whose IsTeleportChecked bit ClearTeleportChecked must reset.
        /// </summary>
        private readonly List<Location> teleportCheckedCells = new List<Location>();
        /// <summary>
        /// Keyed by location alone through EvaporatingFluid's equality, so a cell has at most one
        /// countdown.
        /// </summary>
        private readonly HashSet<EvaporatingFluid> evaporating = new HashSet<EvaporatingFluid>();

        /// <summary>
        /// Scratch shared by UpdatePool and UpdateCell: the deepest cell a flow reached, plus the
        /// highest and lowest surfaces of the body being flooded.
        /// </summary>
        private CellUpdate cellUpdate = new CellUpdate();
        private FluidGenerating generator;
        /// <summary>
        /// Built by CreateFlowDirector; until then it is null, and UpdateCell would fail on any
        /// cell holding more than one unit.
        /// </summary>
        private FlowDirector flowDirector;
        /// <summary>
        /// Index 0 must stay Above, because UpdatePool treats it apart and pushes upward neighbours
        /// onto its stack before the others.
        /// </summary>
        private static readonly Location[] neighbours = {
                Directions.Above,
                Directions.North,
                Directions.East,
                Directions.South,
                Directions.West,
                Directions.Below
            };
        /// <summary>
        /// Indexed by depth minus one in CreateViewModelForDepth, so the fifteen entries cover
        /// depths 1 to 15.
        /// </summary>
        private static readonly ColorPalette[] ColorForAmount = {
                ColorPalette.BlueDarkest,  // 0
                ColorPalette.Blue,         // 1
                ColorPalette.Blue,         // 2
                ColorPalette.Blue,         // 3
                ColorPalette.Blue,         // 4
                ColorPalette.CyanDarkest,  // 5
                ColorPalette.Cyan,         // 6
                ColorPalette.GreenDarkest, // 7
                ColorPalette.Green,        // 8
                ColorPalette.YellowDarkest,// 9
                ColorPalette.Orange,       // 10
                ColorPalette.RedDarkest,   // 11
                ColorPalette.Red,          // 12
                ColorPalette.Magenta,      // 13
                ColorPalette.WhiteDarkest, // 14
            };

        /// <summary>
        /// Public constructors look up the adjectives by fluid name here, so any name but these two
        /// keys throws KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<string, FluidAdjectives> NamedFluidAdjectives = new Dictionary<string, FluidAdjectives> {
                { "Water", WaterAdjectives },
                { "Lava", LavaAdjectives },
            };

        /// <summary>
        /// Creates water with no generator.
        /// </summary>
        public Fluid(Size size) : this(size, "Water")
        {
        }

        public Fluid(Size size, string name) : this(size, name, null)
        {
        }

        /// <summary>
        /// Both adjective fields come from the table entry for name, which must exist.
        /// </summary>
        public Fluid(Size size, string name, FluidGenerating generator)
            : this(
                    size,
                    name,
                    NamedFluidAdjectives[name].Adjective,
                    NamedFluidAdjectives[name].DepthAdjectives,
                    generator
                    )
        {
        }

        /// <summary>
        /// Allocates both buffers with the padded size. Every byte starts at zero, so the border is
        /// empty and unflagged.
        /// </summary>
        internal Fluid(Size size,
                        string name,
                        string adjective,
                        string[] depthAdjectives,
                        FluidGenerating generator)
        {
            this.name = name;
            this.adjective = adjective;
            this.depthAdjectives = depthAdjectives;
            this.size = size;
            cellsSize = new Size(size.Width + 2,
                                  size.Height + 2,
                                  size.Depth + 2);
            var cellsLength = cellsSize.Width * cellsSize.Height * cellsSize.Depth;
            cells = new byte[cellsLength];
            nextCells = new byte[cellsLength];
            sources = new List<Source>();
            edgeBlockages = new List<Source>();
            pools = new HashSet<Location>();
            changes = new FluidChanges();
            this.generator = generator;
        }

        /// <summary>
        /// Writes terrain-derived solid and floor bits into the interior, then builds the flow
        /// director. It must run before any update on a freshly built fluid.
        /// </summary>
        public void InitialiseSolids(TerrainFlagging terrain)
        {
            for (var z = 1; z <= size.Depth; z++)
            {
                for (var y = 1; y <= size.Height; y++)
                {
                    for (var x = 1; x <= size.Width; x++)
                    {
                        var consoleLocation = new Location(x, y, z);
                        // The loop walks cell coordinates from 1 to size, so FromCells gives the
                        // terrain cell to query.
                        var terrainLocation = FromCells(consoleLocation);
                        var terrainFlags = terrain.TerrainFlagsAt(terrainLocation);
                        // With no existing fluid the result is Solid, Floor or 0, so every cell
                        // starts empty.
                        var bit = FluidCellFromTerrain(terrainFlags, 0);
                        nextCells[consoleLocation.IndexIn(cellsSize)] = bit;
                    }
                }
            }
            // Copying makes cells equal nextCells, with the border still all zero.
            Array.Copy(nextCells, cells, nextCells.Length);
            CreateFlowDirector(terrain);
        }

        /// <summary>
        /// For each terrain column, records in heights the highest z whose flags, ignoring
        /// discovery, are not exactly IsFluid. A column that is plain fluid from top to bottom
        /// keeps height 0.
        /// </summary>
        private void CreateFlowDirector(TerrainFlagging terrain)
        {
            var heights = new byte[size.Width * size.Height];
            for (var y = 0; y < size.Height; y++)
            {
                for (var x = 0; x < size.Width; x++)
                {
                    for (var z = size.Depth - 1; z >= 0; z--)
                    {
                        var terrainLocation = new Location(x, y, z);
                        var terrainFlags = terrain.TerrainFlagsAt(terrainLocation);
                        if (((long)terrainFlags & ~(long)TerrainFlags.IsDiscovered) != (byte)TerrainFlags.IsFluid)
                        {
                            // Heights are laid out row by row, so (x,y) sits at x + y * width.
                            heights[x + y * size.Width] = (byte)z;
                            break;
                        }
                    }
                }
            }
            flowDirector = new FlowDirector(size, heights);
        }

        /// <summary>
        /// Runs the generator once and then drops it, so later calls do nothing.
        /// </summary>
        public void Generate()
        {
            if (generator != null)
            {
                generator.AddWater(this);
                generator = null;
            }
        }

        /// <summary>
        /// Takes terrain coordinates. A zero amount is ignored, so it never creates a pool for an
        /// empty cell.
        /// </summary>
        internal void Add(byte amount, Location terrainLocation)
        {
            if (amount > 0)
            {
                AddFluidUpdatingPools(amount, ToCells(terrainLocation));
            }
        }

        #region Adding fluid

        /// <summary>
        /// Fills a set of terrain cells as one body with a single pool at its lowest-Z cell. A cell
        /// with another set cell directly below gets 1 unit, and the rest get fluidDepth. In a
        /// two-cell column with depth 5, the lower cell gets 5 and the upper gets 1.
        /// </summary>
        public void AddContiguousFluid(HashSet<Location> terrainLocations, byte fluidDepth)
        {
            if (terrainLocations.Count > 0)
            {
                // A lazy projection, which Aggregate, foreach and Contains each enumerate afresh.
                var locations = terrainLocations.Select(ToCells);
                var start = new Location(int.MaxValue);
                // Keeps the first cell met at the lowest Z, because ties do not replace the
                // current choice.
                Location pool = locations.Aggregate(start,
                    (lowest, current) => current.Z < lowest.Z ? current : lowest
                    );
                pools.Add(pool);
                foreach (var location in locations)
                {
                    if (locations.Contains(location.Below()))
                    {
                        AddFluid(1, location);
                    }
                    else
                    {
                        AddFluid(fluidDepth, location);
                    }
                }
            }
        }

        internal void AddSource(Location terrainLocation)
        {
            // Uses the full rate of 15.
            AddSource(terrainLocation, Fluid.MaxFluid);
        }

        /// <summary>
        /// For an interior cell on an X or Y edge, adds one blockage source per edge in the
        /// neighbouring border cell and seeds it with rate. A corner cell gets two, and a cell that
        /// lies only on a Z edge gets none.
        /// </summary>
        public void AddEdgeBlockage(Location terrainLocation, byte rate)
        {
            var location = ToCells(terrainLocation);
            if (IsEdge(location))
            {
                var perpendiculars = PerpendicularsToPointAtEdge(location);
                foreach (var perpendicular in perpendiculars)
                {
                    // The edge cell minus its perpendicular. If East is +X, a cell at X 1 gets its
                    // blockage at X 0, in the border layer.
                    var blockageLocation = location - perpendicular;
                    var blockage = new Source(blockageLocation, rate);
                    edgeBlockages.Add(blockage);
                    AddFluid(rate, blockageLocation);
                }
            }
        }

        /// <summary>
        /// Checks X and Y independently, so a cell at X 1 and Y 1 yields both East and South.
        /// </summary>
        private List<Location> PerpendicularsToPointAtEdge(Location location)
        {
            var perpendiculars = new List<Location>();
            if (location.X == 1)
            {
                perpendiculars.Add(Directions.East);
            }
            else if (location.X == cellsSize.Width - 2)
            {
                perpendiculars.Add(Directions.West);
            }
            if (location.Y == 1)
            {
                perpendiculars.Add(Directions.South);
            }
            else if (location.Y == cellsSize.Height - 2)
            {
                perpendiculars.Add(Directions.North);
            }
            return perpendiculars;
        }

        /// <summary>
        /// True for the interior layer touching the border, which is index 1 or size minus 2 on any
        /// axis.
        /// </summary>
        private bool IsEdge(Location location)
        {
            return location.X == 1 || location.X == cellsSize.Width - 2
                    || location.Y == 1 || location.Y == cellsSize.Height - 2
                    || location.Z == 1 || location.Z == cellsSize.Depth - 2;
        }

        /// <summary>
        /// Fluid touching an existing body may lower or merge pool anchors; fluid in isolation
        /// becomes a new pool anchored at its own cell.
        /// </summary>
        private void AddFluidUpdatingPools(byte amount, Location location)
        {
            if (AdjacentToFluid(location))
            {
                UpdatePoolBottom(location);
            }
            else
            {
                pools.Add(location);
            }
            AddFluid(amount, location);
        }

        /// <summary>
        /// Clamps the sum to 15 and writes both buffers, so the change shows in the current and the
        /// pending state. For example, 12 plus 5 stores 15.
        /// </summary>
        private void AddFluid(byte amount, Location location)
        {
            var index = location.IndexIn(cellsSize);
            var currentAmount = cells[index] & MaxFluid;
            var addedAmount = (byte)Math.Min(MaxFluid, currentAmount + amount);
            // Keeps the solid, floor and mark bits of the cell.
            cells[index] = (byte)(addedAmount | (cells[index] & NonVolume));
            nextCells[index] = cells[index];
            // Cancels any pending emptied report and evaporation for the cell, since it now holds
            // fluid.
            if (NextFluidAmountAt(location) > 0)
            {
                changes.Emptied.Remove(location);
                StopEvaporating(location);
            }
        }

        /// <summary>
        /// Walks a snapshot of the pools, so removing and adding pools inside the loop is allowed.
        /// </summary>
        private void UpdatePoolBottom(Location newLocation)
        {
            var currentPools = pools.ToList();
            for (var i = 0; i < currentPools.Count; i++)
            {
                var pool = currentPools[i];
                if (IsAdjacentToPool(newLocation, pool))
                {
                    // The new cell sits lower than this anchor, so it becomes the body's anchor.
                    if (newLocation.Z < pool.Z)
                    {
                        pools.Remove(pool);
                        pools.Add(newLocation);
                    }
                    // Later pools whose bodies also touch the new cell are joined to it, so their
                    // anchors are dropped.
                    for (var p = i + 1; p < currentPools.Count; p++)
                    {
                        var removableCandidate = currentPools[p];
                        if (IsAdjacentToPool(newLocation, removableCandidate))
                        {
                            pools.Remove(removableCandidate);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first flood from the pool through non-border cells holding fluid. It returns true
        /// as soon as a visited cell is a face neighbour of newLocation.
        /// </summary>
        private bool IsAdjacentToPool(Location newLocation, Location pool)
        {
            var stack = new Stack<Location>();
            // The start cell is marked and entered even if it holds no fluid.
            cells[pool.IndexIn(cellsSize)] |= Updated;
            stack.Push(pool);
            touchedCells.Add(pool);
            while (stack.Count > 0)
            {
                var location = stack.Pop();
                if (AreAdjacent(location, newLocation))
                {
                    // Clears the Updated marks before either return, so later floods see unmarked
                    // cells.
                    ClearTouched();
                    return true;
                }
                for (var i = 0; i < 6; i++)
                {
                    var neighbour = location + neighbours[i];
                    if (!IsBorder(neighbour) && NeedsUpdated(neighbour))
                    {
                        cells[neighbour.IndexIn(cellsSize)] |= Updated;
                        touchedCells.Add(neighbour);
                        stack.Push(neighbour);
                    }
                }
            }
            ClearTouched();
            return false;
        }

        /// <summary>
        /// Checks all six neighbours, border cells included, since border cells can hold blockage
        /// fluid.
        /// </summary>
        private bool AdjacentToFluid(Location location)
        {
            for (var i = 0; i < 6; i++)
            {
                var neighbour = location + neighbours[i];
                if (FluidAmountAt(neighbour) > 0)
                {
                    return true;
                }
            }
            return false;
        }

        private bool AreAdjacent(Location location, Location newLocation)
        {
            for (var i = 0; i < 6; i++)
            {
                if (location + neighbours[i] == newLocation)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion Adding fluid

        /// <summary>
        /// Takes terrain coordinates and reads the current buffer.
        /// </summary>
        public byte AmountAt(Location terrainLocation)
        {
            return (byte)(FluidCellAt(ToCells(terrainLocation)) & MaxFluid);
        }

        private byte FluidAmountAt(Location location)
        {
            return (byte)(cells[location.IndexIn(cellsSize)] & MaxFluid);
        }

        private Location FromCells(Location location)
        {
            return new Location(location.X - 1, location.Y - 1, location.Z - 1);
        }

        internal int PoolCount
        {
            get
            {
                return pools.Count;
            }
        }

        /// <summary>
        /// Running XOR kept by UpdateCell over every wet cell it processes, or restored from saved
        /// state.
        /// </summary>
        public ulong Checksum { get; private set; }

        /// <summary>
        /// Resets the Updated bit of every cell recorded by the floods that track touchedCells.
        /// </summary>
        private void ClearTouched()
        {
            foreach (var location in touchedCells)
            {
                cells[location.IndexIn(cellsSize)] &= (byte)~Flags.IsUpdated;
            }
            touchedCells.Clear();
        }

        /// <summary>
        /// True for the padding layer at index 0 or size minus 1 on any axis.
        /// </summary>
        private bool IsBorder(Location location)
        {
            return location.X == 0 || location.X == cellsSize.Width - 1
                    || location.Y == 0 || location.Y == cellsSize.Height - 1
                    || location.Z == 0 || location.Z == cellsSize.Depth - 1;
        }

        /// <summary>
        /// A cell joins a flood only if it holds fluid and no flood has marked it yet.
        /// </summary>
        private bool NeedsUpdated(Location location)
        {
            var fluidCell = FluidCellAt(location);
            return (fluidCell & MaxFluid) > 0 && (fluidCell & Updated) == 0;
        }

        /// <summary>
        /// Turns terrain flags into a cell byte based on existingFluid. Non-fluid, covered or
        /// underlying terrain gives Solid alone, with the volume dropped. Sources gain Floor unless
        /// they are evaporite. Plain fluid cells lose Solid and Floor, and anything else keeps
        /// existingFluid.
        /// </summary>
        private byte FluidCellFromTerrain(TerrainFlags terrainFlags, byte existingFluid)
        {
            var isFluid = (terrainFlags & TerrainFlags.IsFluid) == TerrainFlags.IsFluid;
            var isGone = (terrainFlags & TerrainFlags.IsCovered) != TerrainFlags.Nothing
                            || (terrainFlags & TerrainFlags.IsUnderlying) != TerrainFlags.Nothing;
            if (!isFluid || isGone)
            {
                // Returning the bare Solid bit is how UpdateSolids sees a wet cell turn dry.
                return Solid;
            }
            var isSource = (terrainFlags & TerrainFlags.IsFluidSource) == TerrainFlags.IsFluidSource;
            var isInert = (terrainFlags & TerrainFlags.IsEvaporite) == TerrainFlags.IsEvaporite;
            if (isSource)
            {
                if (isInert)
                {
                    return (byte)(existingFluid & ~(Solid | Floor));
                }
                return (byte)((existingFluid | Floor) & ~Solid);
            }
            var isFloor = (terrainFlags & ~TerrainFlags.IsDiscovered) == TerrainFlags.IsFluid;
            if (isFloor)
            {
                return (byte)(existingFluid & ~(Solid | Floor));
            }
            return existingFluid;
        }

        private byte FluidCellAt(Location location)
        {
            return cells[location.IndexIn(cellsSize)];
        }

        private byte NextFluidAmountAt(Location location)
        {
            return (byte)(nextCells[location.IndexIn(cellsSize)] & MaxFluid);
        }

        private byte NextFluidCellAt(Location location)
        {
            return nextCells[location.IndexIn(cellsSize)];
        }

        /// <summary>
        /// Adds to the whole byte without clamping, so callers must keep the volume at 15 or below
        /// or the sum carries into the Solid bit.
        /// </summary>
        private void AddNext(byte amount, Location location)
        {
            if (amount > 0)
            {
                var fluid = NextFluidAmountAt(location);
                var updatedFluid = fluid + amount;
                nextCells[location.IndexIn(cellsSize)] += amount;
                changes.Emptied.Remove(location);
                StopEvaporating(location);
                // Reports a navigation change when the volume rises from below 8 to 8 or more, and
                // otherwise reports an entry when it starts at 0. For example, 6 plus 3 reports
                // navigation, and 0 plus 3 reports an entry.
                if (fluid < Deep && updatedFluid >= Deep && !IsBorder(location))
                {
                    changes.NavigationChanges.Add(location);
                }
                else if (fluid == 0 && !IsBorder(location))
                {
                    changes.Entered.Add(location);
                }
            }
        }

        /// <summary>
        /// Subtracts from the whole byte, so amount must not exceed the volume. A fall from 8 or
        /// more to below 8 on an interior cell is reported as a navigation change.
        /// </summary>
        private void RemoveNext(byte amount, Location location)
        {
            var fluid = NextFluidAmountAt(location);
            var updatedFluid = fluid - amount;
            nextCells[location.IndexIn(cellsSize)] -= amount;
            if (fluid >= Deep && updatedFluid < Deep && !IsBorder(location))
            {
                changes.NavigationChanges.Add(location);
            }
        }

        private Location ToCells(Location location)
        {
            return new Location(location.X + 1, location.Y + 1, location.Z + 1);
        }

        private Location ToTerrain(Location location)
        {
            return new Location(location.X - 1, location.Y - 1, location.Z - 1);
        }

        /// <summary>
        /// The depth must be 1 to 15. Deeper fluid picks lower tile numbers, one step per two
        /// depth, for example 70 (WaterLevel1) for depth 1 to 3 and 64 (WaterLevel7) for depth 14
        /// or 15.
        /// </summary>
        public ViewModelPart CreateViewModelForDepth(byte depth)
        {
            // Depth 9 gives 70 minus 7/2, which is 67.
            var imageOffset = 70 - Math.Max(0, depth - 2) / 2;
            var color = ColorForAmount[depth - 1];
            var tile = (Tile)imageOffset;
            return new ViewModelPart(tile, color, ViewModelFlags.Nothing);
        }

        public InformationItem CollateInformation(Location terrainLocation)
        {
            var amount = AmountAt(terrainLocation);
            if (amount > 0)
            {
                // Depths 1 to 7 index the word list directly; depth 8 and over use the last entry.
                var description = amount >= Deep
                    ? depthAdjectives.LastOrDefault()
                    : depthAdjectives[amount];
                return new InformationItem(description, CreateViewModelForDepth(amount));
            }
            return InformationItem.Null;
        }

        #region Evaporation

        /// <summary>
        /// Counts down every evaporation. When a count is spent and the pending volume is exactly
        /// 1, it removes that unit and reports the cell emptied; depths 0 and above 1 are only
        /// logged.
        /// </summary>
        private void UpdateEvaporation(FixedPoint deltaSeconds)
        {
            foreach (var evaporation in evaporating)
            {
                evaporation.Update(deltaSeconds);
                if (evaporation.Lifetime <= FixedPoint.Zero)
                {
                    var depth = NextFluidAmountAt(evaporation.Location);
                    if (depth == 1)
                    {
                        RemoveNext(1, evaporation.Location);
                        changes.Emptied.Add(evaporation.Location);
                    }
                    else if (depth == 0)
                    {
                        Log.Debug("Unexpected already empty evaporating", 1);
                    }
                    else
                    {
                        Log.Debug("Unexpected depth > 1 at evaporation location", 1);
                    }
                }
            }
        }

        /// <summary>
        /// HashSet.Add ignores a location already present, so a running countdown is not restarted.
        /// </summary>
        private void StartEvaporating(Location location, byte variance)
        {
            evaporating.Add(new EvaporatingFluid(location, variance));
        }

        /// <summary>
        /// Removes by location, since the probe's lifetime plays no part in equality.
        /// </summary>
        private void StopEvaporating(Location location)
        {
            evaporating.Remove(new EvaporatingFluid(location));
        }

        #endregion Evaporation

        /// <summary>
        /// Captures name, checksum, sources, blockages, evaporations and, per pool, the volumes of
        /// its body.
        /// </summary>
        public FluidState State()
        {
            var state = new FluidState {
                    Size = new ProtoSize(size),
                    Name = name,
                    Checksum = Checksum,
                };
            state.Sources.AddRange(sources.Select(src => src.State()));
            state.EdgeBlockages.AddRange(edgeBlockages.Select(blockage => blockage.State()));
            state.Evaporations.AddRange(evaporating.Select(evaporation => evaporation.State()));
            // Pools are ordered by cell index so output is stable. Updated marks pile up across
            // pools, so a pool whose body an earlier pool already saved yields nothing and is left
            // out.
            foreach (var pool in pools.OrderBy(location => location.IndexIn(cellsSize)))
            {
                var cellStates = VolumesForPool(pool);
                if (cellStates.Count() > 0)
                {
                    state.Pools.Add(new ProtoLocation(pool));
                    state.CellStates.AddRange(cellStates);
                }
            }
            // Clears the marks left by VolumesForPool.
            ClearTouched();
            return state;
        }

        /// <summary>
        /// Rebuilds a fluid from saved state. The saved name must be one of the
        /// NamedFluidAdjectives keys.
        /// </summary>
        public Fluid(FluidState state, TerrainFlagging terrain)
            : this(new Size(state.Size), state.Name)
        {
            // Restores the running checksum as saved, not recomputed.
            Checksum = state.Checksum;
            sources.AddRange(state.Sources.Select(src => new Source(src)));
            edgeBlockages.AddRange(state.EdgeBlockages.Select(blockage => new Source(blockage)));
            foreach (var protoEvaporating in state.Evaporations)
            {
                evaporating.Add(new EvaporatingFluid(protoEvaporating));
            }
            foreach (var protoPool in state.Pools)
            {
                pools.Add(new Location(protoPool));
            }
            // Saved volumes are ORed into empty buffers, and the terrain flags are then applied on
            // top. A solid cell keeps its saved volume too, as generation can lay fluid in rock.
            foreach (var cellState in state.CellStates)
            {
                nextCells[cellState.Index] = (byte)(
                                                nextCells[cellState.Index] | cellState.Volume
                                                );
            }
            for (var z = 1; z <= size.Depth; z++)
            {
                for (var y = 1; y <= size.Height; y++)
                {
                    for (var x = 1; x <= size.Width; x++)
                    {
                        var consoleLocation = new Location(x, y, z);
                        var terrainLocation = FromCells(consoleLocation);
                        var terrainFlags = terrain.TerrainFlagsAt(terrainLocation);
                        var index = consoleLocation.IndexIn(cellsSize);
                        var existingNextCell = nextCells[index];
                        var bit = FluidCellFromTerrain(terrainFlags, existingNextCell);
                        // Takes flags from the terrain and the volume from the saved data.
                        nextCells[index] = (byte)(bit | (existingNextCell & MaxFluid));
                    }
                }
            }

            // Both buffers now agree, and the flow director is built as in InitialiseSolids.
            Array.Copy(nextCells, cells, nextCells.Length);
            CreateFlowDirector(terrain);
        }

        /// <summary>
        /// Breadth-first flood from the pool that records every wet cell's index and volume. It
        /// uses IsWithin rather than IsBorder, so border cells holding fluid are saved too.
        /// </summary>
        private List<FluidCellState> VolumesForPool(Location pool)
        {
            var volumes = new List<FluidCellState>();
            var poolFlags = FluidCellAt(pool);
            var isPoolUpdated = (poolFlags & Updated) == Updated;
            // The pool was already reached through another pool's body, so nothing is recorded
            // twice.
            if (isPoolUpdated)
            {
                return volumes;
            }
            var open = new Queue<Location>();
            cells[pool.IndexIn(cellsSize)] |= Updated;
            open.Enqueue(pool);
            touchedCells.Add(pool);
            while (open.Count > 0)
            {
                var location = open.Dequeue();
                var amount = FluidAmountAt(location);
                // An empty start cell is skipped and spreads nowhere.
                if (amount == 0)
                {
                    continue;
                }
                for (var i = 0; i < 6; i++)
                {
                    var neighbour = location + neighbours[i];
                    if (neighbour.IsWithin(cellsSize) && NeedsUpdated(neighbour))
                    {
                        cells[neighbour.IndexIn(cellsSize)] |= Updated;
                        touchedCells.Add(neighbour);
                        open.Enqueue(neighbour);
                    }
                }
                volumes.Add(new FluidCellState {
                        Index = location.IndexIn(cellsSize),
                        Volume = amount,
                    });
            }
            return volumes;
        }

        /// <summary>
        /// XORs amount ^ index over every wet interior cell, then folds in the sources and edge
        /// blockages.
        /// </summary>
        internal ulong CellsChecksum()
        {
            var checksum = 0UL;
            var index = 0;
            foreach (var cell in cells)
            {
                var location = Location.FromIndexInSize(index, cellsSize);
                if (IsBorder(location))
                {
                    index++;
                    continue;
                }
                var amount = (ulong)(cell & MaxFluid);
                if (amount != 0UL)
                {
                    // For example, 3 units at index 100 contribute 3 ^ 100, which is 103.
                    checksum ^= (amount ^ (ulong)index);
                }
                index++;
            }
            checksum = sources.Aggregate(checksum, SourceCellsChecksum);
            checksum = edgeBlockages.Aggregate(checksum, EdgeBlockageCellsChecksum);
            return checksum;
        }

        /// <summary>
        /// Same per-cell formula as CellsChecksum, but only over cells reachable from pools. Each
        /// cell counts once, because the Updated marks persist until ClearTouched.
        /// </summary>
        public ulong CalculateChecksum()
        {
            var checksum = 0UL;
            checksum = pools.Aggregate(0UL, ChecksumForPool);
            checksum = sources.Aggregate(checksum, SourceChecksum);
            checksum = edgeBlockages.Aggregate(checksum, EdgeBlockageChecksum);
            ClearTouched();
            return checksum;
        }

        /// <summary>
        /// Depth-first flood over the pool's body, folding amount ^ index for each wet cell. It
        /// returns the input unchanged for a pool already visited.
        /// </summary>
        private ulong ChecksumForPool(ulong checksum, Location pool)
        {
            var poolFlags = FluidCellAt(pool);
            var isPoolUpdated = (poolFlags & Updated) == Updated;
            if (isPoolUpdated)
            {
                return checksum;
            }
            var stack = new Stack<Location>();
            cells[pool.IndexIn(cellsSize)] |= Updated;
            stack.Push(pool);
            touchedCells.Add(pool);
            while (stack.Count > 0)
            {
                var location = stack.Pop();
                var index = location.IndexIn(cellsSize);
                var amount = (ulong)(cells[index] & MaxFluid);
                if (amount != 0UL)
                {
                    checksum ^= (amount ^ (ulong)index);
                }
                for (var i = 0; i < 6; i++)
                {
                    var neighbour = location + neighbours[i];
                    if (!IsBorder(neighbour) && NeedsUpdated(neighbour))
                    {
                        cells[neighbour.IndexIn(cellsSize)] |= Updated;
                        touchedCells.Add(neighbour);
                        stack.Push(neighbour);
                    }
                }
            }
            return checksum;
        }

        /// <summary>
        /// Builds the caller's set with locations converted to terrain coordinates, then clears the
        /// shared set for the next update.
        /// </summary>
        public FluidChanges EndUpdate()
        {
            var additions = new FluidChanges(changes, ToTerrain);
            changes.Clear();
            return additions;
        }

        /// <summary>
        /// Recomputes each changed terrain cell from its flags. Cells that held fluid and now hold
        /// none, because they turned solid, leave the evaporation set and the pool set, and their
        /// wet neighbours become pool candidates.
        /// </summary>
        public void UpdateSolids(IEnumerable<Location> changes, TerrainFlagging terrain)
        {
            var towardsSolids = new HashSet<Location>();
            foreach (var change in changes)
            {
                var location = ToCells(change);
                var terrainFlags = terrain.TerrainFlagsAt(change);
                var index = location.IndexIn(cellsSize);
                var existingCell = cells[index];
                var fluidCell = FluidCellFromTerrain(terrainFlags, existingCell);
                if ((existingCell & MaxFluid) > 0 && (fluidCell & MaxFluid) == 0)
                {
                    towardsSolids.Add(location);
                }
                // Writes both buffers, replacing the flags as well as the volume.
                cells[index] = fluidCell;
                nextCells[index] = fluidCell;
            }
            UpdateEmpties(towardsSolids);
        }

        #region Updating

        /// <summary>
        /// Floods one pool's body through unmarked wet cells, flowing each one, and moves the
        /// anchor down when flow reaches a lower Z. A lower surface beside a higher one triggers
        /// U-bend teleporting.
        /// </summary>
        private void UpdatePool(Location pool,
                                    byte variance,
                                    HashSet<Location> poolsToRemove,
                                    HashSet<Location> poolsToAdd
                                    )
        {
            var poolFlags = FluidCellAt(pool);
            var isPoolUpdated = (poolFlags & Updated) == Updated;
            // Another pool's flood already covered this body, so this anchor is redundant.
            if (isPoolUpdated)
            {
                poolsToRemove.Add(pool);
                return;
            }
            var stack = new Stack<Location>();
            var open = new Queue<Location>();
            var pool2 = pool;
            // Resets the scratch, so surfaces are tracked per body.
            cellUpdate.HighSurface = new Location(-1);
            cellUpdate.LowSurface = new Location(int.MaxValue);
            cells[pool.IndexIn(cellsSize)] |= Updated;
            stack.Push(pool);
            // Upward neighbours go on the stack and are taken before queued sideways and downward
            // ones, so a column is worked before its spread.
            while (stack.Count > 0 || open.Count > 0)
            {
                Location location = default(Location);
                if (stack.Count > 0)
                {
                    location = stack.Pop();
                }
                else if (open.Count > 0)
                {
                    location = open.Dequeue();
                }
                UpdateCell(location, variance);
                // The flow just reached below the current anchor, so the anchor moves to that
                // cell.
                if (cellUpdate.DownFlowed.Z < pool2.Z)
                {
                    // Check if next surface down is lower
                    poolsToRemove.Add(pool);
                    poolsToAdd.Remove(pool2);
                    poolsToAdd.Add(cellUpdate.DownFlowed);
                    pool2 = cellUpdate.DownFlowed;
                }
                var neighbour = location + neighbours[0];
                if (!IsBorder(neighbour) && NeedsUpdated(neighbour))
                {
                    cells[neighbour.IndexIn(cellsSize)] |= Updated;
                    stack.Push(neighbour);
                }
                for (var i = 1; i < 6; i++)
                {
                    neighbour = location + neighbours[i];
                    if (!IsBorder(neighbour) && NeedsUpdated(neighbour))
                    {
                        cells[neighbour.IndexIn(cellsSize)] |= Updated;
                        open.Enqueue(neighbour);
                    }
                }
            }
            // Teleports only when the lowest surface is below the highest, or level with it but
            // holding less.
            if (cellUpdate.LowSurface.Z < cellUpdate.HighSurface.Z
                    || (cellUpdate.LowSurface.Z == cellUpdate.HighSurface.Z
                        && NextFluidAmountAt(cellUpdate.LowSurface) < NextFluidAmountAt(cellUpdate.HighSurface)
                        ))
            {
                TeleportThroughUBends(cellUpdate.HighSurface, cellUpdate.LowSurface);
                ClearTeleportChecked();
            }
        }

        /// <summary>
        /// Zeroes all six faces of the padding in nextCells, so fluid that flowed onto the border
        /// leaves the simulation.
        /// </summary>
        private void RemoveOutflow()
        {
            for (var z = 0; z < cellsSize.Depth; z++)
            {
                for (var x = 0; x < cellsSize.Width; x++)
                {
                    nextCells[new Location(x, 0, z).IndexIn(cellsSize)] = 0;
                    nextCells[new Location(x, cellsSize.Height - 1, z).IndexIn(cellsSize)] = 0;
                }
            }
            for (var y = 0; y < cellsSize.Height; y++)
            {
                for (var x = 0; x < cellsSize.Width; x++)
                {
                    nextCells[new Location(x, y, 0).IndexIn(cellsSize)] = 0;
                    nextCells[new Location(x, y, cellsSize.Depth - 1).IndexIn(cellsSize)] = 0;
                }
            }
            for (var z = 0; z < cellsSize.Depth; z++)
            {
                for (var y = 0; y < cellsSize.Height; y++)
                {
                    nextCells[new Location(0, y, z).IndexIn(cellsSize)] = 0;
                    nextCells[new Location(cellsSize.Width - 1, y, z).IndexIn(cellsSize)] = 0;
                }
            }
        }

        #endregion Updating

        #region Updating plumbing

        /// <summary>
        /// Cells that lost their fluid stop evaporating and hand their pool role to wet neighbours.
        /// </summary>
        private void UpdateEmpties(HashSet<Location> empties)
        {
            foreach (var empty in empties)
            {
                StopEvaporating(empty);
            }
            AddNeighboursOfEmptiesAsPossibleNewPools(empties);
        }

        private void AddNeighboursOfEmptiesAsPossibleNewPools(HashSet<Location> empties)
        {
            var candidatesForNewPools = new HashSet<Location>();
            foreach (var empty in empties)
            {
                for (var i = 0; i < 6; i++)
                {
                    var neighbour = empty + neighbours[i];
                    if (!IsBorder(neighbour) && NextFluidAmountAt(neighbour) > 0)
                    {
                        candidatesForNewPools.Add(neighbour);
                    }
                }
            }
            // Removes the emptied anchors first, then adds the candidates.
            pools.ExceptWith(empties);
            pools.UnionWith(candidatesForNewPools);
        }

        /// <summary>
        /// Flows one cell using its current amount. First it fills the space below, unless the cell
        /// is floored. Then it splits units among the four cardinal neighbours in flow-director
        /// order, keeping at least one unit. Cells that moved nothing and sit at a surface feed
        /// evaporation and surface tracking.
        /// </summary>
        private void UpdateCell(Location location, byte variance)
        {
            var index = location.IndexIn(cellsSize);
            var initialCell = cells[index];
            var amount = (byte)(initialCell & MaxFluid);
            cellUpdate.DownFlowed = location;
            if (amount > 0)
            {
                // Folds the cell into the running checksum each time it is processed.
                Checksum ^= (amount ^ (ulong)index);
                var isDryLocation = false;
                // Flags stay in the value, so a solid cell below gives 15 - 16 = -1 and takes
                // nothing, while a cell holding 10 leaves room for 5.
                var downSpaceForFluid = MaxFluid - (NextFluidCellAt(location.Below()) & ~Floor);
                if (downSpaceForFluid > 0 && (initialCell & Floor) == 0)
                {
                    var flowAmount = (byte)Math.Min(downSpaceForFluid, amount);
                    AddNext(flowAmount, location.Below());
                    RemoveNext(flowAmount, location);
                    amount -= flowAmount;
                    if (flowAmount > 0)
                    {
                        cellUpdate.DownFlowed = location.Below();
                    }
                    if (amount == 0)
                    {
                        changes.Emptied.Add(location);
                    }
                    isDryLocation = true;
                }
                // A single unit never spreads sideways.
                if (amount > 1)
                {
                    // The flow director is keyed by terrain column.
                    var flowDirections = flowDirector.ForSpace(location.X - 1, location.Y - 1);
                    var first = NextFluidCellAt(
                                        location + Directions.Cardinals[(int)flowDirections.First]
                                        ) & ~Floor;
                    var second = NextFluidCellAt(
                                        location + Directions.Cardinals[(int)flowDirections.Second]
                                        ) & ~Floor;
                    var third = NextFluidCellAt(
                                        location + Directions.Cardinals[(int)flowDirections.Third]
                                        ) & ~Floor;
                    var fourth = NextFluidCellAt(
                                        location + Directions.Cardinals[(int)flowDirections.Fourth]
                                        ) & ~Floor;
                    var isWorking = true;
                    byte firstToFlow = 0, secondToFlow = 0, thirdToFlow = 0, fourthToFlow = 0;
                    var unallocated = amount;
                    // Hands out one unit per round to each direction whose level plus its share is
                    // below what remains, while more than one unit remains. With 6 units and four
                    // empty neighbours, the shares are 2, 1, 1, 1, and 1 unit stays. A solid
                    // neighbour, at 16 or more, never qualifies.
                    while (isWorking)
                    {
                        isWorking = false;
                        if (first + firstToFlow < unallocated && unallocated > 1)
                        {
                            firstToFlow++;
                            unallocated--;
                            isWorking = true;
                            isDryLocation = true;
                        }
                        if (second + secondToFlow < unallocated && unallocated > 1)
                        {
                            secondToFlow++;
                            unallocated--;
                            isWorking = true;
                            isDryLocation = true;
                        }
                        if (third + thirdToFlow < unallocated && unallocated > 1)
                        {
                            thirdToFlow++;
                            unallocated--;
                            isWorking = true;
                            isDryLocation = true;
                        }
                        if (fourth + fourthToFlow < unallocated && unallocated > 1)
                        {
                            fourthToFlow++;
                            unallocated--;
                            isWorking = true;
                            isDryLocation = true;
                        }
                    }
                    AddNext(firstToFlow, location + Directions.Cardinals[(int)flowDirections.First]);
                    AddNext(secondToFlow, location + Directions.Cardinals[(int)flowDirections.Second]);
                    AddNext(thirdToFlow, location + Directions.Cardinals[(int)flowDirections.Third]);
                    AddNext(fourthToFlow, location + Directions.Cardinals[(int)flowDirections.Fourth]);
                    // Removes only the units handed out, which is amount minus unallocated.
                    if (amount - unallocated > 0)
                    {
                        RemoveNext((byte)(amount - unallocated), location);
                    }
                }
            #region UpdateSurface
                // Only cells that moved nothing are surface candidates.
                if (!isDryLocation && IsNextSurface(location))
                {
                    // A surface cell down to its last unit starts evaporating.
                    if (FluidAmountAt(location) == 1)
                    {
                        StartEvaporating(location, variance);
                    }
                    // The highest surface takes the greater Z, with a tie going to the greater
                    // pending volume.
                    if (location.Z > cellUpdate.HighSurface.Z
                        || (location.Z == cellUpdate.HighSurface.Z
                            && NextFluidAmountAt(location) > NextFluidAmountAt(cellUpdate.HighSurface)
                            ))
                    {
                        cellUpdate.HighSurface = location;
                    }
                    // The lowest surface takes the smaller Z, with a tie going to the smaller
                    // pending volume.
                    if (location.Z < cellUpdate.LowSurface.Z)
                    {
                        cellUpdate.LowSurface = location;
                    }
                    else if (location.Z == cellUpdate.LowSurface.Z
                                && NextFluidAmountAt(location) < NextFluidAmountAt(cellUpdate.LowSurface))
                    {
                        cellUpdate.LowSurface = location;
                    }
                }
            #endregion UpdateSurface
            }
        }

        #endregion Updating plumbing

        #region UBends

        /// <summary>
        /// Levels a body whose surfaces sit at different heights by moving units one at a time from
        /// the high surface's sheet to the low surface's sheet.
        /// </summary>
        private void TeleportThroughUBends(Location highSurface, Location lowSurface)
        {
            var bailOut = false;
            // Any flooded wet cell counts. Reaching the low surface means both lie on one
            // horizontal sheet, so there is nothing to level.
            var highContiguous = GatherContiguousSurfaceFrom(
                highSurface,
                _ => true,
                location => location == lowSurface,
                ref bailOut
                );
            if (bailOut)
            {
                return;
            }
            // Only surface cells join the low sheet.
            var lowContiguous = GatherContiguousSurfaceFrom(
                lowSurface,
                IsNextSurface,
                _ => false,
                ref bailOut
                );
            // Nearest cells by BlockDistance come first, so units leave and arrive near the two
            // surfaces first.
            highContiguous.Sort((a, b) => Location.BlockDistance(a, highSurface) - Location.BlockDistance(b, highSurface));
            var fluidInHigh = highContiguous.Aggregate(
                                                        0,
                                                        (accumulation, location) =>
                                                            accumulation
                                                            + NextFluidAmountAt(location)
                                                        );
            lowContiguous.Sort((a, b) => Location.BlockDistance(a, lowSurface) - Location.BlockDistance(b, lowSurface));
            var spaceInLow = lowContiguous.Aggregate(
                                                    0,
                                                    (accumulation, location) =>
                                                        accumulation
                                                        + (MaxFluid - NextFluidAmountAt(location))
                                                    );
            // Three full low cells give space 0, which is raised to 3, so Teleport can still try
            // the cell above a full one.
            spaceInLow = Math.Max(lowContiguous.Count, spaceInLow);
            // Caps the move at 7 units per level of height difference. With the high surface at Z
            // 10 and the low at Z 7 the cap is 21, so 12 units in the high sheet and 30 spaces in
            // the low sheet move 12.
            var heightDifference = Math.Max(1, highSurface.Z - lowSurface.Z) * 7;
            var amount = Math.Min(Math.Min(fluidInHigh, spaceInLow), heightDifference);
            var lowIndex = 0;
            var highIndex = 0;
            // Pairs high and low cells round-robin. A pair that Teleport declines still uses up
            // one unit of the amount.
            while (amount > 0)
            {
                var lowLocation = lowContiguous[lowIndex];
                var surfaceLocation = highContiguous[highIndex];
                Teleport(surfaceLocation, lowLocation);
                amount--;
                lowIndex++;
                if (lowIndex >= lowContiguous.Count)
                {
                    lowIndex = 0;
                }
                highIndex++;
                if (highIndex >= highContiguous.Count)
                {
                    highIndex = 0;
                }
            }
        }

        /// <summary>
        /// Resets the teleport marks left by the two gathers.
        /// </summary>
        private void ClearTeleportChecked()
        {
            foreach (var location in teleportCheckedCells)
            {
                nextCells[location.IndexIn(cellsSize)] &= (byte)~Flags.IsTeleportChecked;
            }
            teleportCheckedCells.Clear();
        }

        /// <summary>
        /// Depth-first gather over the four cardinals from start, through wet, unmarked, non-border
        /// cells that pass isValid. It stops early and sets abort when shouldAbort matches,
        /// returning what it has gathered so far.
        /// </summary>
        private List<Location> GatherContiguousSurfaceFrom(
                                    Location start,
                                    Func<Location, bool> isValid,
                                    Func<Location, bool> shouldAbort,
                                    ref bool abort
                                    )
        {
            var stack = new Stack<Location>();
            var locations = new List<Location>();
            nextCells[start.IndexIn(cellsSize)] |= IsTeleportChecked;
            stack.Push(start);
            teleportCheckedCells.Add(start);
            while (stack.Count > 0)
            {
                var location = stack.Pop();
                if (shouldAbort(location))
                {
                    abort = true;
                    return locations;
                }
                locations.Add(location);
                for (var d = 0; d < 4; d++)
                {
                    var neighbour = location + Directions.Cardinals[d];
                    // Only cells flooded during this UpdatePool, which still carry Updated in
                    // cells, can join.
                    if (!IsBorder(neighbour)
                            && NeedsTeleportChecked(neighbour)
                            && isValid(neighbour)
                            && ((FluidCellAt(neighbour) & Updated) == Updated) // Was updated this turn
                            )
                    {
                        nextCells[neighbour.IndexIn(cellsSize)] |= IsTeleportChecked;
                        teleportCheckedCells.Add(neighbour);
                        stack.Push(neighbour);
                    }
                }
            }

            return locations;
        }

        /// <summary>
        /// Moves one unit only while low still sits below high, or level with it but holding less,
        /// and only if high keeps at least one unit.
        /// </summary>
        private void Teleport(Location high, Location low)
        {
            if (low.Z < high.Z
                    || (low.Z == high.Z
                        && NextFluidAmountAt(low) < NextFluidAmountAt(high)
                        ))
            {
                if (NextFluidAmountAt(high) > 1)
                {
                    // A full low cell passes the unit to the cell above it, if that cell is
                    // interior, neither solid nor floored, and not full; otherwise nothing moves.
                    if (NextFluidAmountAt(low) == MaxFluid)
                    {
                        var above = low.Above();
                        if (!IsBorder(above)
                            && (NextFluidCellAt(above) & (Solid | Floor)) == 0
                            && NextFluidAmountAt(above) < MaxFluid
                            )
                        {
                            AddNext(1, above);
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        AddNext(1, low);
                    }

                    RemoveNext(1, high);
                }
            }
        }

        /// <summary>
        /// A surface has no pending fluid above it, and either the cell above is open or this cell
        /// is not full. For example, a full cell under rock is not a surface.
        /// </summary>
        private bool IsNextSurface(Location location)
        {
            var next = NextFluidCellAt(location.Above());
            return (next & MaxFluid) == 0
                    && ((next & (Solid | Floor)) == 0 || NextFluidAmountAt(location) < MaxFluid);
        }

        private bool NeedsTeleportChecked(Location location)
        {
            var fluidCell = NextFluidCellAt(location);
            // Matches NeedsUpdated, but checks nextCells and the teleport mark.
            return (fluidCell & MaxFluid) > 0 && (fluidCell & IsTeleportChecked) == 0;
        }

        /// <summary>
        /// Filled by UpdateCell and read by UpdatePool after each cell and after the flood.
        /// </summary>
        private class CellUpdate
        {
            internal Location DownFlowed;
            internal Location HighSurface;
            internal Location LowSurface;
        }

        /// <summary>
        /// A countdown for one cell, keyed by location, that UpdateEvaporation runs down and State
        /// saves as a raw fixed-point value.
        /// </summary>
        private class EvaporatingFluid
        {
            internal FixedPoint Lifetime { get; private set; }
            internal readonly Location Location;

            /// <summary>
            /// Used as a lookup probe, where only the location matters.
            /// </summary>
            internal EvaporatingFluid(Location location) : this(location, MaxEvaporationDuration)
            { }

            /// <summary>
            /// Adds a per-location offset from FourBitPseudoRandom to the minimum lifetime.
            /// </summary>
            internal EvaporatingFluid(Location location, byte variance) : this(
                                            location,
                                            MinEvaporationDuration
                                            + FixedPoint.FromInt(location.FourBitPseudoRandom(variance))
                                            )
            { }

            /// <summary>
            /// Restores the lifetime bit for bit from its raw value.
            /// </summary>
            internal EvaporatingFluid(EvaporatingFluidState state) : this(
                                                                        new Location(state.Location),
                                                                        FixedPoint.FromRaw(state.Lifetime)
                                                                        )
            { }

            internal EvaporatingFluid(Location location, FixedPoint lifetime)
            {
                Location = location;
                Lifetime = lifetime;
            }

            internal EvaporatingFluidState State()
            {
                return new EvaporatingFluidState {
                        Location = new ProtoLocation(Location),
                        Lifetime = Lifetime.RawValue,
                    };
            }

            internal void Update(FixedPoint deltaSeconds)
            {
                Lifetime -= deltaSeconds;
            }

            /// <summary>
            /// Equality uses the location alone, and so does the hash, so a cell evaporates once.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (!(obj is EvaporatingFluid))
                {
                    return false;
                }
                return ((EvaporatingFluid)obj).Location == Location;
            }

            public override int GetHashCode() => Location.GetHashCode();
        }
        /// <summary>
        /// Same bit layout as the byte constants. ClearTouched and ClearTeleportChecked use it to
        /// clear their marks.
        /// </summary>
        [Flags]
        private enum Flags : byte
        {
            VolumeMask = (1 << 4) - 1,
            IsSolid = 1 << 4,
            IsFloored = 1 << 5,
            IsUpdated = 1 << 6,
            IsTeleportChecked = 1 << 7,
            NonVolumeMask = IsSolid | IsFloored | IsUpdated | IsTeleportChecked
        }
        private int IndexInCells(Location location)
        {
            return location.IndexIn(cellsSize);
        }

        /// <summary>
        /// A fluid's general adjective and its words by depth, as read by CollateInformation.
        /// </summary>
        public class FluidAdjectives
        {
            public string Adjective;
            public string[] DepthAdjectives;
        }
    }
        #endregion UBends
}
