/*
 * Gives the craft tool its default id, tile and job factory, and lets it be used only on a
 * workshop building standing on terrain with no Earth or Blocked bits.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Jobs;
using Fentato.Dwergheim.Simulation.Jobs.JobFactories;

namespace Fentato.Dwergheim.Simulation.Tools
{
    internal class CraftTool : Tool
    {
        public CraftTool() : this(UserToolId.Craft, Tile.Craft, CraftJobFactory.Instance) { }
        public CraftTool(UserToolId toolId, Tile tile, JobCreating jobFactory) : base(toolId, tile, jobFactory) { }
        internal override bool CanBeUsed(Location at, ThingId building, ToolInteractable world)
        {
            // Both conditions must hold, so a workshop on blocked ground is refused.
            return world.BuildingAt(at)?.Workshop != null && (world.TerrainFlagsAt(at) & (TerrainFlags.Earth | TerrainFlags.Blocked)) == 0;
        }
    }
}
