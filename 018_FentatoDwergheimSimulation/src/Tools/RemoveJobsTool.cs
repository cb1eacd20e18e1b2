/*
 * Defines the RemoveJobs tool, which accepts any tile holding a job proxy or a stockpile.
 */
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation.Tools
{
    internal class RemoveJobsTool : Tool
    {
        /// <summary>
        /// Only the id is passed, with no tile or job factory.
        /// </summary>
        internal RemoveJobsTool() : base(UserToolId.RemoveJobs)
        {
        }

        internal override bool CanBeUsed(Location at, ThingId building, ToolInteractable world) =>
            world.JobProxyAt(at) != null || world.StockpileAt(at) != null;

        internal override string Instructions(ThingId building) => "Select jobs and/or stockpiles to remove them";
    }
}
