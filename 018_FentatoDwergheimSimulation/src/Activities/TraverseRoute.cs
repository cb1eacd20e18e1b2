/*
 * Moves an actor along a route of grid locations over successive updates, turning elapsed time and
 * speed into distance and spending it one step at a time. Update fetches the route from routeFunc
 * on each tick, so callers can swap the route. It queues move transactions through the performer,
 * and those transactions report back through SetProgress, FinishedTraverseRoute and SetDiversion.
 * While a diversion activity is set, it runs in place of walking, and when it succeeds the
 * activity rejoins the route at the performer's current cell. Subclasses reuse progress,
 * stepProgress and routeFunc to replace or end the route.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fentato.AI;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.AI;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Entities.Fauna;
using Fentato.Dwergheim.Simulation.Jobs;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities
{
    class TraverseRoute : BaseActivity
    {
        /// <summary>
        /// Only consulted when routeFunc yields null, to estimate the remaining updates from the
        /// block distance to this approximate destination.
        /// </summary>
        readonly Func<Location> apprximateDestinationFunc;
        protected Func<ReadOnlyCollection <Location>> routeFunc;
        /// <summary>
        /// Route index of the performer's current cell; move transactions set it through
        /// SetProgress, and Update's step loop does not change it directly.
        /// </summary>
        protected int progress;
        /// <summary>
        /// Distance accumulated but not yet spent on steps; any remainder smaller than a step's
        /// cost carries over to the next update.
        /// </summary>
        protected FixedPoint stepProgress;
        /// <summary>
        /// While this is non-null, the diversion runs instead of walking; move transactions set it
        /// through SetDiversion.
        /// </summary>
        Activity diversion;
        /// <summary>
        /// Distance units per orthogonal step; a diagonal costs RootTwo times this, about 14.14.
        /// </summary>
        internal static readonly FixedPoint OneStepDistance = FixedPoint.FromInt(10);
        static readonly FixedPoint RootTwo = FixedPoint.FromFloat(1.4142151f);
        static readonly FixedPoint RootTwoMinusOne = FixedPoint.FromFloat(0.4142151f); // to make a diagonal step, you need two steps based at a length of 1, with one step shared by the diagonal
        int maxOccupancy;

        public override bool IsWalking => true;

        public TraverseRoute(Func<Location> apprximateDestinationFunc, Func<ReadOnlyCollection<Location>> routeFunc, int maxOccupancy = 0)
        {
            this.apprximateDestinationFunc = apprximateDestinationFunc;
            this.routeFunc = routeFunc;
            this.maxOccupancy = maxOccupancy;
        }

        public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
        {
            if (UpdateDiversion(deltaSeconds, performer, world)) { return; }

            var route = routeFunc();
            if (route == null)
            {
                Failed();
                return;
            }

            var thisTime = progress; // the simulated location we had before doing anything this turn
            var step = progress; // the simulated step we're moving on (current step initially)
            var spaceAvailable = true;
            var routeIndices = new List<int>(){ thisTime };
            // Example: speed 5 over 1 second adds 5, which is too little for a 10-unit step, so
            // nothing moves until a later update brings the total to 10.
            stepProgress += (deltaSeconds * performer.Speed);
            // Stops at the route's last index, when the remaining distance can't pay for the next
            // step, or at the first blocked segment.
            while (step < route.Count - 1 && stepProgress >= NextStepDistance(route, step) && spaceAvailable)
            {
                spaceAvailable = world.CanTraverseOneSpace(route[step], route[step + 1]);

                if (spaceAvailable)
                {
                    if (IsAlreadyDiagonal(route, step)) // currently diagonal distance
                    {
                        stepProgress -= RootTwoMinusOne * OneStepDistance; // since this is already a diagonal step, we only shift along the remaining distance
                    }
                    else if (CanMakeDiagonal(route, step) // current step is not currently diagonal, but next step could be
                             && world.CanTraverseOneSpace(route[step + 1], route[step + 2])) // we can make the diagonal step
                    {
                        step++; // fast forward through the skipped step
                        stepProgress -= RootTwoMinusOne * OneStepDistance; // since we're making this a diagonal step, we only advance along the distance of this step
                    }

                    // Together with the earlier deduction, a straight step costs 10 and a diagonal
                    // about 14.14; for example, 15 accumulated at an L-turn skips the corner cell
                    // and leaves about 0.86.
                    step++;
                    stepProgress -= OneStepDistance;
                    // Records each cell index reached, so that every consecutive pair later
                    // becomes one move transaction covering one or two indices.
                    routeIndices.Add(step);
                }
            }

            // No step fit this tick: only the end-of-route and blocked cases finish, and otherwise
            // the distance keeps accumulating.
            if (thisTime == step)
            {
                // if we didn't move at all but reached end of route, success
                if (step >= route.Count - 1)
                {
                    FinishedTraverseRoute(performer, true, world);
                    return;
                }

                // if we couldn't move because of obstruction from other agent, fail
                if (!spaceAvailable)
                {
                    FinishedTraverseRoute(performer, false, world);
                    return;
                }
            }
            else
            {
                // Queues one transaction per recorded segment, with an index delta of 1 or 2 as
                // its length; queuing stops once a diversion has been set.
                for (var i = 0; i < routeIndices.Count - 1 && diversion == null; i++)
                {
                    performer.AddMoveOneSpaceTransaction(
                        route, routeIndices[i], routeIndices[i + 1] - routeIndices[i],
                        world, SetProgress, FinishedTraverseRoute, SetDiversion, maxOccupancy);
                }
            }
        }

        void SetDiversion(Activity activity)
        {
            diversion = activity;
        }

        /// <summary>
        /// After a successful diversion the route is fetched again and progress scans forward to
        /// the performer's cell; a null route, or not finding that cell, fails with NoRoute. A
        /// failed diversion passes on its own fail reason.
        /// </summary>
        void CheckDiversionCompletion(Acting performer)
        {
            if (diversion.IsComplete)
            {
                if (diversion.DidSucceed)
                {
                    diversion = null;

                    // Jump back onto currently updated route
                    var route = routeFunc();
                    if (route == null)
                    {
                        Failed(Provision.NoRoute);
                        return;
                    }
                    while (progress < route.Count && performer.Location != route[progress]) { progress++; }
                    if (progress >= route.Count)
                    {
                        Failed(Provision.NoRoute);
                    }
                }
                else
                {
                    Failed(diversion.FailReason);
                    diversion = null;
                }
            }
        }

        /// <summary>
        /// With a route, counts the steps after progress, clamped at zero; without one, falls back
        /// to the block distance to the approximate destination.
        /// </summary>
        public override int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld)
        {
            var route = routeFunc();
            if (route == null)
            {
                var remainingBlocks = Location.BlockDistance(performer.Location, apprximateDestinationFunc());
                return EstimateUpdatesFromSteps(performer, FixedPoint.FromInt(remainingBlocks));
            }

            var stepsRemaining = FixedPoint.FromInt(Math.Max(0, route.Count - progress - 1));
            return EstimateUpdatesFromSteps(performer, stepsRemaining);
        }

        public override void Reset()
        {
            progress = 0;
            stepProgress = FixedPoint.Zero;
            base.Reset();
        }

        void SetProgress(int routeIndex)
        {
            progress = routeIndex;
        }

        /// <summary>
        /// Returns true whenever a diversion is still active after the first completion check, so
        /// the caller skips walking that tick even if the diversion finishes during this update.
        /// </summary>
        protected bool UpdateDiversion(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
        {
            if (diversion != null)
            {
                CheckDiversionCompletion(performer);

                if (diversion != null)
                {
                    diversion.Update(deltaSeconds, performer, world);
                    CheckDiversionCompletion(performer);
                    return true;
                }
            }

            return false;
        }

        protected virtual void FinishedTraverseRoute(Acting performer, bool successfully, ActivityInteractable world)
        {
            // Navigation experience grows with the route index reached, whether or not the
            // traversal succeeded.
            performer.ImproveCharacteristic(ThingId.Navigation, Skill.TinyGain * FixedPoint.FromInt(progress), ThingId.NavigationExp);
            Finished(successfully);
        }

        /// <summary>
        /// True at a turn: the next two segments exist, they change direction, the second is at
        /// most one block long, and the path does not return to the starting cell.
        /// </summary>
        bool CanMakeDiagonal(ReadOnlyCollection<Location> route, int current)
        {
            return current < route.Count - 2
                   && route[current + 1] - route[current] != route[current + 2] - route[current + 1]
                   && Location.BlockDistance(route[current + 1], route[current + 2]) <= 1
                   && route[current] != route[current + 2];
        }

        bool IsAlreadyDiagonal(ReadOnlyCollection<Location> route, int current)
        {
            // A segment spanning more than one block counts as already diagonal.
            return current < route.Count - 1 && Location.BlockDistance(route[current], route[current + 1]) > 1;
        }

        FixedPoint NextStepDistance(ReadOnlyCollection<Location> route, int current)
        {
            if (CanMakeDiagonal(route, current) || IsAlreadyDiagonal(route, current))
            {
                return RootTwo * OneStepDistance;
            }

            return OneStepDistance;
        }

        static int EstimateUpdatesFromSteps(Acting performer, FixedPoint stepsRemaining)
        {
            // Example: 5 steps at speed 5 give 5 × 10 / 5 = 10, which is then scaled by
            // DurationFactorForEstimates.
            return ((stepsRemaining * OneStepDistance / performer.Speed) * DurationFactorForEstimates).IntValue;
        }
    }
}
