using System;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Entities.Agents
{
    /// <summary>
    /// Hit points between 0 and a maximum that is worked out afresh on every read (an agent's
    /// maximum follows its characteristics), plus the skeleton that carries its injuries.
    /// </summary>
    internal class Health
    {
        /// <summary>
        /// Points healed per second of sleep: a little under 50 over one night.
        /// </summary>
        internal static readonly FixedPoint SleepingRecoveryRate = FixedPoint.FromFloat(0.1f);

        /// <summary>
        /// Changes are tracked for the legend from one hit point.
        /// </summary>
        private static readonly FixedPoint ChangeThreshold = FixedPoint.One;

        private readonly Func<FixedPoint> max;
        private readonly FeatureChange increase = new FeatureChange(ChangeThreshold);
        private readonly FeatureChange decrease = new FeatureChange(ChangeThreshold);

        internal FixedPoint Value { get; private set; }
        internal FixedPoint Max => max();
        internal readonly Skeleton Skeleton;

        /// <summary>
        /// Full health with an unhurt dwarf's body.
        /// </summary>
        internal Health(Func<FixedPoint> max) : this(max(), max)
        {
        }

        /// <summary>
        /// Saves from before skeletons were stored get an unhurt dwarf's body.
        /// </summary>
        internal Health(FixedPoint value, Func<FixedPoint> max)
            : this(value, max, new Skeleton(SkeletonTemplate.Skeletons[ThingId.BodyTemplateDwarf]))
        {
        }

        internal Health(FixedPoint value, Func<FixedPoint> max, Skeleton skeleton)
        {
            this.max = max;
            Value = value;
            Skeleton = skeleton;
        }

        /// <summary>
        /// Health never goes below zero; zero means dead.
        /// </summary>
        internal void Reduce(FixedPoint amount, ThingId reason)
        {
            decrease.UpdateForChange(amount, reason);
            Value = FixedPoint.Max(Value - amount, FixedPoint.Zero);
        }

        /// <summary>
        /// Health never goes above the current maximum.
        /// </summary>
        internal void Increase(FixedPoint amount, ThingId reason)
        {
            increase.UpdateForChange(amount, reason);
            Value = FixedPoint.Min(Value + amount, Max);
        }

        /// <summary>
        /// Injuries heal with time (those that need sleep only while sleeping).
        /// </summary>
        internal void Update(FixedPoint deltaSeconds, bool isSleeping)
        {
            Skeleton.Update(deltaSeconds, isSleeping);
            increase.Update(deltaSeconds);
            decrease.Update(deltaSeconds);
        }

        internal HealthDisplay DisplayModel()
        {
            FixedPoint maximum = Max;
            float portion = maximum > FixedPoint.Zero ? (int)((Value / maximum).FloatValue * 100f) / 100f : 0f;
            return new HealthDisplay(new BarValues(portion, increase.CurrentMagnitude, increase.CurrentReason, decrease.CurrentMagnitude, decrease.CurrentReason));
        }
    }
}
