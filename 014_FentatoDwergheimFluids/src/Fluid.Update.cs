using Fentato.Dwergheim.Models;
using Fentato.MathExtensions;
using System;
using System.Collections.Generic;

namespace Fentato.Dwergheim.Fluids
{
    /// <summary>
    /// The rest of Fluid: sources, the step that moves the fluid, and the checksum terms of
    /// sources and edge blockages.
    /// </summary>
    public partial class Fluid
    {
        /// <summary>
        /// A source adds its rate to its cell at the start of every step, up to MaxFluid.
        /// </summary>
        public void AddSource(Location terrainLocation, byte rate)
        {
            var location = ToCells(terrainLocation);
            sources.Add(new Source(location, rate));
            AddFluidUpdatingPools(rate, location);
        }

        /// <summary>
        /// One step: sources and edge blockages are topped up, every pool is flooded from its
        /// root into nextCells, shallow surfaces evaporate, emptied cells hand their pools on to
        /// wet neighbours, and what ran into the border is drained before nextCells becomes the
        /// current state.
        /// </summary>
        public void Update(FixedPoint deltaSeconds, byte tickRandom)
        {
            foreach (var source in sources)
            {
                // A source that has run dry starts its own pool again, so its fluid is flooded.
                if (FluidAmountAt(source.Location) == 0)
                {
                    pools.Add(source.Location);
                }
                AddFluid(source.Rate, source.Location);
            }
            // Blockages sit in the border, which the last step drained: they hold the level that
            // the world beyond the edge keeps, so fluid only runs off above it.
            foreach (var blockage in edgeBlockages)
            {
                AddFluid(blockage.Rate, blockage.Location);
            }

            var poolsToRemove = new HashSet<Location>();
            var poolsToAdd = new HashSet<Location>();
            foreach (var pool in pools)
            {
                UpdatePool(pool, tickRandom, poolsToRemove, poolsToAdd);
            }
            pools.ExceptWith(poolsToRemove);
            pools.UnionWith(poolsToAdd);

            UpdateEvaporation(deltaSeconds);
            UpdateEmpties(changes.Emptied);
            RemoveOutflow();
            // The copy also clears the Updated marks of the pool walks, which are kept in cells
            // only.
            Array.Copy(nextCells, cells, nextCells.Length);
        }

        private ulong SourceChecksum(ulong checksum, Source source)
        {
            return checksum ^ ((ulong)source.Rate << 32 ^ (ulong)source.Location.IndexIn(cellsSize));
        }

        private ulong EdgeBlockageChecksum(ulong checksum, Source blockage)
        {
            return checksum ^ ((ulong)blockage.Rate << 40 ^ (ulong)blockage.Location.IndexIn(cellsSize));
        }

        /// <summary>
        /// CellsChecksum is the full scan of what CalculateChecksum finds through the pools, so it
        /// counts sources and blockages the same way.
        /// </summary>
        private ulong SourceCellsChecksum(ulong checksum, Source source) => SourceChecksum(checksum, source);

        private ulong EdgeBlockageCellsChecksum(ulong checksum, Source blockage) => EdgeBlockageChecksum(checksum, blockage);
    }
}
