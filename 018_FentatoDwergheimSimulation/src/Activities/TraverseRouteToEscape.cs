/*
 * Takes the actor off the map and succeeds as soon as it stands on any border cell; anywhere else
 * it walks like TraverseRoute. The cast to the tool interface always holds, because
 * ActivityInteractable extends it, and it supplies the map width and height.
 */
using System;
using System.Collections.ObjectModel;
using Fentato.AI;
using Fentato.Dwergheim.Models;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities
{
    class TraverseRouteToEscape : TraverseRoute
    {
        public TraverseRouteToEscape(Func<Location> targetLocationFunc, Func<ReadOnlyCollection<Location>> initialRouteFunc, int maxOccupancy = 0) : base(targetLocationFunc, initialRouteFunc, maxOccupancy) {}

        public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
        {
            // Already near an edge, fully escape now
            if (performer.Location.X == 0 || performer.Location.X == ((Tools.ToolInteractable)world).Size.Width - 1 || performer.Location.Y == 0 || performer.Location.Y == ((Tools.ToolInteractable)world).Size.Height - 1)
            {
                world.Remove(performer);
                Succeeded();
                return;
            }

            // Otherwise, traverse as normal
            base.Update(deltaSeconds, performer, world);
        }
    }
}
