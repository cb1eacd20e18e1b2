using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Entities.Agents
{
    /// <summary>
    /// One inborn trait of an agent (strength, sight, logic...), from 0 to Max with Average (90)
    /// in the middle, on the same 16-step ladder as skills. It grows slowly through use.
    /// </summary>
    internal class Characteristic
    {
        /// <summary>
        /// Each gain tier is 32 times the one before it, as for skills.
        /// </summary>
        internal static readonly FixedPoint
            TinyGain   = FixedPoint.FromFloat(3.0864197e-05f),
            SmallGain  = TinyGain * FixedPoint.FromInt(32),
            MediumGain = SmallGain * FixedPoint.FromInt(32);

        internal static readonly FixedPoint
            Max         = FixedPoint.FromInt(180),
            Outstanding = FixedPoint.FromInt(154),
            Excellent   = FixedPoint.FromInt(138),
            Average     = FixedPoint.FromInt(90),
            Poor        = FixedPoint.FromInt(42),
            Weak        = FixedPoint.FromInt(26),
            Frail       = FixedPoint.FromInt(10);

        /// <summary>
        /// Every characteristic id, FirstCharacteristic to LastCharacteristic in order; each agent
        /// holds one of each, and the legend shows them in this order.
        /// </summary>
        internal static readonly ThingId[] Characteristics = Enumerable
            .Range((int)ThingId.FirstCharacteristic, ThingId.LastCharacteristic - ThingId.FirstCharacteristic + 1)
            .Select(id => (ThingId)id)
            .ToArray();

        /// <summary>
        /// The bodily characteristics, which a blow to the head weakens.
        /// </summary>
        internal static readonly ThingId[] Physical =
        {
            ThingId.Strength,
            ThingId.Speed,
            ThingId.Agility,
            ThingId.Dexterity,
            ThingId.Reflexes,
            ThingId.Endurance,
            ThingId.Constitution,
            ThingId.Symmetry,
        };

        internal readonly ThingId Id;
        internal FixedPoint Value { get; private set; }

        private readonly FeatureChange increase;

        internal Characteristic(CharacteristicState state) : this(state.Id, FixedPoint.FromRaw(state.Value))
        {
        }

        internal Characteristic(ThingId id, FixedPoint value)
        {
            Id = id;
            Value = value;
            increase = new FeatureChange(TinyGain);
        }

        internal CharacteristicState State() => new CharacteristicState
        {
            Id = Id,
            Value = Value.RawValue,
        };

        internal void Update(FixedPoint deltaSeconds)
        {
            increase.Update(deltaSeconds);
        }

        /// <summary>
        /// The full gain is recorded for display before Value is capped at Max.
        /// </summary>
        internal void Improve(FixedPoint gain, ThingId reason)
        {
            increase.UpdateForChange(gain, reason);
            Value = FixedPoint.Min(Value + gain, Max);
        }

        /// <summary>
        /// The bar shows the value after injury, cut to two decimals; a current injury shows as a
        /// decrease with the Injury reason, large once it takes a sixth of Max or more.
        /// </summary>
        internal BarValues DisplayModel(FixedPoint injuryModifier)
        {
            FixedPoint shown = FixedPoint.Clamp(Value - injuryModifier, FixedPoint.Zero, Max);
            int injury = injuryModifier <= FixedPoint.Zero ? 0 : injuryModifier * FixedPoint.FromInt(6) >= Max ? 2 : 1;
            return new BarValues(
                (int)((shown / Max).FloatValue * 100f) / 100f,
                increase.CurrentMagnitude,
                increase.CurrentReason,
                injury,
                injury == 0 ? ThingId.Empty : ThingId.Injury);
        }
    }
}
