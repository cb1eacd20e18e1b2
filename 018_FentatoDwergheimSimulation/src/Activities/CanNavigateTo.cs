/*
 * Decides in one update whether the performer can reach a destination and succeeds or fails with
 * NoRoute. The destination is read from a function at update time, so it reflects the world when
 * the check runs. When the job is done from an adjacent tile, reachability is judged by region
 * segments instead of a direct navigation query.
 */
using System;
using System.Linq;
using Fentato.Dwergheim.Simulation.AI;
using MathExtensions = Fentato.MathExtensions;
using Location = Fentato.Dwergheim.Models.Location;

namespace Fentato.Dwergheim.Simulation.Activities
{
    internal class CanNavigateTo : BaseActivity
    {
        private readonly Func<Location> locationFunc;
        private readonly bool isPerformedFromAdjacent;

        public CanNavigateTo(Func<Location> locationFunc, bool isPerformedFromAdjacent)
        {
            this.locationFunc = locationFunc;
            this.isPerformedFromAdjacent = isPerformedFromAdjacent;
        }

        public override void Update(
            MathExtensions.FixedPoint deltaSeconds,
            Acting performer,
            ActivityInteractable world)
        {
            Location destination = locationFunc();
            bool success = false;
            // Whether it is possible to move from one point to another follows from
            // both points lying in the same region, so regions can be compared.
            if (destination.IsValid)
            {
                // Success needs the performer's segment to be among the segments of the usable
                // positions next to the destination; if there are none, the check fails.
                if (isPerformedFromAdjacent)
                {
                    success = world.FindPositionsForJobAdjacent(destination, performer, false)
                        .Select(adjacent => world.RegionContaining(adjacent).Segment.Id)
                        .ToHashSet()
                        .Contains(world.RegionContaining(performer.Location).Segment.Id);
                }
                else
                {
                    // Without the adjacent mode, the world answers reachability of the destination
                    // itself.
                    success = world.CanNavigate(performer.Location, destination);
                }
            }

            if (success)
            {
                Succeeded();
            }
            else
            {
                Failed(Models.Provision.NoRoute);
            }
        }

        public override int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld)
        {
            return 1;
        }
    }
}
