using Fentato.Dwergheim.Models;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Entities.Agents
{
    /// <summary>
    /// Remembers the recent changes to one feature (a need, skill, relationship...) so the legend
    /// can show an arrow beside its bar: magnitude 0 shows nothing, 1 a small arrow once the
    /// changes add up to the threshold, 2 a large arrow at 32 times the threshold. The arrow and
    /// the reason of the latest counted change stay for ShowDuration seconds after the last
    /// change, then clear.
    /// </summary>
    internal class FeatureChange
    {
        private static readonly FixedPoint ShowDuration = FixedPoint.FromInt(5);
        private static readonly FixedPoint LargeFactor = FixedPoint.FromInt(32);

        private readonly FixedPoint threshold;
        private readonly FixedPoint largeThreshold;
        private FixedPoint recentAmount;
        private FixedPoint timeLeft;

        internal int CurrentMagnitude { get; private set; }
        internal ThingId CurrentReason { get; private set; } = ThingId.Empty;

        internal FeatureChange(FixedPoint threshold)
        {
            this.threshold = threshold;
            largeThreshold = threshold * LargeFactor;
        }

        internal void Update(FixedPoint deltaSeconds)
        {
            if (timeLeft > FixedPoint.Zero)
            {
                timeLeft -= deltaSeconds;
                if (timeLeft <= FixedPoint.Zero)
                {
                    recentAmount = FixedPoint.Zero;
                    CurrentMagnitude = 0;
                    CurrentReason = ThingId.Empty;
                }
            }
        }

        /// <summary>
        /// Amount is the size of the change, never negative; callers keep increases and decreases
        /// in separate trackers. The sum is capped at the large threshold so it cannot overflow.
        /// </summary>
        internal void UpdateForChange(FixedPoint amount, ThingId reason)
        {
            recentAmount = FixedPoint.Min(recentAmount + FixedPoint.Abs(amount), largeThreshold);
            timeLeft = ShowDuration;
            if (recentAmount >= threshold)
            {
                CurrentReason = reason;
                CurrentMagnitude = recentAmount >= largeThreshold ? 2 : 1;
            }
        }
    }
}
