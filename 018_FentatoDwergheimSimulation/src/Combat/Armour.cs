/*
 * Wraps an item worn over one body part and turns it into a protection fraction against a given
 * damage type and weapon material. Natural builds an instance directly from a coverage and type.
 * Crafted looks up the item's armour traits and returns an instance only when one of their
 * coverages names the requested body part. The constructor fetches the per-type base protection
 * list once, and Protection combines it with item condition, item quality and the ratio of armour
 * to weapon material.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Combat
{
    internal class Armour
    {
        private readonly Item item;
        private readonly Coverage coverage;
        internal int PercentageOfBodyPartCovered => coverage.PercentageOfBodyPartCovered;
        private readonly IReadOnlyList<int> baseProtection;
        internal string Name => item.Description();
        internal ThingId ArmourType { get; }
        internal ThingId ArmourMaterial => item.Material;

        internal static Armour Natural(Item item, Coverage coverage, ThingId type) => new Armour(item, coverage, type);

        /// <summary>
        /// Returns null when the item has no armour traits or when none of its coverages names the
        /// body part; the first matching coverage wins.
        /// </summary>
        internal static Armour? Crafted(Item item, ThingId bodyPart)
        {
            if (ArmourTraits.Traits.TryGetValue(item.Id, out ArmourTraits? traits))
            {
                foreach (Coverage cov in traits.Coverage)
                    if (cov.BodyPart == bodyPart)
                        return new Armour(item, cov, traits.ArmourType);
            }
            return null;
        }

        private Armour(Item item, Coverage coverage, ThingId type)
        {
            this.item = item;
            this.coverage = coverage;
            ArmourType = type;
            // Protection indexes this list by the damage type cast to int, so it needs an entry
            // for each damage type value.
            baseProtection = ProtectionVsDamage.ForArmourType[type];
        }

        public FixedPoint Protection(
            DamageType damageType,
            ThingId weaponMaterial)
        {
            // Condition scales linearly from 0.5 at zero hit points to 1 at maximum; half hit
            // points gives 0.5 + 0.5/2 = 0.75.
            var hitPointsFactor =
                FixedPoint.FromFloat(0.5f)
                + (item.HitPoints / (ItemState.MaxHitPoints * FixedPoint.FromInt(2)));
            FixedPoint itemQualityFactor = item.Quality.Factor();
            FixedPoint quality = hitPointsFactor * itemQualityFactor;
            // Base protection is stored as a percentage, so 40 becomes 0.4.
            FixedPoint armourProtection = FixedPoint.FromInt(baseProtection[(int)damageType]) / FixedPoint.FromInt(100);
            // Thrust attacks are measured by the weapon material's density, all other damage types
            // by its strength.
            FixedPoint weaponMaterialEffectiveness = damageType == DamageType.Thrust
                ? Material.Materials[(int)weaponMaterial].Density
                : Material.Materials[(int)weaponMaterial].Strength;

            // A weapon effectiveness of zero or less would divide by zero or flip the sign, so it
            // yields 0.99 directly; otherwise, with equal material strengths, protection 0.4 and
            // quality 0.75, the result is 0.3, clamped to 0..1.
            return weaponMaterialEffectiveness <= FixedPoint.Zero
                ? FixedPoint.FromFloat(0.99f) : FixedPoint.Clamp(
                    (Material.Materials[(int)item.Material].Strength * armourProtection / weaponMaterialEffectiveness) * quality,
                    FixedPoint.Zero,
                    FixedPoint.One);
        }
    }
}
