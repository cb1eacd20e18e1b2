/*
 * Waits up to checkDuration for dangers around the performer, querying them again and replacing
 * Dangers on each update. If any dangers are found, it succeeds without jumping, so the following
 * activity runs next. If none are found by the time checkDuration is reached, it jumps to the
 * no-danger activity, and until then it stays incomplete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Jobs;
using MathExtensions = Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities
{
    internal class CheckForDangers : Check
    {
        private readonly MathExtensions.FixedPoint checkDuration;
        private System.Func<Location, ActivityInteractable, IEnumerable<Location>> getDangers;
        /// <summary>
        /// Readable by others after the check and replaced on every update; Reset does not clear
        /// it.
        /// </summary>
        internal IEnumerable<Location> Dangers = new List<Location>();
        private MathExtensions.FixedPoint progress;

        public CheckForDangers(MathExtensions.FixedPoint checkDuration, Func<Location, ActivityInteractable, IEnumerable<Location>> getDangers, Activity noDangerActivity)
            : base(noDangerActivity)
        {
            this.checkDuration = checkDuration;
            this.getDangers = getDangers;
        }

        public override void Update(MathExtensions.FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
        {
            progress += deltaSeconds;
            Dangers = getDangers(performer.Location, world);
            // Since we are checking for dangers for the whole tribe, if any dangers are found,
            // the tribe shouldn't act, and shouldn't move away after searching for dangers.
            if (Dangers.Count() > 0)
            {
                Succeeded();
            }
            else
            {
                // Example: with checkDuration 3 and deltaSeconds 1 and no dangers, the third
                // update completes and jumps to the successor.
                if (progress >= checkDuration)
                {
                    shouldProgressToSuccessor = true;
                    Succeeded();
                }
            }
        }

        public override void Reset()
        {
            progress = MathExtensions.FixedPoint.Zero;
            base.Reset();
        }
    }
}
