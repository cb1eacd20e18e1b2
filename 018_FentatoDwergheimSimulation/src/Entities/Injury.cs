/*
 * A timed penalty to one characteristic, tied to the body parts that caused it. `Skeleton` creates
 * one with the constructor, then grows it with `Compound` when more harm lands on the same
 * characteristic. `Update` counts its duration down each tick. When it runs out, the damage on all
 * of its parts is cleared. The state constructor rebuilds the part set by matching saved body part
 * and index against an already restored skeleton's parts.
 */
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Entities
{
    internal class Injury
    {
        internal FixedPoint Effect { get; private set; }
        internal FixedPoint Duration { get; private set; }
        internal bool RequiresSleep { get; private set; }

        private HashSet<SkeletonPart> onBodyParts = new HashSet<SkeletonPart>();

        internal Injury(
            SkeletonPart onPart,
            FixedPoint effect,
            FixedPoint duration,
            bool requiresSleep
        )
        {
            onBodyParts.Add(onPart);
            Effect = effect;
            Duration = duration;
            RequiresSleep = requiresSleep;
        }

        internal Injury(InjuryState injuryState, List<SkeletonPart> skeletonParts)
        {
            Effect = FixedPoint.FromRaw(injuryState.Effect);
            Duration = FixedPoint.FromRaw(injuryState.Duration);
            RequiresSleep = injuryState.RequiresSleep;

            foreach (var onPart in injuryState.OnBodyParts)
            {
                var targetId = onPart.BodyPart;
                var index = onPart.Index;
                // A saved part with no match in the given list is skipped, so the injury comes
                // back with fewer parts rather than failing.
                var foundPart = skeletonParts.FirstOrDefault(part => part.Index == index && part.Template.BodyPart == targetId);

                if (foundPart != null)
                {
                    onBodyParts.Add(foundPart);
                }
            }
        }

        internal InjuryState State(ThingId affectingCharacteristic)
        {
            var state = new InjuryState
            {
                AffectingCharacteristic = affectingCharacteristic,
                Effect = Effect.RawValue,
                Duration = Duration.RawValue,
                RequiresSleep = RequiresSleep,
            };
            state.OnBodyParts.AddRange(onBodyParts.Select(part => part.State()));

            return state;
        }

        internal void Compound(
            SkeletonPart onPart,
            FixedPoint effect,
            FixedPoint duration,
            bool requiresSleep
        )
        {
            onBodyParts.Add(onPart);
            // The sums are checked in float so that adding two large fixed-point values saturates
            // at `MaxValue` instead of overflowing.
            if (Effect.FloatValue + effect.FloatValue > FixedPoint.MaxValue.FloatValue)
            {
                Effect = FixedPoint.MaxValue;
            }
            else
            {
                Effect += effect;
            }
            if (Duration.FloatValue + duration.FloatValue > FixedPoint.MaxValue.FloatValue)
            {
                Duration = FixedPoint.MaxValue;
            }
            else
            {
                Duration += duration;
            }
            // Once any contributing harm needs sleep, the whole injury needs sleep, and later
            // compounding cannot undo this.
            RequiresSleep = RequiresSleep || requiresSleep;
        }

        internal void Update(FixedPoint deltaSeconds, bool isSleeping)
        {
            // An injury that needs sleep only counts down while the owner sleeps. Other injuries
            // heal at any time.
            if (isSleeping || !RequiresSleep)
            {
                Duration -= deltaSeconds;

                if (Duration <= FixedPoint.Zero)
                {
                    foreach (var part in onBodyParts)
                    {
                        // Healing resets every affected part's damage to zero, including harm that
                        // later hits on those parts added.
                        part.DamageAsPortionOfMaxHealth = FixedPoint.Zero;
                    }
                }
            }
        }
    }
}
