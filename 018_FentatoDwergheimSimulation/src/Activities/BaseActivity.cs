using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using MathExtensions = Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities
{
    /// <summary>
    /// Base for activities: tracks completion and success, and leaves subclasses to override
    /// update, estimation and cleanup.
    /// </summary>
    internal abstract class BaseActivity : Activity
    {
        // Assume that a job has 10 activities on average.
        internal static readonly MathExtensions.FixedPoint DurationFactorForEstimates = MathExtensions.FixedPoint.FromInt(10);

        /// <summary>
        /// Defaults to idle; activities that do real work override this to false.
        /// </summary>
        public virtual bool IsIdle => true;
        public virtual bool DidSucceed { get; private set; }
        public virtual bool IsComplete { get; private set; }

        public virtual bool IsWalking => false;

        public virtual Provision FailReason { get; private set; } = Provision.Nothing;

        /// <summary>
        /// Zero by default, so an activity that does not override this adds nothing to a job's time
        /// estimate.
        /// </summary>
        public virtual int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld)
        {
            return 0;
        }

        /// <summary>
        /// Clears both flags before Cleanup so the activity can run again from the start.
        /// </summary>
        public virtual void Reset()
        {
            DidSucceed = false;
            IsComplete = false;
            Cleanup();
        }

        public virtual void Update(MathExtensions.FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
        {
        }

        /**
         * Given the current progress level and collection of activities, return the new
         * current level.
         *
         * Return whatever makes sense. There are cases where two consecutive activities
         * would work the same way on a given progressed result. For example, the nth and
         * (n+1)th shovel of earth would result in the same outcome of having done n+1
         * shovels, so one of them can effectively be skipped.
         */
        public virtual int Progress(int currentProgress, IList<Activity> activities)
        {
            // Default moves to the next activity in the list; Check overrides this to jump back to
            // a successor.
            return currentProgress + 1;
        }

        public virtual void Cancel(ActivityInteractable world)
        {
        }

        public virtual void Reverse(Acting performer, ActivityInteractable world)
        {
            Cleanup();
        }

        protected virtual void Cleanup()
        {
        }

        /// <summary>
        /// The only path that sets IsComplete; Cleanup always runs last, after both flags are set.
        /// </summary>
        protected void Finished(bool successfully)
        {
            if (successfully)
            {
                Log.Debug($"Success: {GetType().Name}");
            }
            else
            {
                Log.Debug($"Fail: {GetType().Name}");
            }

            DidSucceed = successfully;
            IsComplete = true;
            Cleanup();
        }

        protected void Succeeded()
        {
            Finished(true);
        }

        protected void Failed()
        {
            Failed(Provision.Nothing);
        }

        /// <summary>
        /// FailReason is set before Finished so it is already in place once IsComplete turns true.
        /// </summary>
        protected void Failed(Provision reason)
        {
            FailReason = reason;
            Finished(false);
        }
    }
}
