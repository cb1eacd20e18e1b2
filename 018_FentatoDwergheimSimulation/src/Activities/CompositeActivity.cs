/*
 * Runs a list of activities as one sequence, with progress as the index of the current step. Each
 * update first checks whether the current step has already completed. It then updates the step
 * that is current now and checks it again. On success, the child's Progress method chooses the
 * next index from the current one and the list, so steps need not advance by exactly one. An index
 * at or past the list's end makes the composite succeed. A failed child fails the composite with
 * its reason unless a subclass overrides ActivityFailed.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.MathExtensions;
using System.Collections.Generic;

namespace Fentato.Dwergheim.Simulation.Activities
{
    internal class CompositeActivity : BaseActivity
    {
        protected readonly List<Activity> activities;
        /// <summary>
        /// Index of the current step. It is only ever set to 0 or to the value a child's Progress
        /// returns.
        /// </summary>
        protected int progress;

        internal CompositeActivity(List<Activity> activities)
        {
            this.activities = activities;
        }

        public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
        {
            // The list must be non-empty, and progress must be below its count, or this indexing
            // throws.
            var currentActivity = activities[this.progress]; 
            CheckProgress(currentActivity);

            if (!IsComplete)
            {
                // Read again because CheckProgress may have moved the index to a different step.
                currentActivity = activities[this.progress];
                currentActivity.Update(deltaSeconds, performer, world);
                CheckProgress(currentActivity);
            }
        }

        /// <summary>
        /// Starts the sequence again from its first step, with every step reset.
        /// </summary>
        public override void Reset()
        {
            foreach (var activity in activities)
            {
                activity.Reset();
            }
            this.progress = 0;
            base.Reset();
        }

        private void CheckProgress(Activity currentActivity)
        {
            if (currentActivity.IsComplete)
            {
                if (currentActivity.DidSucceed)
                {
                    this.progress = currentActivity.Progress(this.progress, activities);
                    if (this.progress >= activities.Count)
                    {
                        Succeeded();
                    }
                }
                else
                {
                    ActivityFailed(currentActivity);
                }
            }
        }

        /// <summary>
        /// Hook for subclasses to handle a failed step differently. By default the composite fails
        /// with the step's reason.
        /// </summary>
        protected virtual void ActivityFailed(Activity failingActivity)
        {
            Failed(failingActivity.FailReason);
        }
    }
}
