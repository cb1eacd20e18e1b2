/*
 * Models a creature's body as a list of parts built from a template, plus at most one `Injury` per
 * characteristic. `Injure` adds damage to a part and grades the part's total against four
 * thresholds. It then spreads an effect and duration over the characteristics that the part's type
 * maps to, compounding any existing injury. `InjuryModifier` reports the current penalty for a
 * characteristic, and `Update` ages injuries and drops the ones that have expired. `State` and the
 * state constructor save and restore the parts and injuries. Parts are restored first so that the
 * injuries can find them again.
 */
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Combat;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Entities
{
    internal class Skeleton
    {
        /// <summary>
        /// These are the damage thresholds as portions of a part's maximum health. The comparisons
        /// are strictly greater than, so exactly 0.05 still counts as no injury.
        /// </summary>
        private static readonly FixedPoint LightInjuryPortion = FixedPoint.FromFloat(0.05f);
        private static readonly FixedPoint MediumInjuryPortion = FixedPoint.FromFloat(0.15f);
        private static readonly FixedPoint HeavyInjuryPortion = FixedPoint.FromFloat(0.45f);
        private static readonly FixedPoint CriticalInjuryPortion = FixedPoint.FromFloat(0.8f);

        private static readonly FixedPoint LightInjuryEffect = FixedPoint.FromInt(5);
        private static readonly FixedPoint MediumInjuryEffect = FixedPoint.FromInt(10);
        private static readonly FixedPoint HeavyInjuryEffect = FixedPoint.FromInt(20);
        private static readonly FixedPoint CriticalInjuryEffect = FixedPoint.FromInt(40);

        /// <summary>
        /// Durations are in the same seconds that `Update` subtracts: 6, 212, 424 and 848.
        /// </summary>
        private static readonly FixedPoint LightInjuryDuration = FixedPoint.FromInt(6);
        private static readonly FixedPoint MediumInjuryDuration = FixedPoint.FromInt(53 * 4);
        private static readonly FixedPoint HeavyInjuryDuration = FixedPoint.FromInt(53 * 8);
        private static readonly FixedPoint CriticalInjuryDuration = FixedPoint.FromInt(53 * 16);

        /// <summary>
        /// This list is used for neck injuries. Torso injuries use the characteristics the caller
        /// passes in.
        /// </summary>
        private static readonly ThingId[] TorsoInjuredCharacteristics = new[]
        {
            ThingId.CharacteristicVigor,
            ThingId.CharacteristicMagic,
            ThingId.CharacteristicStability,
            ThingId.CharacteristicFlexibility,
        };
        private static readonly ThingId[] ArmInjuredCharacteristics = new[]
        {
            ThingId.CharacteristicSharpness,
            ThingId.CharacteristicMagic,
            ThingId.CharacteristicQuickness,
        };
        private static readonly ThingId[] LegInjuredCharacteristics = new[]
        {
            ThingId.CharacteristicVigor,
            ThingId.CharacteristicMagic,
        };
        private static readonly ThingId[] TailInjuredCharacteristics = new[]
        {
            ThingId.CharacteristicMagic,
        };

        internal IReadOnlyList<SkeletonPart> Parts() => skeletonParts;

        private readonly List<SkeletonPart> skeletonParts = new List<SkeletonPart>();
        private readonly Dictionary<ThingId, Injury> injuryModifiers = new Dictionary<ThingId, Injury>();

        internal Skeleton(SkeletonTemplate template)
        {
            foreach (var templatePart in template.Parts)
            {
                // Each template entry expands into `CountOfParts` parts, numbered from 0. A pair
                // of legs, for example, gives indices 0 and 1.
                for (var partIndex = 0; partIndex < templatePart.CountOfParts; partIndex++)
                {
                    var part = new SkeletonPart(templatePart, partIndex);
                    skeletonParts.Add(part);
                }
            }
        }

        internal Skeleton(SkeletonTemplate template, SkeletonState state)
        {
            foreach (var partState in state.SkeletonParts)
            {
                var templatePart = template.Parts.FirstOrDefault(templatePt =>
                    templatePt.BodyPart == partState.BodyPart);
                // Saved parts whose body part is missing from the template, or whose index is
                // beyond its count, are dropped.
                if (templatePart != null
                    && partState.Index < templatePart.CountOfParts)
                {
                    var part = new SkeletonPart(templatePart, partState);
                    skeletonParts.Add(part);
                }
            }

            foreach (var injuryState in state.Injuries)
            {
                // `Add` is used rather than the indexer, so a saved state with the same
                // characteristic twice throws here.
                injuryModifiers.Add(injuryState.AffectingCharacteristic, new Injury(injuryState, skeletonParts));
            }
        }

        internal SkeletonState State()
        {
            var state = new SkeletonState();
            state.SkeletonParts.AddRange(skeletonParts.Select(part => part.State()));
            state.Injuries.AddRange(injuryModifiers.Select(modifier => modifier.Value.State(modifier.Key)));

            return state;
        }

        internal void Update(FixedPoint deltaSeconds, bool isSleeping)
        {
            // The keys are copied first because expired injuries are removed from the dictionary
            // during the loop.
            var currentInjuries = new List<ThingId>(injuryModifiers.Keys);
            foreach (var characteristic in currentInjuries)
            {
                var injury = injuryModifiers[characteristic];
                if (injury.Duration > FixedPoint.Zero)
                {
                    injury.Update(deltaSeconds, isSleeping);

                    if (injury.Duration <= FixedPoint.Zero)
                    {
                        injuryModifiers.Remove(characteristic);
                    }
                }
            }
        }

        internal SkeletonPart RandomBodyPart(Location location, int randomForTick)
        {
            // The pick is deterministic for a given location and tick value. The absolute value is
            // taken modulo the part count to get an index.
            var randomValue = System.Math.Abs(location.PseudoRandom(randomForTick));

            return skeletonParts[randomValue % skeletonParts.Count];
        }

        internal FixedPoint InjuryModifier(ThingId characteristic)
        {
            if (injuryModifiers.TryGetValue(characteristic, out var injury))
            {
                return injury.Effect;
            }

            return FixedPoint.Zero;
        }

        /// <summary>
        /// A part's only armour is its natural covering: the item attached to the part, at the
        /// coverage percentage and armour type that the template gives.
        /// </summary>
        internal List<Armour> ArmourOn(SkeletonPart bodyPart)
        {
            var itemHoldingThePart = bodyPart.ArmourItem;
            var coverage = new Coverage(itemHoldingThePart.Id, bodyPart.Template.PercentageOfBodyPartCovered);
            var armour = Armour.Natural(itemHoldingThePart,
                coverage,
                bodyPart.Template.ArmourType);

            return new List<Armour> { armour };
        }

        /// <summary>
        /// The new damage is added to the part's running total, and the total picks the injury
        /// grade. For example, a part at 0.10 that takes 0.10 reaches 0.20, which is above 0.15.
        /// That is a medium injury: effect 10, duration 212, and it needs sleep to heal. The return
        /// value is the damage passed on. It is the input unchanged below critical, or doubled
        /// above 0.8 and capped at 1. An input of 0.3 that pushes a part past 0.8 returns 0.6.
        /// </summary>
        internal FixedPoint Injure(SkeletonPart bodyPart,
            FixedPoint damageAsPortion,
            ThingId[] characteristics)
        {
            var appliedEffect = FixedPoint.Zero;
            var appliedDuration = FixedPoint.Zero;
            var claimsFreeTime = false;
            var bodyPortion = FixedPoint.One;

            bodyPart.DamageAsPortionOfMaxHealth += damageAsPortion;
            if (bodyPart.DamageAsPortionOfMaxHealth > CriticalInjuryPortion)
            {
                appliedEffect = CriticalInjuryEffect;
                appliedDuration = CriticalInjuryDuration;
                // Medium grades and above set the sleep requirement, so these injuries only heal
                // while sleeping. Light injuries heal at any time.
                claimsFreeTime = true;
                bodyPortion = FixedPoint.Two;
            }
            else if (bodyPart.DamageAsPortionOfMaxHealth > HeavyInjuryPortion)
            {
                appliedEffect = HeavyInjuryEffect;
                appliedDuration = HeavyInjuryDuration;
                claimsFreeTime = true;
            }
            else if (bodyPart.DamageAsPortionOfMaxHealth > MediumInjuryPortion)
            {
                appliedEffect = MediumInjuryEffect;
                appliedDuration = MediumInjuryDuration;
                claimsFreeTime = true;
            }
            else if (bodyPart.DamageAsPortionOfMaxHealth > LightInjuryPortion)
            {
                appliedEffect = LightInjuryEffect;
                appliedDuration = LightInjuryDuration;
            }
            else
            {
                // Damage at or below the light threshold adds to the part's total but creates no
                // injury.
                return damageAsPortion;
            }

            switch (bodyPart.Template.BodyPart)
            {
                case ThingId.BodyPartTorso:
                    foreach (var characteristic in characteristics)
                    {
                        InjureCharacteristic(characteristic, bodyPart, appliedEffect, appliedDuration, claimsFreeTime);
                    }
                    break;
                case ThingId.BodyPartHead:
                    // Head damage affects every physical characteristic, whatever the caller
                    // passed.
                    foreach (var characteristic in Characteristic.Physical)
                    {
                        InjureCharacteristic(characteristic, bodyPart, appliedEffect, appliedDuration, claimsFreeTime);
                    }
                    break;
                case ThingId.BodyPartNeck:
                    foreach (var characteristic in TorsoInjuredCharacteristics)
                    {
                        InjureCharacteristic(characteristic, bodyPart, appliedEffect, appliedDuration, claimsFreeTime);
                    }
                    break;
                case ThingId.BodyPartLeftArm:
                case ThingId.BodyPartRightArm:
                    foreach (var characteristic in ArmInjuredCharacteristics)
                    {
                        InjureCharacteristic(characteristic, bodyPart, appliedEffect, appliedDuration, claimsFreeTime);
                    }
                    break;
                case ThingId.BodyPartLeftLeg:
                case ThingId.BodyPartRightLeg:
                    foreach (var characteristic in LegInjuredCharacteristics)
                    {
                        InjureCharacteristic(characteristic, bodyPart, appliedEffect, appliedDuration, claimsFreeTime);
                    }
                    break;
                case ThingId.BodyPartTail:
                    foreach (var characteristic in TailInjuredCharacteristics)
                    {
                        InjureCharacteristic(characteristic, bodyPart, appliedEffect, appliedDuration, claimsFreeTime);
                    }
                    break;
                // Parts of other types take the damage and give a return value but change no
                // characteristic.
                default:
                    break;
            }

            return FixedPoint.Min(damageAsPortion * bodyPortion, FixedPoint.One);
        }

        private void InjureCharacteristic(
            ThingId characteristic,
            SkeletonPart onPart,
            FixedPoint effect,
            FixedPoint duration,
            bool requiresSleep
        )
        {
            // One injury per characteristic: new harm adds onto the existing effect, duration and
            // part set rather than creating a second entry.
            if (injuryModifiers.TryGetValue(characteristic, out var injury))
            {
                injury.Compound(onPart, effect, duration, requiresSleep);
            }
            else
            {
                injuryModifiers[characteristic] = new Injury(onPart, effect, duration, requiresSleep);
            }
        }
    }
}
