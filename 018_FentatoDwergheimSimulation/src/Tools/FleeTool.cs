/*
 * Defines the Flee user tool with the shield tile and a shared flee job factory. Its target test
 * is the same as AttackTool's, requiring viable, open ground that is neither submerged nor
 * unmined.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Jobs;
using Fentato.Dwergheim.Simulation.Jobs.JobFactories;

namespace Fentato.Dwergheim.Simulation.Tools
{
    internal class FleeTool : Tool
    {
        private static readonly FleeJobFactory fleeJobFactory = new FleeJobFactory();
        public FleeTool() : base(UserToolId.Flee, Tile.Shield, fleeJobFactory)
        {
        }

        internal override bool CanBeUsed(Location at, ThingId building, ToolInteractable world)
        {
            TerrainFlags flags = world.TerrainFlagsAt(at);

            // All four bit tests must pass: Viable and Open set, Submerged and UnminedEarth clear.
            return (flags & TerrainFlags.Viable) == TerrainFlags.Viable
                && (flags & TerrainFlags.Open) == TerrainFlags.Open
                && (flags & TerrainFlags.Submerged) == TerrainFlags.None
                && (flags & TerrainFlags.UnminedEarth) == TerrainFlags.None;
        }

        internal override string Instructions(ThingId building) => "NA";
    }
}
