/*
 * Defines the Attack user tool, which pairs the crossed-swords tile with one shared melee job
 * factory. It accepts a target only on open ground.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Jobs;
using Fentato.Dwergheim.Simulation.Jobs.JobFactories;

namespace Fentato.Dwergheim.Simulation.Tools
{
    internal class AttackTool : Tool
    {
        private static readonly MeleeJobFactory meleeJobFactory = new MeleeJobFactory();

        public AttackTool() : base(UserToolId.Attack, Tile.SwordsMeeting, meleeJobFactory)
        {
        }

        internal override bool CanBeUsed(Location at, ThingId building, ToolInteractable world)
        {
            TerrainFlags flags = world.TerrainFlagsAt(at);

            // A tile qualifies only when Viable and Open are both set and Submerged and
            // UnminedEarth are both clear, so a flooded open tile is rejected.
            return (flags & TerrainFlags.Viable) == TerrainFlags.Viable
                && (flags & TerrainFlags.Open) == TerrainFlags.Open
                && (flags & TerrainFlags.Submerged) == TerrainFlags.None
                && (flags & TerrainFlags.UnminedEarth) == TerrainFlags.None;
        }

        internal override string Instructions(ThingId building) => "Select open terrain to attack";
    }
}
