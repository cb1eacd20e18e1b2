/*
 * Tracks one skill's fixed-point value, capped at Max, with static tables of gain sizes, level
 * thresholds and default skill ids. Gain scales each increment by one minus a progress curve of
 * Value/Max, logs it in a FeatureChange, then adds it; Update only passes elapsed time to that
 * FeatureChange. SkillState round-trips the raw value, and DisplayModel pairs a bar fraction with
 * the FeatureChange's magnitude and reason.
 */
namespace Fentato.Dwergheim.Simulation.Entities.Agents;

using System.Linq;
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.MathExtensions;
using Fentato.Dwergheim.Shared.UI;
using static Fentato.Dwergheim.Models.Values;

internal class Skill {
    /// <summary>
    /// Each size is 32 times the one before, so LargeGain is 32768 times TinyGain.
    /// </summary>
    internal static readonly FixedPoint
        TinyGain   = FixedPoint.FromFloat(3.0864197e-05f),
        SmallGain  = TinyGain * FixedPoint.FromInt(32),
        MediumGain = SmallGain * FixedPoint.FromInt(32),
        LargeGain  = MediumGain * FixedPoint.FromInt(32);
    internal static readonly FixedPoint
        Max          = FixedPoint.FromInt(180),
        Legendary    = FixedPoint.FromInt(170),
        Grandmaster  = FixedPoint.FromInt(154),
        Master       = FixedPoint.FromInt(138),
        Skilled      = FixedPoint.FromInt(122),
        Proficient   = FixedPoint.FromInt(106),
        Average      = FixedPoint.FromInt(90),
        Practical    = FixedPoint.FromInt(74),
        Essential    = FixedPoint.FromInt(58),
        Rudimentary  = FixedPoint.FromInt(42),
        Basic        = FixedPoint.FromInt(26),
        Poor         = FixedPoint.FromInt(10);
    /// <summary>
    /// Indexed by level from 0 (Poor) to 10 (Legendary); Max has no entry.
    /// </summary>
    internal static readonly FixedPoint[] ValueFromSkillLevel = new[] {Poor, Basic, Rudimentary, Essential, Practical, Average, Proficient, Skilled, Master, Grandmaster, Legendary};
    internal readonly ThingId Id;
    internal FixedPoint Value { get; private set; }
    private readonly FeatureChange increase;
    internal static readonly ThingId[] Skills = {
        ThingId.Acrobatism,
        ThingId.AnimalHandling,
        ThingId.Athletics,
        ThingId.Chemistry,
        ThingId.Conjuration,
        ThingId.Cooking,
        ThingId.Drowning,
        ThingId.Falling,
        ThingId.Geology,
        ThingId.Hauling,
        ThingId.MartialArts,
        ThingId.Radiation,
        ThingId.Stealth,
        ThingId.Toxicology,
        ThingId.Electroporation,
        ThingId.MeleeWeaponry,
        ThingId.RangedWeaponry
    };
    /// <summary>
    /// Throws if Skills ever lists an id twice, since ToDictionary rejects duplicate keys.
    /// </summary>
    internal static Dictionary<ThingId,Skill> Defaults() =>
        Skills.Select(Default).ToDictionary(skill => skill.Id);
    /// <summary>
    /// 90 equals Average, so every default skill starts at index 5 of ValueFromSkillLevel.
    /// </summary>
    internal static Skill Default(ThingId id) =>
        new Skill(id, FixedPoint.FromInt(90));
    internal Skill(SkillState state) : this(state.Id, FixedPoint.FromRaw(state.Value)) { }
    internal Skill(ThingId id, FixedPoint value) {
        Id = id;
        Value = value;
        increase = new FeatureChange(TinyGain);
    }
    internal SkillState State() => new SkillState{
        Id = Id,
        Value = Value.RawValue
    };
    internal void Update(FixedPoint deltaSeconds) =>
        increase.Update(deltaSeconds);
    internal void Gain(FixedPoint gain, ThingId reason) {
        var opinion = Value / Max;
        var effectiveness = FixedPoint.One - RelationCurves[Curve.Progress].Invoke(opinion);
        gain *= effectiveness;
        // Zero or negative results, including negative input, become the smallest positive step,
        // so each call raises the value until the Max cap.
        if (gain <= FixedPoint.Zero) {
            gain = FixedPoint.MinPositive;
        }
        // The recorded gain is the scaled one, taken before capping at Max.
        increase.UpdateForChange(gain, reason);
        Value += gain;
        if (Value > Max) {
            Value = Max;
        }
    }
    internal BarValues DisplayModel() => new BarValues(
        (int) ((Value / Max).FloatValue * 100f) / 100f,
        increase.CurrentMagnitude,
        increase.CurrentReason
    );
}
