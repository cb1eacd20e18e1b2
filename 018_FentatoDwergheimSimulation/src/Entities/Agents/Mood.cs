using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Entities.Agents
{
    /// <summary>
    /// How an agent feels, from 0 to Max with Normal (90) in the middle. Events adjust a base
    /// value; lasting modifiers add to it until they expire. Value is the sum, kept within 0 to
    /// Max.
    /// </summary>
    internal class Mood
    {
        internal static readonly FixedPoint Max = Values.Max;
        internal static readonly FixedPoint Fine = FixedPoint.FromInt(138);
        internal static readonly FixedPoint Content = FixedPoint.FromInt(106);
        internal static readonly FixedPoint Normal = FixedPoint.FromInt(90);
        internal static readonly FixedPoint Discontented = FixedPoint.FromInt(74);
        internal static readonly FixedPoint Poor = FixedPoint.FromInt(42);
        internal static readonly FixedPoint Terrible = FixedPoint.FromInt(10);

        /// <summary>
        /// Each change is 32 times the one before it; TinyChange is 1/32400, so LargeChange is
        /// about 1.01.
        /// </summary>
        internal static readonly FixedPoint TinyChange = FixedPoint.FromFloat((float)1 / 32400);
        internal static readonly FixedPoint SmallChange = TinyChange * FixedPoint.FromInt(32);
        internal static readonly FixedPoint MediumChange = SmallChange * FixedPoint.FromInt(32);
        internal static readonly FixedPoint LargeChange = MediumChange * FixedPoint.FromInt(32);

        /// <summary>
        /// The drop for the death of someone known, before the relationship is added.
        /// </summary>
        internal static readonly FixedPoint Death = FixedPoint.FromInt(16);
        /// <summary>
        /// Story significance of a failed job for a settler of ordinary determination and mood.
        /// </summary>
        internal static readonly FixedPoint JobFailure = SmallChange;
        /// <summary>
        /// Mood per second for each point of a need's mood modifier: a desperate need (-180)
        /// costs 0.2 a second.
        /// </summary>
        internal static readonly FixedPoint NeedMoodModifierFactor = FixedPoint.FromFloat(1f / 900);
        internal static readonly FixedPoint LifeThreateningNeedSignificance = LargeChange;
        internal static readonly FixedPoint LifeThreateningNeedMoodModifier = FixedPoint.FromInt(20);

        private readonly List<MoodModifier> modifiers = new List<MoodModifier>();
        private readonly FeatureChange increase = new FeatureChange(SmallChange);
        private readonly FeatureChange decrease = new FeatureChange(SmallChange);
        private FixedPoint baseValue;

        internal FixedPoint Value => FixedPoint.Clamp(modifiers.Aggregate(baseValue, (sum, modifier) => sum + modifier.Size), FixedPoint.Zero, Max);

        internal Mood(FixedPoint value)
        {
            baseValue = FixedPoint.Clamp(value, FixedPoint.Zero, Max);
        }

        internal Mood(MoodState state) : this(FixedPoint.FromRaw(state.Value))
        {
            modifiers.AddRange(state.Modifiers.Select(modifier => new MoodModifier(modifier)));
        }

        internal MoodState State()
        {
            var state = new MoodState { Value = baseValue.RawValue };
            state.Modifiers.AddRange(modifiers.Select(modifier => modifier.State()));
            return state;
        }

        /// <summary>
        /// Positive amounts raise mood and negative ones lower it; the base stays within 0 to Max.
        /// </summary>
        internal void AdjustMood(FixedPoint amount, ThingId reason)
        {
            if (amount > FixedPoint.Zero)
            {
                increase.UpdateForChange(amount, reason);
            }
            else if (amount < FixedPoint.Zero)
            {
                decrease.UpdateForChange(-amount, reason);
            }
            baseValue = FixedPoint.Clamp(baseValue + amount, FixedPoint.Zero, Max);
        }

        internal void AddModifier(MoodModifier modifier)
        {
            modifiers.Add(modifier);
        }

        /// <summary>
        /// Expired modifiers are dropped, so their share of the mood goes with them.
        /// </summary>
        internal void Update(FixedPoint deltaSeconds)
        {
            foreach (MoodModifier modifier in modifiers)
            {
                modifier.Update(deltaSeconds);
            }
            modifiers.RemoveAll(modifier => modifier.HasExpired);
            increase.Update(deltaSeconds);
            decrease.Update(deltaSeconds);
        }

        internal MoodDisplay DisplayModel()
        {
            var bar = new BarValues((int)((Value / Max).FloatValue * 100f) / 100f, increase.CurrentMagnitude, increase.CurrentReason, decrease.CurrentMagnitude, decrease.CurrentReason);
            return new MoodDisplay(bar, modifiers.Select(modifier => modifier.DisplayModel()).ToList());
        }
    }
}
