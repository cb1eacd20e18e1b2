using Fentato.Dwergheim.Models;
using Fentato.MathExtensions;
using System.Collections.Generic;

namespace Fentato.Dwergheim.Simulation.Activities
{
    /// <summary>
    /// A single step in an agent's activity sequence, advanced by Update until it is complete.
    /// </summary>
    interface Activity
    {
        bool IsIdle { get; }
        /// <summary>
        /// When complete, can be subject to verification by island agents, or removed from sequence.
        /// </summary>
        bool IsComplete { get; }
        /// <summary>
        /// Can only be true when complete, intended to be used for verification or rollback scenario
        /// in case an agent should visit a point where it cannot complete its activity.
        /// </summary>
        bool DidSucceed { get; }
        /// <summary>
        /// Only meaningful when the activity completed without success.
        /// </summary>
        Provision FailReason { get; }
        bool IsWalking { get; }

        void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world);
        /// <summary>
        /// Returns the new progress index into activities once this activity has moved on.
        /// </summary>
        int Progress(int currentProgress, IList<Activity> activities);
        void Reset();
        int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld);
        /// <summary>
        /// Undoes the activity's effects on the world, unlike Cancel, which only stops it.
        /// </summary>
        void Reverse(Acting performer, ActivityInteractable world);
        void Cancel(ActivityInteractable world);
    }
}
