/*
 * Defines three movement tools that share one class but use different job factories, chosen by
 * tool id from a static map. MoveToAdjacent and MoveAway need only an accessible neighbour of the
 * clicked tile. Plain MoveTo needs open, dry, mined ground with no agent standing on it. Drags
 * accept every tile in the volume.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Jobs;
using Fentato.Dwergheim.Simulation.Jobs.JobFactories;
using System.Collections.Generic;

namespace Fentato.Dwergheim.Simulation.Tools
{
    internal class MoveToTool : Tool
    {
        private static readonly MoveToJobFactory moveToAdjacentJobFactory = new MoveToJobFactory(isPerformedFromAdjacent: true);
        private static readonly MoveToJobFactory moveToJobFactory = new MoveToJobFactory(isPerformedFromAdjacent: false);
        private static readonly MoveAwayJobFactory moveAwayJobFactory = MoveAwayJobFactory.Instance;
        /// <summary>
        /// Only these three ids are mapped. The constructor indexes this map directly, so any other
        /// id throws KeyNotFoundException when the tool is constructed.
        /// </summary>
        private static readonly Dictionary<UserToolId, JobCreating> moveJobFactories = new Dictionary<UserToolId, JobCreating>
        {
            { UserToolId.MoveToAdjacent, moveToAdjacentJobFactory },
            { UserToolId.MoveTo, moveToJobFactory },
            { UserToolId.MoveAway, moveAwayJobFactory },
        };

        public MoveToTool(UserToolId toolId) : base(toolId, Tile.Shield, moveJobFactories[toolId])
        {
        }

        internal override bool CanBeUsed(Location at, ThingId building, ToolInteractable world)
        {
            // These two modes act from beside the target, so the tile itself may be solid as long
            // as some neighbour can be reached.
            if (ToolId == UserToolId.MoveToAdjacent || ToolId == UserToolId.MoveAway)
            {
                return world.AreAnyNeighboursAccessible(at);
            }

            TerrainFlags flags = world.TerrainFlagsAt(at);

            // An agent count of zero keeps a plain move from targeting an occupied tile.
            return (flags & TerrainFlags.Viable) == TerrainFlags.Viable
                && (flags & TerrainFlags.Open) == TerrainFlags.Open
                && (flags & TerrainFlags.Submerged) == TerrainFlags.None
                && (flags & TerrainFlags.UnminedEarth) == TerrainFlags.None
                && world.AgentsAt(at).Count == 0;
        }

        /// <summary>
        /// Inside a drag volume no terrain or occupancy test is made.
        /// </summary>
        internal override bool CanBeUsedWithin(Location at, ThingId building, ToolInteractable world, Location volumeStart, Location volumeEnd) => true;

        internal override string Instructions(ThingId building) => "Select open terrain to move to";
    }
}
