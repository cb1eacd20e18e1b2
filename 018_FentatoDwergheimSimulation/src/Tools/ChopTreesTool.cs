/*
 * Defines the ChopTrees user tool with the fuel-wood tile and a shared chop-tree job factory. It
 * accepts only tiles where a plant reports that it can be chopped.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Jobs;
using Fentato.Dwergheim.Simulation.Jobs.JobFactories;

namespace Fentato.Dwergheim.Simulation.Tools
{
    internal class ChopTreesTool : Tool
    {
        private static readonly ChopTreeJobFactory chopTreesJobFactory = new ChopTreeJobFactory();
        internal ChopTreesTool() : base(UserToolId.ChopTrees, Tile.FuelWood, chopTreesJobFactory)
        {
        }

        /// <summary>
        /// An empty tile gives a null plant, which the ?? turns into false. The tile must also be
        /// neither Submerged nor UnminedEarth.
        /// </summary>
        internal override bool CanBeUsed(Location at, ThingId building, ToolInteractable world) =>
            (world.PlantAt(at)?.CanBeChopped() ?? false) && ((world.TerrainFlagsAt(at) & (TerrainFlags.Submerged | TerrainFlags.UnminedEarth)) == TerrainFlags.None);

        internal override string Instructions(ThingId building) => "Select mature trees to chop";
    }
}
