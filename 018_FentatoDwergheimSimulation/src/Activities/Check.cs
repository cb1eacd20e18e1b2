/*
 * Base for branching activities: Update stores the result of DoCheck and always succeeds in the
 * same call. Progress then chooses the next activity, jumping to the successor's index when the
 * stored result is true and otherwise moving on by one. Subclasses either override DoCheck or, as
 * with a timed check, set shouldProgressToSuccessor themselves.
 */
namespace Fentato.Dwergheim.Simulation.Activities
{
    using System.Collections.Generic;
    using MathExtensions = Fentato.MathExtensions;

    internal abstract class Check : BaseActivity
    {
        private readonly Activity successor;
        /// <summary>
        /// Protected so that subclasses overriding Update can decide the jump themselves.
        /// </summary>
        protected bool shouldProgressToSuccessor;

        protected Check(Activity successor)
        {
            this.successor = successor;
        }

        internal virtual bool DoCheck(Acting performer, ActivityInteractable world)
        {
            // The default is true, so a subclass that does not override this always jumps to the
            // successor.
            return true;
        }

        public override void Update(MathExtensions.FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
        {
            shouldProgressToSuccessor = DoCheck(performer, world);
            Succeeded();
        }

        public override int Progress(int currentProgress, IList<Activity> activities)
        {
            if (DidSucceed && shouldProgressToSuccessor)
            {
                // Reset any lazy actions that will now no longer be reachable such
                // that they will not short-circuit if given the opportunity again.
                int indexOfThis = activities.IndexOf(this);
                int indexOfSuccessor = activities.IndexOf(successor);
                // Example: activities [A, B, C, this] with successor B resets B, C and this, then
                // returns 1; when the successor comes after this, the loop resets nothing.
                for (int i = indexOfSuccessor; i <= indexOfThis; ++i)
                {
                    activities[i].Reset();
                }

                // Progress to the successor
                return indexOfSuccessor;
            }
            else
            {
                // A check that found false simply moves to the following activity.
                return currentProgress + 1;
            }
        }

        public override void Reset()
        {
            shouldProgressToSuccessor = false;
            base.Reset();
        }

        public override int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld)
        {
            return 1;
        }
    }
}
