/*
 * Defines the Sow tool, which accepts only tiles covered by a farm building that are not under
 * water. Jobs come from a shared SowSeedsJobFactory.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Jobs;
using Fentato.Dwergheim.Simulation.Jobs.JobFactories;

namespace Fentato.Dwergheim.Simulation.Tools
{
    internal class SowTool : Tool
    {
        private static readonly SowSeedsJobFactory sowSeedsJobFactory = new SowSeedsJobFactory();
        internal SowTool() : base(UserToolId.Sow, Tile.Seeds, sowSeedsJobFactory)
        {
        }

        /// <summary>
        /// With no building, the ?. yields null, and null compared with Farm is false.
        /// </summary>
        internal override bool CanBeUsed(Location at, ThingId building, ToolInteractable world) =>
            (world.BuildingAt(at)?.Id == BuildingId.Farm) && ((world.TerrainFlagsAt(at) & (TerrainFlags.Submerged)) == TerrainFlags.None);

        internal override string Instructions(ThingId building) => "Select farms to sow";
    }
}
