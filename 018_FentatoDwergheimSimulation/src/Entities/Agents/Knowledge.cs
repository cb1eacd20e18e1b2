using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Entities.Agents
{
    /// <summary>
    /// What an agent knows about one thing, from 0 to Values.Max, on the 16-step ladder that
    /// skills use. Knowledge only grows: by working, studying and being taught.
    /// </summary>
    internal class Knowledge
    {
        /// <summary>
        /// Each gain tier is 32 times the one before it. A single answer teaches at most StudyGain.
        /// </summary>
        internal static readonly FixedPoint
            TinyGain   = FixedPoint.FromFloat(3.0864197e-05f),
            SmallGain  = TinyGain * FixedPoint.FromInt(32),
            MediumGain = SmallGain * FixedPoint.FromInt(32),
            StudyGain  = MediumGain;

        /// <summary>
        /// One step of the ladder: two agents whose knowledge differs by more than this know the
        /// subject at different levels.
        /// </summary>
        internal static readonly FixedPoint Gap = FixedPoint.FromInt(16);

        internal static readonly FixedPoint
            Average     = FixedPoint.FromInt(90),
            Rudimentary = FixedPoint.FromInt(42),
            Poor        = FixedPoint.FromInt(10);

        /// <summary>
        /// The legend shows KnowledgeItemDisplay.InsightsCount candles over the whole range, each
        /// covering an equal share of Values.Max.
        /// </summary>
        private static readonly FixedPoint ValuePerInsight = Values.Max / FixedPoint.FromInt(KnowledgeItemDisplay.InsightsCount);

        internal readonly ThingId Id;
        internal FixedPoint Value { get; private set; }

        private readonly FeatureChange increase;

        internal Knowledge(ThingId id) : this(id, FixedPoint.Zero)
        {
        }

        internal Knowledge(KnowledgeState state) : this(state.Id, FixedPoint.FromRaw(state.Value))
        {
        }

        internal Knowledge(ThingId id, FixedPoint value)
        {
            Id = id;
            Value = value;
            increase = new FeatureChange(TinyGain);
        }

        internal KnowledgeState State() => new KnowledgeState
        {
            Id = Id,
            Value = Value.RawValue,
        };

        internal void Update(FixedPoint deltaSeconds)
        {
            increase.Update(deltaSeconds);
        }

        /// <summary>
        /// The full gain is recorded for display before Value is capped at Values.Max.
        /// </summary>
        internal void Learn(FixedPoint gain, ThingId reason)
        {
            increase.UpdateForChange(gain, reason);
            Value = FixedPoint.Min(Value + gain, Values.Max);
        }

        /// <summary>
        /// A candle is lit once the value covers its whole share, half lit while the value is
        /// inside it, and unlit above the value.
        /// </summary>
        internal KnowledgeItemDisplay DisplayModel()
        {
            var insights = new ThingId[KnowledgeItemDisplay.InsightsCount];
            for (int i = 0; i < insights.Length; i++)
            {
                FixedPoint start = ValuePerInsight * FixedPoint.FromInt(i);
                if (Value >= start + ValuePerInsight)
                {
                    insights[i] = ThingId.LitCandleInsight;
                }
                else if (Value > start)
                {
                    insights[i] = ThingId.CandleInsight;
                }
                else
                {
                    insights[i] = ThingId.Insight;
                }
            }
            var bar = new BarValues((int)((Value / Values.Max).FloatValue * 100f) / 100f, increase.CurrentMagnitude, increase.CurrentReason);
            return new KnowledgeItemDisplay(Id, bar, insights);
        }
    }
}
