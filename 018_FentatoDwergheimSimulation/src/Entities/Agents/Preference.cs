/*
 * Holds one agent's attitude toward a thing as a fixed-point value, on levels in steps of 16 from
 * Hate (10) to Love (170) around Indifferent (90). AdjustAttitude moves the attitude, records the
 * change and its reason in separate increase and decrease trackers, and clamps the result to
 * Values.Min to Values.Max. Update advances those trackers by elapsed time. DisplayModel turns the
 * attitude into a level from 0 to 5 and a phrase such as "Likes" plus the plural of the thing,
 * using the disliked wording below Indifferent.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Entities.Agents
{
    internal class Preference
    {
        internal static readonly FixedPoint Love = FixedPoint.FromInt(170);
        internal static readonly FixedPoint Enjoy = FixedPoint.FromInt(154);
        internal static readonly FixedPoint Like = FixedPoint.FromInt(138);
        internal static readonly FixedPoint Regard = FixedPoint.FromInt(122);
        internal static readonly FixedPoint Interested = FixedPoint.FromInt(106);

        internal static readonly FixedPoint Indifferent = FixedPoint.FromInt(90);

        internal static readonly FixedPoint Uninterested = FixedPoint.FromInt(74);
        internal static readonly FixedPoint Disregard = FixedPoint.FromInt(58);
        internal static readonly FixedPoint Dislike = FixedPoint.FromInt(42);
        internal static readonly FixedPoint Detest = FixedPoint.FromInt(26);
        internal static readonly FixedPoint Hate = FixedPoint.FromInt(10);

        /// <summary>
        /// Runs from strongest to weakest positive, while Negatives runs from strongest to weakest
        /// negative.
        /// </summary>
        internal static readonly FixedPoint[] Positives = { Love, Enjoy, Like, Regard, Interested };

        internal static readonly FixedPoint[] Negatives = { Hate, Detest, Dislike, Disregard, Uninterested };

        internal static readonly FixedPoint MoodChange = FixedPoint.FromFloat(0.06f);

        /// <summary>
        /// Each step is 32 times the one before: TinyChange is 1/32400, SmallChange 32/32400,
        /// MediumChange 1024/32400 (about 0.032) and LargeChange 32768/32400 (about 1.01).
        /// </summary>
        internal static readonly FixedPoint TinyChange = FixedPoint.FromFloat((float)1 / 32400);
        internal static readonly FixedPoint SmallChange = TinyChange * FixedPoint.FromInt(32);
        internal static readonly FixedPoint MediumChange = SmallChange * FixedPoint.FromInt(32);
        internal static readonly FixedPoint LargeChange = MediumChange * FixedPoint.FromInt(32);

        internal readonly ThingId Id;
        internal FixedPoint Attitude { get; private set; }

        private readonly FeatureChange increase;
        private readonly FeatureChange decrease;

        /// <summary>
        /// Indexed by the level from DisplayValue, so each array needs six entries for levels 0 to
        /// 5.
        /// </summary>
        internal static readonly string[] LikedDescriptions = {"Indifferent to", "Interested in", "Respects", "Likes", "Enjoys", "Loves"};

        internal static readonly string[] DislikedDescriptions = {"Indifferent to", "Uninterested in", "Disrespects", "Dislikes", "Detests", "Hates"};

        internal Preference(PreferenceState state) : this(state.Id, FixedPoint.FromRaw(state.Attitude))
        {
        }

        internal Preference(ThingId id, FixedPoint attitude)
        {
            this.Id = id;
            this.Attitude = attitude;
            this.increase = new FeatureChange(TinyChange);
            this.decrease = new FeatureChange(TinyChange);
        }

        internal PreferenceState State()
        {
            return new PreferenceState(){Id = Id, Attitude = Attitude.RawValue};
        }

        internal void Update(FixedPoint deltaSeconds)
        {
            increase.Update(deltaSeconds);
            decrease.Update(deltaSeconds);
        }

        internal void AdjustAttitude(FixedPoint adjustment, ThingId reason)
        {
            // The change is recorded before clamping, so the trackers show the full requested
            // adjustment even when the clamp absorbs part of it; a zero adjustment updates neither
            // tracker.
            Attitude += adjustment;
            if(adjustment > FixedPoint.Zero)
            {
                increase.UpdateForChange(adjustment, reason);
            }
            else if(adjustment < FixedPoint.Zero)
            {
                decrease.UpdateForChange(-adjustment, reason);
            }
            Attitude = FixedPoint.Clamp(Attitude, Values.Min, Values.Max);
        }

        internal PreferenceItemDisplay DisplayModel()
        {
            int level = DisplayValue();
            // Levels are symmetric, so the wording comes from comparing with Indifferent: attitude
            // 40 is level 3 and below 90, giving "Dislikes" plus the plural.
            string text = Attitude < Indifferent ? DislikedDescriptions[level] : LikedDescriptions[level];
            text += " " + Words.PluralOf(Id);
            return new PreferenceItemDisplay(Id, level, text, increase.CurrentMagnitude, increase.CurrentReason, decrease.CurrentMagnitude, decrease.CurrentReason);
        }

        private int DisplayValue()
        {
            return DisplayValue(Attitude);
        }

        /// <summary>
        /// Negative bands are checked first, each including its bound, then positive bands, each
        /// including theirs; anything strictly between Uninterested (74) and Interested (106) is 0.
        /// For example, 140 reaches Like (138) but not Enjoy (154), so it gives 3.
        /// </summary>
        internal static int DisplayValue(FixedPoint attitude)
        {
            if(attitude <= Hate)
                return 5;
            else if(attitude <= Detest)
                return 4;
            else if(attitude <= Dislike)
                return 3;
            else if(attitude <= Disregard)
                return 2;
            else if(attitude <= Uninterested)
                return 1;
            else if(attitude >= Love)
                return 5;
            else if(attitude >= Enjoy)
                return 4;
            else if(attitude >= Like)
                return 3;
            else if(attitude >= Regard)
                return 2;
            else if(attitude >= Interested)
                return 1;
            return 0;
        }
    }
}
