/*
 * Runs a unit of agent work as an ordered list of activities, with fallback lists tried in turn
 * when an activity fails. Each Update checks the activity at the progress index, lets it run, and
 * checks again; the activity itself picks the next index through Progress. A failed activity moves
 * the job to the next option list. Once every option has failed, the retry counter rises and
 * Reverse undoes the finished activities and resets progress to the first option. The job ends as
 * succeeded when progress passes the end of the current list, or as failed when retries reach
 * maxRetries.
 */
using Fentato.MathExtensions;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using System;
using System.Collections.Generic;

using System.Linq;

namespace Fentato.Dwergheim.Simulation.Jobs
{
    internal class Job : Workable
    {
        public string TribeId { get; }
        public string Name { get; }
        public string FailSentence { get; }
        public Provision FailReason { get; private set; } = Provision.Nothing;

        #region Actual figures, exposed for UI

        public int Priority { get; set; }

        public Func<Agent, Location, bool> MeetsRequirementsFunc { get; }
        public Location Location { get; }
        public bool IsComplete { get; private set; }
        public bool DidSucceed { get; private set; }
        public bool WasCancelled { get; private set; }
        public JobIndicatorId JobIndicator { get; private set; }
        public ItemFlags RequiredEquipment { get; private set; }

        #endregion

        /// <summary>
        /// Each inner list is one alternative sequence of activities; index 0 is tried first.
        /// </summary>
        private readonly List<List<Activity>> options;
        private List<Activity> currentOption;
        private readonly int maxRetries;

        #region Progress

        /// <summary>
        /// Index of the activity being performed within currentOption; reaching currentOption.Count
        /// means the option is finished.
        /// </summary>
        private int progress;
        /// <summary>
        /// Counts full passes through all options that ended in failure; Reset leaves it untouched,
        /// so retries add up across Reverse calls.
        /// </summary>
        private int retryCount;
        private int previousProgress;
        /// <summary>
        /// Index into options of the list held in currentOption.
        /// </summary>
        private int optionsProgress;

        #endregion

        #region UI

        /// <summary>
        /// Because Reset does not clear retryCount, a job that was reversed after a failed pass
        /// still reports progress here.
        /// </summary>
        public bool HasProgressed => progress > 0 || optionsProgress > 0 || retryCount > 0 || IsComplete;
        /// <summary>
        /// The range check keeps this false, instead of throwing, once progress has run past the
        /// last activity.
        /// </summary>
        public bool IsWalking => progress >= 0 && progress < currentOption.Count && currentOption[progress].IsWalking;

        #endregion

        /// <summary>
        /// Takes a single activity sequence and accepts any agent at any location.
        /// </summary>
        internal Job(string tribeId, string name, string failSentence, int priority, List<Activity> activities, int maxRetries, JobIndicatorId jobIndicator)
            : this(tribeId, name, failSentence, priority,  activities, maxRetries, jobIndicator, (_, __) => true, Location.Anywhere, ItemFlags.None)
        {

        }

        internal Job(string tribeId, string name, string failSentence, int priority, List<List<Activity>> options, int maxRetries, JobIndicatorId jobIndicator)
            : this(tribeId, name, failSentence, priority, options, maxRetries, jobIndicator, (_, __) => true, Location.Anywhere, ItemFlags.None)
        {

        }

        /// <summary>
        /// Wraps the single sequence as the only option, so a failure there goes straight to the
        /// retry path.
        /// </summary>
        internal Job(string tribeId, string name, string failSentence, int priority, List<Activity> activities, int maxRetries, JobIndicatorId jobIndicator, Func<Agent, Location, bool> meetsRequirementsFunc, Location location, ItemFlags requiredEquipment = ItemFlags.None)
            : this(tribeId, name, failSentence, priority,  new List<List<Activity>>{activities}, maxRetries, jobIndicator, meetsRequirementsFunc, location, requiredEquipment)
        {

        }

        /// <summary>
        /// options[0] is read at once, so an empty options list throws here.
        /// </summary>
        internal Job(string tribeId, string name, string failSentence, int priority, List<List<Activity>> options, int maxRetries, JobIndicatorId jobIndicator, Func<Agent, Location, bool> meetsRequirementsFunc, Location location, ItemFlags requiredEquipment = ItemFlags.None)
        {
            TribeId = tribeId;
            Name = name;
            FailSentence = failSentence;
            Priority = priority;
            MeetsRequirementsFunc = meetsRequirementsFunc;
            Location = location;
            this.options = options;
            currentOption = options[0];
            this.maxRetries = maxRetries;
            JobIndicator = jobIndicator;

            optionsProgress = 0;
            previousProgress = -1;
            progress = 0;
            retryCount = 0;
            DidSucceed = false;
            IsComplete = false;
            RequiredEquipment = requiredEquipment;
        }

        #region Player Facing

        public void Update(FixedPoint deltaSeconds, Agent performer, AgentInteractable world)
        {
            previousProgress = progress;

            // Nothing runs once progress has reached the end of the option.
            if (progress < currentOption.Count)
            {
                var activity = currentOption[progress];
                // The first check catches an activity that finished outside this call, before it
                // is updated again.
                CheckProgress(activity, performer, world);

                if (!IsComplete)
                {
                    // Re-read because the check above may have advanced progress, switched to
                    // another option or reset to index 0.
                    activity = currentOption[progress];
                    activity.Update(deltaSeconds, performer, world);
                    CheckProgress(activity, performer, world);
                }
            }
        }

        public int EstimatedUpdatesRemaining(Agent agent, AgentInteractable inWorld)
        {
            var total = 0;

            // A cancelled job reports 0.
            if (!WasCancelled)
            {
                // Only the remaining activities of the current option are summed; fallback options
                // are not counted.
                for (int p = progress; p < currentOption.Count; p++)
                {
                    var estimate = currentOption[p].EstimatedUpdatesRemaining(agent, inWorld);
                    // An int.MaxValue estimate from any activity makes the whole estimate
                    // unbounded instead of being added to the total.
                    if (estimate == int.MaxValue)
                        return int.MaxValue;

                    total += estimate;
                }
            }

            return total;
        }

        public void Cancel(ActivityInteractable world)
        {
            // The WasCancelled check makes repeated calls cancel the activity only once.
            if (progress < currentOption.Count && !WasCancelled)
                currentOption[progress].Cancel(world);

            WasCancelled = true;
        }

        public void Reverse(Agent agent, ActivityInteractable world)
        {
            // Undoes the current option from the progress index back to the first activity,
            // including the one in progress.
            for (int p = progress; p >= 0; p--)
            {
                currentOption[p].Reverse(agent, world);
            }

            // Then undoes each earlier option in full, latest first; options after optionsProgress
            // were never started.
            for (int o = optionsProgress - 1; o >= 0; o--)
            {
                var option = options[o];
                for (int p = option.Count - 1; p >= 0; p--)
                {
                    option[p].Reverse(agent, world);
                }
            }

            Reset();
        }

        public bool CheckForCompletion(Agent performer, ActivityInteractable world)
        {
            // Checks only when the job is on its last activity, e.g. at progress 2 of 3, so a
            // finished final step is recognised without another Update.
            if (progress == (currentOption.Count - 1))
            {
                var activity = currentOption[progress];

                CheckProgress(activity, performer, world);

                return IsComplete;
            }

            return false;
        }

        private void CheckProgress(Activity currentActivity, Agent performer, ActivityInteractable world)
        {
            if (currentActivity.IsComplete)
            {
                if (currentActivity.DidSucceed)
                {
                    // The activity returns the next index; in a 3-step list at progress 2, a
                    // result of 3 marks the job complete and successful.
                    progress = currentActivity.Progress(progress, currentOption);
                    IsComplete = progress >= currentOption.Count;
                    DidSucceed = IsComplete;
                }
                else
                {
                    // With 2 options, a failure in option 0 moves to option 1 at step 0; a failure
                    // in option 1 falls through to retrying.
                    if (optionsProgress < (options.Count - 1))
                    {
                        optionsProgress++;
                        previousProgress = -1;
                        progress = 0;
                        currentOption = options[optionsProgress];
                    }
                    else
                    {
                        retryCount++;

                        // With maxRetries 3, the third failed pass ends the job; earlier passes
                        // only reverse and start over.
                        if (retryCount >= maxRetries)
                        {
                            DidSucceed = false;
                            IsComplete = true;
                            FailReason = currentActivity.FailReason;
                        }

                        // Reverse runs on every failed pass, including the final one, returning
                        // progress and currentOption to the first option.
                        Reverse(performer, world);
                    }
                }
            }
        }

        /// <summary>
        /// Resets every activity of every option and the position, but leaves retryCount,
        /// IsComplete, DidSucceed and FailReason as they are.
        /// </summary>
        private void Reset()
        {
            foreach (var option in options)
            {
                foreach (var activity in option)
                {
                    activity.Reset();
                }
            }

            previousProgress = -1;
            progress = 0;
            optionsProgress = 0;
            currentOption = options[0];
            WasCancelled = false;
        }
        #endregion
    }
}
