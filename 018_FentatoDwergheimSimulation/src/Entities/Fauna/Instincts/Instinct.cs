using System.Collections.Generic;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Entities.Fauna.Instincts
{
    /// <summary>
    /// What an animal does in place of a job: a described list of activities run in order at a
    /// priority. Unlike a job it has no fallback options and no retries; the first failing
    /// activity ends it. Higher priorities win over lower ones.
    /// </summary>
    internal class Instinct
    {
        internal readonly string Description;
        internal readonly int Priority;

        private readonly List<Activity> activities;
        private int progress;

        internal bool IsComplete { get; private set; }
        /// <summary>
        /// Only meaningful once IsComplete is true.
        /// </summary>
        internal bool DidSucceed { get; private set; }

        internal Instinct(string description, int priority, List<Activity> activities)
        {
            Description = description;
            Priority = priority;
            this.activities = activities;
        }

        internal void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
        {
            if (IsComplete)
            {
                return;
            }

            if (progress >= activities.Count)
            {
                Finish(true);
                return;
            }

            // As in a job: an activity finished since the last update moves progress first, then
            // the current activity runs and is checked again.
            CheckProgress(activities[progress]);
            if (!IsComplete)
            {
                Activity activity = activities[progress];
                activity.Update(deltaSeconds, performer, world);
                CheckProgress(activity);
            }
        }

        /// <summary>
        /// Stops the running activity and ends the instinct unsuccessfully.
        /// </summary>
        internal void Cancel(ActivityInteractable world)
        {
            if (!IsComplete)
            {
                if (progress < activities.Count)
                {
                    activities[progress].Cancel(world);
                }
                Finish(false);
            }
        }

        private void CheckProgress(Activity activity)
        {
            if (activity.IsComplete)
            {
                if (activity.DidSucceed)
                {
                    // The activity chooses the next index; a check may send progress back.
                    progress = activity.Progress(progress, activities);
                    if (progress >= activities.Count)
                    {
                        Finish(true);
                    }
                }
                else
                {
                    Finish(false);
                }
            }
        }

        /// <summary>
        /// Resetting every activity hands route finders still held by unfinished ones back to
        /// their pools.
        /// </summary>
        private void Finish(bool successfully)
        {
            IsComplete = true;
            DidSucceed = successfully;
            foreach (Activity activity in activities)
            {
                activity.Reset();
            }
        }
    }
}
