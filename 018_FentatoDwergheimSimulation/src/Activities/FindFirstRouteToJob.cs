/*
 * Activity that builds the list of positions from which a job can be done and then delegates to a
 * FindFirstRouteToAnyInCluster search over them. The first Update only builds the list and the
 * finder; later Updates forward to the finder. Until the finder exists the status properties fall
 * back to BaseActivity, and Route stays null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fentato.Dwergheim.Simulation.Tools;
using Fentato.MathExtensions;
using Location = Fentato.Dwergheim.Models.Location;

namespace Fentato.Dwergheim.Simulation.Activities
{
    internal class FindFirstRouteToJob : BaseActivity
    {
        private readonly bool isPerformedFromAdjacent;
        private readonly Func<Location> jobLocationFunc;
        private FindFirstRouteToAnyInCluster finder;

        private Location jobLocation;

        public override bool DidSucceed => finder != null ? finder.DidSucceed : base.DidSucceed;
        public override bool IsComplete => finder != null ? finder.IsComplete : base.IsComplete;

        /// <summary>
        /// The finder's fail reason is used only once it has finished without success; otherwise
        /// the base reason is reported.
        /// </summary>
        public override Models.Provision FailReason => finder != null && finder.IsComplete && !finder.DidSucceed ? finder.FailReason : base.FailReason;

        internal ReadOnlyCollection<Location> Route => finder?.Route;

        public FindFirstRouteToJob(bool isPerformedFromAdjacent, Func<Location> jobLocationFunc)
        {
            this.isPerformedFromAdjacent = isPerformedFromAdjacent;
            this.jobLocationFunc = jobLocationFunc;
        }

        public FindFirstRouteToJob(bool isPerformedFromAdjacent, Location jobLocation)
        {
            this.isPerformedFromAdjacent = isPerformedFromAdjacent;
            this.jobLocation = jobLocation;
        }

        public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
        {
            if (finder == null)
            {
                // The delegate form is evaluated at the first Update after each Reset, so the
                // location reflects the world at that moment; the fixed-location form keeps its
                // constructor value.
                if (jobLocationFunc != null) { jobLocation = jobLocationFunc(); }
                // With isPerformedFromAdjacent the candidate positions come from the world;
                // otherwise the job tile itself is the only destination.
                List<Location> destinations = isPerformedFromAdjacent ? world.FindPositionsForJobAdjacent(jobLocation, performer, false) : new List<Location> { jobLocation };
                if (destinations == null || destinations.Count == 0)
                {
                    Failed(Models.Provision.NoRoute);
                }
                else if (destinations.Count > 1)
                {
                    // With several positions all of them are searched;
                    // for example, 4 positions give a search over all 4.
                    List<Location> adjacentLocations = destinations.GetRange(0, destinations.Count);
                    // GetRange over the full count yields a separate list, so the finder's
                    // delegate does not hand out the destinations list itself.
                    finder = new FindFirstRouteToAnyInCluster(() => adjacentLocations);
                }
                else if (destinations.Count == 1)
                {
                    finder = new FindFirstRouteToAnyInCluster(() => destinations);
                }
            }
            else
            {
                finder.Update(deltaSeconds, performer, world);
            }
        }

        public override void Reset()
        {
            finder = null;
            base.Reset();
        }

        public override int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld)
        {
            // Before a finder exists the estimate is the world's Size.Volume(); inWorld must be a
            // ToolInteractable or the cast throws.
            return finder == null ? ((ToolInteractable)inWorld).Size.Volume() : finder.EstimatedUpdatesRemaining(performer, inWorld);
        }
    }
}
