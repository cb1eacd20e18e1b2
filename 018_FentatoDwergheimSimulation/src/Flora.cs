/*
 * Keeps the world's plants keyed by location, answers per-location queries and applies queued
 * flora transactions in batches. It is built either with a terrain generator, after which Generate
 * must be called once to fill it, or from a saved FloraState. Checksum is the XOR of every plant's
 * checksum for the given world size. It is computed in full after loading or generating, then
 * updated by XORing in the plants each transaction batch reports as changed. Transactions wait in
 * a queue from AddTransaction until DoFloraTransactions runs them and empties it.
 */
using System;
using System.Collections.Generic;
using DwergheimModels = Fentato.Dwergheim.Models;
using MathExtensions = Fentato.MathExtensions;
using SimulationEntities = Fentato.Dwergheim.Simulation.Entities;
using SimulationTransactions = Fentato.Dwergheim.Simulation.Transactions;

namespace Fentato.Dwergheim.Simulation
{
    internal class Flora
    {
        internal bool HasTransactions { get => transactions.Count > 0; }
        internal ulong Checksum { get; private set; }

        /// <summary>
        /// Set only by the generator constructor and cleared once Generate has run, so a non-null
        /// value means the plants have not been generated yet.
        /// </summary>
        private DwergheimModels.TerrainGenerating terrainGenerator;
        private readonly List<Tuple<SimulationTransactions.FloraTransacting, Action<bool>>> transactions = new List<Tuple<SimulationTransactions.FloraTransacting, Action<bool>>>();
        /// <summary>
        /// Holds at most one plant per location; adding a second plant at the same location throws.
        /// </summary>
        private readonly Dictionary<DwergheimModels.Location, SimulationEntities.Flora.Plant> flora = new Dictionary<DwergheimModels.Location, SimulationEntities.Flora.Plant>();

        internal Flora(DwergheimModels.TerrainGenerating terrainGenerator)
        {
            this.terrainGenerator = terrainGenerator;
        }

        /// <summary>
        /// terrainGenerator stays null here, so Generate does nothing for a loaded world.
        /// </summary>
        internal Flora(DwergheimModels.FloraState state, DwergheimModels.Size worldSize)
        {
            CreatePlantsFromState(state.Plants);
            Checksum = state.Checksum;

            // A stored checksum of zero is treated as absent and is recomputed from the loaded
            // plants.
            if (Checksum == 0)
            {
                CalculateInitialChecksum(worldSize);
            }
        }

        /// <summary>
        /// Runs once: the generator is dropped afterwards, so later calls do nothing.
        /// </summary>
        internal void Generate(DwergheimModels.Size worldSize)
        {
            if (terrainGenerator != null)
            {
                Dictionary<DwergheimModels.Location, DwergheimModels.PlantState> flora = new Dictionary<DwergheimModels.Location, DwergheimModels.PlantState>();
                terrainGenerator.Generate(flora);

                // Only the values are used, because CreatePlantsFromState keys each plant by its
                // own Location.
                CreatePlantsFromState(flora.Values);

                terrainGenerator = null;
                CalculateInitialChecksum(worldSize);
            }
        }

        internal DwergheimModels.FloraState State()
        {
            // Create the state.
            var state = new DwergheimModels.FloraState() { Checksum = Checksum };
            // Plants are emitted in dictionary enumeration order, alongside the current running
            // checksum.
            foreach (KeyValuePair<DwergheimModels.Location, SimulationEntities.Flora.Plant> keyPlantPair in flora)
            {
                DwergheimModels.PlantState plantState = keyPlantPair.Value.State();
                state.Plants.Add(plantState);
            }
            return state;
        }

        internal void Update(MathExtensions.FixedPoint deltaSeconds, Weather weather)
        {
            foreach (KeyValuePair<DwergheimModels.Location, SimulationEntities.Flora.Plant> plantPair in flora)
            {
                plantPair.Value.Update(deltaSeconds, weather);
            }
        }

        internal void AddTransaction(SimulationTransactions.FloraTransacting transaction, Action<bool> completion)
        {
            transactions.Add(new Tuple<SimulationTransactions.FloraTransacting, Action<bool>>(transaction, completion));
        }

        /// <summary>
        /// Runs every queued transaction in order against the live plant dictionary and tells each
        /// caller whether it completed. The changed plants' checksums are folded in only after the
        /// whole batch has run.
        /// </summary>
        internal void DoFloraTransactions(DwergheimModels.Size worldSize)
        {
            List<SimulationEntities.Flora.Plant> changes = new List<SimulationEntities.Flora.Plant>();

            // Count is re-read on each pass, so a transaction queued by a completion callback
            // during this loop also runs in this batch before the queue is cleared.
            for (int i = 0; i < transactions.Count; i++)
            {
                Tuple<SimulationTransactions.FloraTransacting, Action<bool>> transaction = transactions[i];
                SimulationTransactions.FloraTransacting transacting = transaction.Item1;
                Action<bool> callback = transaction.Item2;

                bool completed = transacting.Do(flora);
                // The completion may be null, in which case the result is simply not reported.
                callback?.Invoke(completed);

                changes.AddRange(transacting.Changes);
            }

            transactions.Clear();

            // Each changed plant's checksum is taken after all transactions have run and XORed in,
            // so a plant reported twice cancels itself out, for example c ^ p ^ p == c.
            foreach (SimulationEntities.Flora.Plant plant in changes)
            {
                Checksum ^= plant.Checksum(worldSize);
            }
        }

        internal DwergheimModels.ViewModelPart CreateViewModelAt(DwergheimModels.Location location)
        {
            if (flora.TryGetValue(location, out SimulationEntities.Flora.Plant plant))
            {
                // The base material's numeric value indexes the Material table to get the colour
                // to draw.
                DwergheimModels.Material material = DwergheimModels.Material.Materials[(int)plant.BaseMaterial];
                return new DwergheimModels.ViewModelPart(plant.Tile, material.Color, DwergheimModels.ViewModelFlags.None);
            }

            // With no plant here there is nothing to draw, so null is returned rather than an
            // empty part.
            return null;
        }

        internal DwergheimModels.InformationItem CollateInformation(DwergheimModels.Location from)
        {
            if (flora.TryGetValue(from, out SimulationEntities.Flora.Plant plant))
            {
                DwergheimModels.Material material = DwergheimModels.Material.Materials[(int)plant.BaseMaterial];
                return new DwergheimModels.InformationItem(plant.Description(), new DwergheimModels.ViewModelPart(plant.Tile, material.Color, DwergheimModels.ViewModelFlags.None));
            }

            return DwergheimModels.InformationItem.Null;
        }

        internal bool AnyFloraAt(DwergheimModels.Location location)
        {
            return flora.ContainsKey(location);
        }

        /// <summary>
        /// Returns null when the location has no plant, since TryGetValue leaves the out value at
        /// its default.
        /// </summary>
        internal SimulationEntities.Flora.Plant PlantAt(DwergheimModels.Location location)
        {
            flora.TryGetValue(location, out SimulationEntities.Flora.Plant plant);
            return plant;
        }

        /// <summary>
        /// Yields zero where there is no plant; otherwise it passes 0 and the plant's base material
        /// to LandConstants.Combine.
        /// </summary>
        internal byte LandAt(DwergheimModels.Location location)
        {
            if (flora.TryGetValue(location, out SimulationEntities.Flora.Plant plant)) // The flora properties takes priority.
            {
                return DwergheimModels.LandConstants.Combine(0, plant.BaseMaterial);
            }

            return 0;
        }

        internal bool IsHarvestablePlantAt(DwergheimModels.Location location)
        {
            // False both when no plant is present and when the plant reports it cannot be
            // harvested.
            return flora.TryGetValue(location, out SimulationEntities.Flora.Plant plant) && plant.CanBeHarvested();
        }

        #region Private

        /// <summary>
        /// Plant.FromState may return null, and such states are skipped; two states at the same
        /// location make Dictionary.Add throw.
        /// </summary>
        private void CreatePlantsFromState(IEnumerable<DwergheimModels.PlantState> plantStates)
        {
            foreach (DwergheimModels.PlantState entityState in plantStates)
            {
                SimulationEntities.Flora.Plant plant = SimulationEntities.Flora.Plant.FromState(entityState);
                if (plant != null)
                {
                    flora.Add(plant.Location, plant);
                }
            }
        }

        /// <summary>
        /// Resets the checksum and rebuilds it from scratch as an XOR over every plant, so the
        /// result does not depend on enumeration order.
        /// </summary>
        private void CalculateInitialChecksum(DwergheimModels.Size worldSize)
        {
            Checksum = 0;
            foreach (SimulationEntities.Flora.Plant plant in flora.Values)
            {
                Checksum ^= plant.Checksum(worldSize);
            }
        }

        #endregion
    }
}
