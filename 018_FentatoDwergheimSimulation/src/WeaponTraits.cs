/*
 * Holds one fixed table of combat figures keyed by thing id, built once by CreateTraits when the
 * class is first used. Every entry is made through the private constructor, so the table is the
 * only source of these figures, and every entry gets a reach of one cell. Strikes are shared
 * styles: the same bash style is passed to the club, warhammer, hammer, shield and tail bash. An
 * id with no entry in the table has no figures, and a Dictionary indexer lookup for it throws.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// How a weapon (or a tool or shield used as one, or a creature's natural weapon) fights: the
    /// percent it adds to the chance to hit, to parrying and to damage, its speed as a percent of
    /// the quickest, its reach in cells, and the strikes it takes turns with. Placeholder
    /// figures.
    /// </summary>
    internal class WeaponTraits
    {
        /// <summary>
        /// The static initialiser runs CreateTraits once; only the reference is readonly, not the
        /// dictionary's contents.
        /// </summary>
        internal static readonly Dictionary<ThingId, WeaponTraits> Traits = CreateTraits();

        internal readonly int AttackFactor;
        internal readonly int DefenceFactor;
        internal readonly int DamageFactor;
        internal readonly int Speed;
        internal readonly int Range;
        /// <summary>
        /// Kept in the order the styles were passed, so the battle axe lists hack before slash.
        /// </summary>
        internal readonly List<WeaponAttackStyle> WeaponAttackStyles;

        private WeaponTraits(int attackFactor, int defenceFactor, int damageFactor, int speed, params WeaponAttackStyle[] styles)
        {
            AttackFactor = attackFactor;
            DefenceFactor = defenceFactor;
            DamageFactor = damageFactor;
            Speed = speed;
            // Range is not a constructor argument, so every entry in the table has reach 1.
            Range = 1;
            // A new list per entry, so entries do not share a list even when they pass the same
            // styles.
            WeaponAttackStyles = new List<WeaponAttackStyle>(styles);
        }

        private static Dictionary<ThingId, WeaponTraits> CreateTraits()
        {
            // Each style pairs a damage type with the past-tense verb used for the strike.
            var stab = new WeaponAttackStyle(DamageType.Piercing, "stabbed");
            var slash = new WeaponAttackStyle(DamageType.Slashing, "slashed");
            var hack = new WeaponAttackStyle(DamageType.Slashing, "hacked at");
            var bash = new WeaponAttackStyle(DamageType.Bludgeoning, "bashed");
            var bite = new WeaponAttackStyle(DamageType.Piercing, "bit");
            var claw = new WeaponAttackStyle(DamageType.Slashing, "clawed");
            var kick = new WeaponAttackStyle(DamageType.Bludgeoning, "kicked");
            var gore = new WeaponAttackStyle(DamageType.Piercing, "gored");
            // Arguments are attack, defence, damage and speed, then the styles: the spear adds 30
            // to hit, 20 to parry and 30 to damage at speed 50, striking only by stab, while the
            // shield adds 50 to parry and nothing to hit or damage.
            return new Dictionary<ThingId, WeaponTraits>
            {
                [ThingId.Spear] = new WeaponTraits(30, 20, 30, 50, stab),
                [ThingId.BattleAxe] = new WeaponTraits(20, 10, 60, 40, hack, slash),
                [ThingId.Club] = new WeaponTraits(10, 10, 30, 50, bash),
                [ThingId.Warhammer] = new WeaponTraits(20, 10, 60, 35, bash),
                [ThingId.Dagger] = new WeaponTraits(20, 10, 20, 80, stab, slash),
                [ThingId.Knife] = new WeaponTraits(10, 0, 10, 80, stab),
                [ThingId.Cleaver] = new WeaponTraits(10, 0, 20, 60, hack),
                [ThingId.Axe] = new WeaponTraits(10, 0, 30, 45, hack),
                [ThingId.Pick] = new WeaponTraits(0, 0, 30, 40, stab),
                [ThingId.Hammer] = new WeaponTraits(0, 0, 20, 50, bash),
                [ThingId.Shield] = new WeaponTraits(0, 50, 0, 50, bash),
                [ThingId.Bite] = new WeaponTraits(10, 0, 20, 60, bite),
                [ThingId.Claws] = new WeaponTraits(10, 0, 20, 60, claw),
                [ThingId.TailBash] = new WeaponTraits(0, 0, 20, 40, bash),
                [ThingId.Hooves] = new WeaponTraits(0, 0, 20, 50, kick),
                [ThingId.Horns] = new WeaponTraits(10, 10, 30, 40, gore),
            };
        }
    }
}
