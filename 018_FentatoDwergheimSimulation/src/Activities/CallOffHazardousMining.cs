/*
 * Finishes in a single update: it fails with a hazard reason when MineEarthJobFactory reports a
 * mining hazard at the location for the building, and succeeds otherwise.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Jobs;
using Fentato.Dwergheim.Simulation.Jobs.JobFactories;
using MathExtensions = Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities
{
    internal class CallOffHazardousMining : BaseActivity
    {
        private readonly Location location;
        private readonly ThingId building;

        public override bool IsIdle => false;

        internal CallOffHazardousMining(Location location, ThingId building)
        {
            this.location = location;
            this.building = building;
        }

        public override void Update(
            MathExtensions.FixedPoint deltaSeconds,
            Acting performer,
            ActivityInteractable world)
        {
            // ThingId.Nothing means no hazard was found; any other value becomes the reason
            // carried in the failure's Provision.
            ThingId reason = MineEarthJobFactory.MiningHazardAt(location, building, world);
            if (reason != ThingId.Nothing)
            {
                Failed(Models.Provision.Hazard(reason));
            }
            else
            {
                Succeeded();
            }
        }

        public override void Reset()
        {
            base.Reset();
        }

        public override int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld)
        {
            // Always 1, because Update always finishes the activity in one call.
            return 1;
        }
    }
}
