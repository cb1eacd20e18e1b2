/*
 * Runs a crop field through the seasons by queuing jobs, not by changing plants directly. On each
 * `Update` it checks the season, the plant on its tile and any pending job proxy. In spring it
 * queues a sowing job for `Crop`, and in autumn a harvest job. Other seasons do nothing. The crop
 * is kept in `BuildingState.Crop` across saves.
 */
using System;
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Jobs;
using Fentato.Dwergheim.Simulation.Jobs.Volumes;
using Fentato.Dwergheim.Simulation.Tools;

namespace Fentato.Dwergheim.Simulation.Entities.Buildings
{
    internal class Field : Building
    {
        internal ThingId Crop;

        internal Field(BuildingState state) : base(state)
        {
            Crop = state.Crop;
            // Overrides any stored terrain flags: fields are always walkable floor.
            TerrainFlags = TerrainFlags.Walkable | TerrainFlags.Floor | TerrainFlags.Building;
        }

        internal override BuildingState State()
        {
            BuildingState state = base.State();
            state.Crop = Crop;
            return state;
        }

        internal override void Update(AgentInteractable world)
        {
            if (world.DateTime.Date.Season == Season.Spring)
            {
                // Sows only on a bare tile with no job already pending, so repeated updates in
                // spring do not queue duplicates.
                if (world.PlantAt(Location) == null && world.JobProxyAt(Location) == null)
                    SowCrops(world);
            }
            else if (world.DateTime.Date.Season == Season.Autumn && world.JobProxyAt(Location) == null)
            {
                var plant = world.PlantAt(Location);
                // Harvests if the plant can be either harvested or chopped; a missing plant yields
                // false for both checks.
                if ((plant?.CanBeHarvested() ?? false) || (plant?.CanBeChopped() ?? false))
                    HarvestCrops(world);
            }
        }

        internal override string Description()
        {
            return $"{Words.NameOf(Crop)} Field";
        }

        private void SowCrops(AgentInteractable world)
        {
            // A one-tile job volume carrying the crop as its provision.
            var job = new JobVolume(new JobGroup(TribeId, UserToolId.SowField,
                new List<Provision>
                {
                    new Provision(ThingId.Quantity, Crop)
                }), Location) { To = Location };
            world.AddedWorkJobsIn(job);
        }

        private void HarvestCrops(AgentInteractable world)
        {
            var job = new JobVolume(new JobGroup(TribeId, UserToolId.HarvestField), Location) { To = Location };
            world.AddedWorkJobsIn(job);
        }
    }
}
