/*
 * Defines the Harvest tool, which accepts any plant that can be harvested or chopped. When
 * creating a job it switches choppable plants over to the ChopTrees tool id.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Jobs;
using Fentato.Dwergheim.Simulation.Jobs.JobFactories;

namespace Fentato.Dwergheim.Simulation.Tools
{
    internal class HarvestTool : Tool
    {
        private static readonly HarvestJobFactory harvestJobFactory = new HarvestJobFactory();
        internal HarvestTool() : base(UserToolId.Harvest, Tile.FuelWood, harvestJobFactory)
        {
        }

        internal override bool CanBeUsed(Location at, ThingId building, ToolInteractable world)
        {
            Entities.Flora.Plant plant = world.PlantAt(at);

            // Each plant test falls back to false when no plant is present. Unmined or submerged
            // tiles are rejected even if a plant reports true.
            return ((plant?.CanBeHarvested() ?? false) || (plant?.CanBeChopped() ?? false)) && (world.TerrainFlagsAt(at) & (TerrainFlags.Submerged | TerrainFlags.UnminedEarth)) == TerrainFlags.None;
        }

        /// <summary>
        /// A choppable plant gets a proxy built from a copy of the group made by CreateWithTool
        /// with ChopTrees; anything else keeps the group as given. A plant that is both harvestable
        /// and choppable therefore becomes a chop job here.
        /// </summary>
        internal override JobProxy CreateJobProxy(JobGroup jobGroup, Location at, int priority, ToolInteractable world) =>
            world.PlantAt(at)?.CanBeChopped() ?? false ? new JobProxy(jobGroup.CreateWithTool(UserToolId.ChopTrees), priority) : new JobProxy(jobGroup, priority);

        internal override string Instructions(ThingId building) => "Select fully grown plants to harvest";
    }
}
