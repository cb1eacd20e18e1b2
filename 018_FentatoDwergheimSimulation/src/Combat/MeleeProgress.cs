/*
 * Result of one melee update: either still running (the parameterless constructor) or complete
 * with success or failure. Success and Fail are shared instances, and none of the instances built
 * here carry a maneuver.
 */
using Fentato.Dwergheim.Simulation.Activities;

namespace Fentato.Dwergheim.Simulation.Combat
{
    internal class MeleeProgress
    {
        internal static MeleeProgress Success = new MeleeProgress(isComplete: true, didSucceed: true, maneuver: null);
        internal static MeleeProgress Fail = new MeleeProgress(isComplete: true, didSucceed: false, maneuver: null);
        internal readonly bool IsComplete;
        internal readonly bool DidSucceed;
        internal readonly Activity? Maneuver;

        internal MeleeProgress() : this(isComplete: false, didSucceed: false, maneuver: null) { }

        internal MeleeProgress(bool isComplete, bool didSucceed, Activity? maneuver)
        {
            IsComplete = isComplete;
            DidSucceed = didSucceed;
            Maneuver = maneuver;
        }
    }
}
