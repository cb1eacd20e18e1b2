/*
 * Stores terrain as a flat byte grid with one byte per cell, sized width × height × depth, and
 * answers queries about it. The grid is either created empty and filled once by a generator
 * through Generate, or restored from a saved LandState. After either path it scans the grid for
 * the highest layer that holds ground, water or air, the cells on that layer, the first cell from
 * the bottom without a waterline flag, and the high cell nearest the map centre. During play,
 * edits are queued with AddTransaction and applied together by DoTerrainTransactions, which also
 * keeps an XOR checksum of all bytes current.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Transactions;
using System;
using System.Collections.Generic;

namespace Fentato.Dwergheim.Simulation
{
    internal class Land
    {
        internal List<Location> HighestPoints { get; } = new List<Location>();
        internal readonly Size Size;

        internal Location CentralHighpoint { get; private set; }
        internal ulong Checksum { get; private set; }
        internal Location LowestDepth { get; private set; }
        internal int WaterTableHeight { get; private set; }

        internal bool HasTransactions => terrainTransactions.Count > 0;

        /// <summary>
        /// Queued edits, each paired with an optional callback, run in insertion order by
        /// DoTerrainTransactions and then cleared.
        /// </summary>
        readonly List<Tuple<TerrainTransacting, Action<bool>>> terrainTransactions = new List<Tuple<TerrainTransacting, Action<bool>>>();
        /// <summary>
        /// IndexIn maps a location into this array; State hands out this same array rather than a
        /// copy.
        /// </summary>
        readonly byte[] terrain;
        /// <summary>
        /// Cleared after its first use in Generate, so a later call skips generation and the
        /// checksum.
        /// </summary>
        TerrainGenerating terrainGenerator;

        public Land(Size size, TerrainGenerating terrainGenerator)
        {
            Size = size;
            this.terrainGenerator = terrainGenerator;
            terrain = new byte[size.Width * size.Height * size.Depth];
        }

        /// <summary>
        /// A stored checksum or water table height of zero is treated as absent and recomputed; the
        /// water table then falls back to the z of LowestDepth, which CalculateHighestPoints must
        /// set first.
        /// </summary>
        internal Land(LandState state)
        {
            Size = new Size(state.Size);
            terrain = state.Terrain;
            Checksum = state.Checksum;
            if (Checksum == 0)
            {
                CalculateChecksum();
            }
            CalculateHighestPoints();
            WaterTableHeight = state.WaterTableHeight;
            if (WaterTableHeight == 0)
            {
                WaterTableHeight = LowestDepth.Z;
            }
        }

        #region Changes to the land before the game starts
        internal void Generate()
        {
            if (terrainGenerator != null)
            {
                terrainGenerator.Generate(terrain);
                WaterTableHeight = terrainGenerator.WaterTableHeight;
                terrainGenerator = null;
                CalculateChecksum();
            }

            CalculateHighestPoints();
        }
        #endregion

        #region Instantaneous changes and alterations during running
        internal LandState State()
        {
            return new LandState { Size = new ProtoSize(Size), Terrain = terrain, Checksum = Checksum, WaterTableHeight = WaterTableHeight };
        }

        internal ViewModelPart CreateViewModelAt(Location location)
        {
            var land = terrain[location.IndexIn(Size)];
            var material = Material.Materials[(int)Material.IdFromLand(land)];
            // The top bit of the land byte picks the texture set, so 0x85 gives set 1 and 0x05
            // gives set 0; the four-bit value modulo that set's length picks the texture.
            int offset = land >> 7;
            int offsetRandom = location.FourBitPseudoRandom(land) % material.Textures[offset].Length;
            return new ViewModelPart(material.Textures[offset][offsetRandom], material.Color, ViewModelFlags.None);
        }

        internal InformationItem CollateInformation(Location from)
        {
            var land = terrain[from.IndexIn(Size)];
            var material = Material.Materials[(int)Material.IdFromLand(land)];
            // Uses the same texture choice as CreateViewModelAt, and puts "Solid " before the
            // material name when the byte counts as solid.
            string solid = LandConstants.IsSolid(land) ? "Solid " : "";
            int offset = land >> 7;
            int offsetRandom = from.FourBitPseudoRandom(land) % material.Textures[offset].Length;
            return new InformationItem(
                solid + material.Name,
                new ViewModelPart(material.Textures[offset][offsetRandom], material.Color, ViewModelFlags.None));
        }

        internal void AddTransaction(TerrainTransacting interaction, Action<bool> completion)
        {
            terrainTransactions.Add(new Tuple<TerrainTransacting, Action<bool>>(interaction, completion));
        }

        /// <summary>
        /// Runs every queued transaction on the live terrain, passes each result to its callback,
        /// and returns the union of locations whose navigation changed.
        /// </summary>
        internal HashSet<Location> DoTerrainTransactions(AgentInteractable world)
        {
            var navigationChanges = new HashSet<Location>();
            var changes = new HashSet<Location>();
            // A copy is made only when work is queued, so the checksum step can compare bytes
            // before and after the whole batch.
            var previousTerrain = terrainTransactions.Count > 0 ? (byte[])terrain.Clone() : terrain;
            foreach (var kvp in terrainTransactions)
            {
                var interaction = kvp.Item1;
                var completion = kvp.Item2;
                var result = interaction.Do(terrain, world);
                completion?.Invoke(result);
                navigationChanges.UnionWith(interaction.NavigationChanges);
                changes.UnionWith(interaction.Changes);
            }

            terrainTransactions.Clear();

            // Each changed cell has its earlier value XORed out and its final value XORed in once
            // after all transactions, since the set removes duplicates.
            foreach (var change in changes)
            {
                var index = change.IndexIn(Size);
                // A cell going from 3 to 5 XORs 3 ^ 5 = 6 into the checksum, the same as XORing 3
                // out and 5 in.
                Checksum ^= (ulong)(previousTerrain[index] ^ terrain[index]);
            }

            return navigationChanges;
        }
        #endregion

        internal byte LandAt(Location location)
        {
            return terrain[location.IndexIn(Size)];
        }

        internal TerrainId TerrainIdAt(Location location)
        {
            var index = location.IndexIn(Size);
            var land = terrain[index];
            return LandConstants.IdFromLand(land);
        }

        internal LandTerrain TerrainAt(Location node)
        {
            return LandTerrain.Templates[(int)TerrainIdAt(node)];
        }

        void CalculateHighestPoints()
        {
            var highest = CalculateHighPoint();
            CalculateExtremePoints(highest);
            FindCentralHighPoint(highest);
        }

        /// <summary>
        /// The result does not depend on the order of the cells; a grid of all zero bytes gives 0,
        /// which the loading constructor treats as "not stored".
        /// </summary>
        void CalculateChecksum()
        {
            Checksum = 0;
            foreach (var land in terrain)
            {
                Checksum ^= land;
            }
        }

        /// <summary>
        /// Scans from the top layer down and returns the first z holding a cell flagged ground,
        /// water or air, or 0 if there is none.
        /// </summary>
        int CalculateHighPoint()
        {
            for (int z = Size.Depth - 1; z >= 0; z--)
            {
                for (int y = 0; y < Size.Height; y++)
                {
                    for (int x = 0; x < Size.Width; x++)
                    {
                        var location = new Location(x, y, z);
                        var landFlags = TerrainAt(location).Flags;
                        if (landFlags != TerrainFlags.None &&
                            (landFlags & (TerrainFlags.Ground | TerrainFlags.Water | TerrainFlags.Air)) != 0)
                        {
                            return z;
                        }
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Adds every cell with any flag on layer highest; if none match, Location.Zero is added so
        /// FindCentralHighPoint always has a candidate.
        /// </summary>
        void CalculateExtremePoints(int highest)
        {
            for (int y = 0; y < Size.Height; y++)
            {
                for (int x = 0; x < Size.Width; x++)
                {
                    var location = new Location(x, y, highest);
                    var landFlags = TerrainAt(location).Flags;
                    if (landFlags != TerrainFlags.None)
                    {
                        HighestPoints.Add(location);
                    }
                }
            }

            LowestDepth = CalculateLowestDepth(highest);

            if (HighestPoints.Count == 0)
            {
                HighestPoints.Add(Location.Zero);
            }
        }

        /// <summary>
        /// Scans upward from z 0 and returns the first cell without the Waterline flag, or (0, 0,
        /// highest) if every cell up to highest has it.
        /// </summary>
        Location CalculateLowestDepth(int highest)
        {
            for (int z = 0; z <= highest; z++)
            {
                for (int y = 0; y < Size.Height; y++)
                {
                    for (int x = 0; x < Size.Width; x++)
                    {
                        var location = new Location(x, y, z);
                        var landFlags = TerrainAt(location).Flags;
                        if ((landFlags & TerrainFlags.Waterline) == 0)
                        {
                            return location;
                        }
                    }
                }
            }
            return new Location(0, 0, highest);
        }

        /// <summary>
        /// Keeps the candidate with the smallest BlockDistance to the centre; because the
        /// comparison is strict, the earliest point wins a tie. On a 10 × 8 map the centre is (5,
        /// 4, highest).
        /// </summary>
        void FindCentralHighPoint(int highest)
        {
            var closest = int.MaxValue;
            var center = new Location(Size.Width / 2, Size.Height / 2, highest);
            foreach (var point in HighestPoints)
            {
                var distance = Location.BlockDistance(point, center);
                if (distance < closest)
                {
                    CentralHighpoint = point;
                    closest = distance;
                }
            }
        }
    }
}
