/*
 * Runs one attacker's continuing assault on one target. Progress builds up over time, and each
 * completed swing rolls for a hit, then a dodge or parry, then armour, and records the outcome as
 * story events and damage. Melee calls Update each tick and passes itself in for ally counts; the
 * pair fails when the two are out of reach and succeeds once the target is dead. attackProgress
 * and the body-part history persist across ticks and round-trip through MeleePairState, so a
 * resumed game continues mid-swing and keeps the repeat-target history.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Simulation.Entities;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.MathExtensions;
using Material = Fentato.Dwergheim.Models.Material;

namespace Fentato.Dwergheim.Simulation.Combat
{
    internal class MeleePair
    {
        internal readonly Acting Attacker;
        internal readonly Acting Target;
        private FixedPoint attackProgress = FixedPoint.Zero;
        /// <summary>
        /// Ordered history with one entry per attack attempt, hit or miss; its count selects the
        /// attack style and its tail feeds the repeat-body-part dodge bonus.
        /// </summary>
        private readonly List<ThingId> bodyPartsAttacked = new List<ThingId>();
        /// <summary>
        /// These chance limits are fractions of Values.Max, the same scale the hit, dodge and parry
        /// chances are compared on.
        /// </summary>
        private static readonly FixedPoint MinAttackChance = Values.Max * FixedPoint.FromFloat(0.01f);
        private static readonly FixedPoint MaxAttackChance = Values.Max * FixedPoint.FromFloat(0.99f);
        private static readonly FixedPoint MinDodgeChance = Values.Max * FixedPoint.FromFloat(0.01f);
        private static readonly FixedPoint MaxDodgeChance = Values.Max * FixedPoint.FromFloat(0.99f);
        /// <summary>
        /// Added to the dodge chance for each consecutive earlier strike at the same body part.
        /// </summary>
        private static readonly FixedPoint RepeatTargetIncreaseDodgeChanceRate = Values.Max * FixedPoint.FromFloat(0.1f);
        private static readonly FixedPoint MinParryChance = Values.Max * FixedPoint.FromFloat(0.01f);
        private static readonly FixedPoint MaxParryChance = Values.Max * FixedPoint.FromFloat(0.99f);
        /// <summary>
        /// Caps the repeat bonus as an absolute amount rather than as a fraction of Values.Max.
        /// </summary>
        private static readonly FixedPoint MaxRepeatBodyPartTargetDodgeBonus = FixedPoint.FromInt(60);
        private static readonly int MaxEffectiveAllyCount = 7;
        private static readonly FixedPoint DamageFactor = FixedPoint.FromFloat(0.1f);
        /// <summary>
        /// Progress needed for one attack; any surplus carries over to the next.
        /// </summary>
        internal static readonly FixedPoint AttackEffort = FixedPoint.FromInt(40);
        private static readonly FixedPoint DidMissSignificance = FixedPoint.FromFloat(-0.001f);
        private static readonly FixedPoint DidHitSignificance = FixedPoint.FromFloat(0.008f);
        private static readonly FixedPoint WasMissedSignificance = FixedPoint.FromFloat(0.001f);
        private static readonly FixedPoint DidAvoidAttackSignificance = FixedPoint.FromFloat(0.002f);

        internal MeleePair(Acting attacker, Acting target)
        {
            Attacker = attacker;
            Target = target;
        }

        /// <summary>
        /// Returns null when either actor no longer resolves, which makes Melee skip the pair on
        /// load.
        /// </summary>
        internal static MeleePair? FromState(MeleePairState pairState, Actors actors)
        {
            Acting? attacker = actors.GetActor(pairState.AttackerId);
            Acting? target = actors.GetActor(pairState.TargetId);
            if (attacker != null && target != null)
            {
                var pair = new MeleePair(attacker, target)
                {
                    attackProgress = FixedPoint.FromRaw(pairState.AttackProgress)
                };
                pair.bodyPartsAttacked.AddRange(pairState.AttackedBodyParts);
                return pair;
            }
            return null;
        }

        internal MeleePairState State()
        {
            var state = new MeleePairState
            {
                AttackerId = Attacker.UniqueId,
                TargetId = Target.UniqueId,
                AttackProgress = attackProgress.RawValue,
            };
            state.AttackedBodyParts.AddRange(bodyPartsAttacked);
            return state;
        }

        internal void ContinueMelee() => Attacker.ContinueMelee(Target);

        internal MeleeProgress Update(FixedPoint deltaSeconds, Melee melee, ActivityInteractable world)
        {
            // An absent or dead target ends the pair as a success.
            if (Target == null || !Target.IsAlive)
                return MeleeProgress.Success;

            List<Location> targetAdjacents = world.NeighboursFor(Target.Location);
            List<Location> performerAdjacents = world.NeighboursFor(Attacker.Location);
            // In reach means within one tile, diagonals included (squared distance at most 2), and
            // either the attacker is among the target's neighbours or the two share a neighbouring
            // location.
            if (Location.EuclidDistanceSquared(Attacker.Location, Target.Location) <= 2
                && (targetAdjacents.Contains(Attacker.Location)
                    || targetAdjacents.Any(targetAdjacent => performerAdjacents.Contains(targetAdjacent))))
            {

                // Fellow attackers on the same target beyond seven add no further bonus.
                int effectiveAllyCount = Math.Min(melee.AttackerAllyCount(this), MaxEffectiveAllyCount);
                ThingId weapon = Attacker.Weapon();
                WeaponTraits.Traits.TryGetValue(weapon, out WeaponTraits? weaponTraits);

                // Unarmed attacks use a fixed 90; a weapon scales its Speed as a percentage of
                // 180, so speed 50 gives 90 and speed 100 gives 180.
                FixedPoint speedFactor = weaponTraits == null
                    ? FixedPoint.FromInt(90)
                    : FixedPoint.FromInt(weaponTraits.Speed) / FixedPoint.FromInt(100) * FixedPoint.FromInt(180);

                // Signals only at the start of a fresh swing and again after each completed
                // attack, rather than on every tick.
                if (attackProgress == FixedPoint.Zero)
                    SignalAttackToTarget(melee, world);

                // The progress rate is the mean of attacker speed, agility and weapon speed
                // factor; for example (60 + 60 + 90) / 3 = 70 per second reaches 40 in about 0.57
                // seconds.
                attackProgress += deltaSeconds * (Attacker.Speed + Attacker.Agility + speedFactor) / FixedPoint.FromInt(3);

                // A long tick can complete several attacks; the loop leaves the remainder below
                // AttackEffort.
                while (attackProgress >= AttackEffort)
                {
                    attackProgress -= AttackEffort;
                    DoAttack(Attacker, weapon, weaponTraits, effectiveAllyCount, world, Target);
                    SignalAttackToTarget(melee, world);
                }

                return new MeleeProgress();
            }

            return MeleeProgress.Fail;
        }

        private void SignalAttackToTarget(Melee melee, ActivityInteractable world)
        {
            // No signal is sent while the target is itself attacking within this melee.
            if (!melee.IsActorAttacking(Target))
                Target.SignalUnderMeleeAttack(Attacker, world);
        }

        private void DoAttack(
            Acting performer, ThingId weapon, WeaponTraits? weaponTraits,
            int effectiveAllyCount, ActivityInteractable world, Acting victim)
        {
            List<ThingId> icons = Melee.AttackerIcons(performer);

            // The base chance is the attacker's melee skill. The defaults below cover the unarmed
            // case: thrust damage, a unit damage factor, ThingId.Adamantite as the material and
            // full effectiveness.
            FixedPoint chance = performer.EffectiveSkill(ThingId.BodyActivityMeleeAttack);
            string attackerDescription = "Attacked " + victim.Name;
            string defenderDescription = "";
            DamageType damageType = DamageType.Thrust;
            FixedPoint damageFactor = FixedPoint.One;
            ThingId meleeMaterial = ThingId.Adamantite;
            FixedPoint meleeBaseEffectiveness = FixedPoint.One;

            if (weaponTraits != null)
            {
                Item? weaponItem = performer.WeaponItem();
                // Weapon trait percentages become multipliers, so an AttackFactor of 20 gives 1.2.
                FixedPoint attackFactor = FixedPoint.One + (FixedPoint.FromInt(weaponTraits.AttackFactor) / FixedPoint.FromInt(100));
                damageFactor = FixedPoint.One + (FixedPoint.FromInt(weaponTraits.DamageFactor) / FixedPoint.FromInt(100));

                if (weaponItem != null)
                {
                    // Uses the same condition formula as Armour: at half hit points this is 0.75,
                    // then it is multiplied by the quality factor.
                    var hitPointsFactor =
                        FixedPoint.FromFloat(0.5f)
                        + (weaponItem.HitPoints / (ItemState.MaxHitPoints * FixedPoint.FromInt(2)));
                    FixedPoint itemQualityFactor = weaponItem.Quality.Factor();
                    meleeBaseEffectiveness = hitPointsFactor * itemQualityFactor;
                    meleeMaterial = weaponItem.Material;
                }

                chance = chance * attackFactor * meleeBaseEffectiveness;

                // The weapon is announced only before the first attempt, because every attempt
                // appends to bodyPartsAttacked.
                if (bodyPartsAttacked.Count == 0)
                {
                    string weaponDescription = weaponItem == null ? weapon.NameOf().ToLower() : weaponItem.Description();
                    string attackStoryDescription = "Attacked with my " + weaponDescription + ".";
                    string wasAttackedStoryDescription = performer.Name + " attacked me with "
                        + performer.Gender.PossessivePronoun() + " " + weaponDescription + ".";
                    performer.AddStoryEvent(icons, attackStoryDescription, FixedPoint.Zero);
                    victim.AddStoryEvent(icons, wasAttackedStoryDescription, FixedPoint.Zero);
                }

                int attackStyleCount = weaponTraits.WeaponAttackStyles.Count;
                if (attackStyleCount > 0)
                {
                    // Styles rotate by attempt count; with two styles, attempts alternate between
                    // style 0 and style 1.
                    WeaponAttackStyle attackStyle = weaponTraits.WeaponAttackStyles[bodyPartsAttacked.Count % attackStyleCount];
                    attackerDescription = attackStyle.AttackDescription(victim.Name);
                    defenderDescription = attackStyle.DefenceDescription(performer.Name);
                    damageType = attackStyle.DamageType;
                }
            }

            // Each effective ally adds 5% of the current chance, so seven allies add 35%.
            FixedPoint assistanceChanceBonus = FixedPoint.FromInt(effectiveAllyCount) * FixedPoint.FromFloat(0.05f) * chance;
            chance += assistanceChanceBonus;

            // The body part is chosen and recorded before the hit roll, so misses also advance the
            // style rotation and the repeat history.
            SkeletonPart victimBodyPart = performer.ChooseTargetMeleeBodyPart(victim, bodyPartsAttacked, world.RandomForTick);
            bodyPartsAttacked.Add(victimBodyPart.Template.BodyPart);

            // The clamp applies only to the roll. The unclamped chance feeds challengeModifier, so
            // a chance above the cap still makes dodging harder.
            FixedPoint actualChance = FixedPoint.Clamp(chance, MinAttackChance, MaxAttackChance);
            FixedPoint skillCheck = world.RollSkillCheck(performer.Location);
            if (skillCheck <= actualChance)
            {
                // Measures how far the roll beat the chance; a larger margin lowers dodge and
                // parry chances and raises damage.
                FixedPoint challengeModifier = chance - skillCheck;
                // The defender's dodge and parry both start from its melee attack skill.
                FixedPoint opponentCombatSkill = victim.EffectiveSkill(ThingId.BodyActivityMeleeAttack);
                FixedPoint dodgeChance = opponentCombatSkill - challengeModifier;

                int bodyPartAttackCount = 0;
                ThingId victimBodyPartId = victimBodyPart.Template.BodyPart;
                // Walks back from the entry before the one just added and counts consecutive
                // earlier strikes at the same part, stopping at the first different one; with
                // head, arm, arm, arm (the last just added) the count is 2.
                for (int i = bodyPartsAttacked.Count - 2; i >= 0; i--)
                {
                    if (bodyPartsAttacked[i] != victimBodyPartId)
                        break;
                    bodyPartAttackCount++;
                }
                FixedPoint repeatBodyPartDodgeBonus = FixedPoint.Min(
                    MaxRepeatBodyPartTargetDodgeBonus, FixedPoint.FromInt(bodyPartAttackCount) * RepeatTargetIncreaseDodgeChanceRate);
                dodgeChance += repeatBodyPartDodgeBonus;

                // The attacker's allies lower the dodge chance by the same amount they added to
                // the hit chance.
                FixedPoint opponentAssistChanceBonus = FixedPoint.FromInt(effectiveAllyCount) * FixedPoint.FromFloat(0.05f) * chance;
                dodgeChance -= opponentAssistChanceBonus;

                // One defender roll serves both dodge and parry. Parry is tried only when the
                // dodge fails, and only with a parry item whose weapon traits have a positive
                // DefenceFactor.
                FixedPoint opponentSkillCheck = world.RollSkillCheck(victim.Location);
                bool hitWasNotAvoided = true;

                dodgeChance = FixedPoint.Clamp(dodgeChance, MinDodgeChance, MaxDodgeChance);

                if (opponentSkillCheck <= dodgeChance)
                {
                    attackerDescription += " but " + victim.Name + " dodged.";
                    defenderDescription += " but I dodged.";
                    hitWasNotAvoided = false;
                }
                else
                {
                    Item? parried = victim.ParryItem();
                    if (parried != null && WeaponTraits.Traits.TryGetValue(parried.Id, out WeaponTraits parryTraits) && parryTraits.DefenceFactor > 0)
                    {
                        FixedPoint parryFactor =
                            FixedPoint.One + (FixedPoint.FromInt(parryTraits.DefenceFactor) / FixedPoint.FromInt(100));

                        // Parry ignores the repeat-body-part bonus; a DefenceFactor of 50 scales
                        // the skill by 1.5 before the subtractions.
                        FixedPoint parryChance = opponentCombatSkill * parryFactor - challengeModifier - opponentAssistChanceBonus;
                        parryChance = FixedPoint.Clamp(parryChance, MinParryChance, MaxParryChance);

                        if (opponentSkillCheck <= parryChance)
                        {
                            string parryWithDescription = parried.Id.NameOf().ToLower();
                            attackerDescription += " but " + victim.Name + " parried with "
                                + victim.Gender.PossessivePronoun() + " " + parryWithDescription + ".";
                            defenderDescription += " but I parried with my " + parryWithDescription + ".";
                            hitWasNotAvoided = false;
                        }
                    }
                }

                if (hitWasNotAvoided)
                {
                    // Damage grows with the hit margin relative to Values.Max; a margin of half
                    // Values.Max gives a factor of 1.5.
                    FixedPoint skillFactor = FixedPoint.One + (challengeModifier / Values.Max);
                    FixedPoint damage = performer.Strength * DamageFactor * skillFactor * damageFactor;
                    List<Armour> armour = victim.ArmourOn(victimBodyPart);
                    // One roll walks the armour layers as cumulative coverage bands. With
                    // coverages 30 and 50, a roll up to 30 hits the first layer, a roll above 30
                    // up to 80 hits the second, and higher rolls bypass armour.
                    FixedPoint armourCheck = world.RollSkillCheck(victim.Location);
                    bool missedByArmour = false;
                    foreach (Armour add in armour)
                    {
                        FixedPoint coverage = FixedPoint.FromInt(add.PercentageOfBodyPartCovered);
                        // Only the first layer the roll lands in reduces damage; both branches
                        // below leave the loop.
                        if (armourCheck <= coverage)
                        {
                            FixedPoint armourProtection = add.Protection(damageType, meleeMaterial);
                            // Protection 1 cuts damage to zero, which counts as bouncing off;
                            // lower protection lets the reduced damage through.
                            damage -= damage * armourProtection;
                            if (damage <= FixedPoint.Zero)
                            {
                                string armourDescription = add.Name.ToLower();
                                string possessive = victim.Gender.PossessivePronoun();
                                missedByArmour = true;
                                attackerDescription += " but it bounced off " + possessive + " " + armourDescription + ".";
                                defenderDescription += " but it bounced off my " + armourDescription + ".";
                                break;
                            }
                            break;
                        }
                        armourCheck -= coverage;
                    }

                    if (missedByArmour)
                    {
                        performer.AddStoryEvent(icons, attackerDescription, DidMissSignificance);
                        victim.AddStoryEvent(icons, defenderDescription, DidAvoidAttackSignificance);
                    }
                    else
                    {
                        var bodyPartName = victimBodyPart.Template.BodyPart.NameOf().ToLower();
                        world.PlaySound(performer.AttackSound, performer.Location);
                        defenderDescription += " and hit me in the " + bodyPartName + ".";
                        attackerDescription += " and hit " + victim.Gender.ObliquePersonalPronoun() + " in the " + bodyPartName + ".";
                        performer.AddStoryEvent(icons, attackerDescription, DidHitSignificance);
                        // The value returned by Injure, not the earlier damage, is what TakeDamage
                        // and the attacker's success handling receive.
                        damage = victim.Injure(victimBodyPart, damage);
                        bool isVictimDead = victim.TakeDamage(damage, icons, defenderDescription, world);
                        performer.AffectForSuccessfulMeleeAttack(victim, damage, isVictimDead);
                    }


                    return;
                }
                // Reached after a dodge or a successful parry.
                performer.AddStoryEvent(icons, attackerDescription, DidMissSignificance);
                victim.AddStoryEvent(icons, defenderDescription, DidAvoidAttackSignificance);
                return;
            }
            // The hit roll failed.
            attackerDescription += " but missed.";
            defenderDescription += " but missed.";
            performer.AddStoryEvent(icons, attackerDescription, DidMissSignificance);
            victim.AddStoryEvent(icons, defenderDescription, WasMissedSignificance);
        }
    }
}
