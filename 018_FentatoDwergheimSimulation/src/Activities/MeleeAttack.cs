/*
 * Activity that strikes a target chosen on each update by targetFunc while it stays adjacent,
 * succeeding when the target is gone or dead and failing with Provision.Other once it is no longer
 * a neighbour. Attack attempts are paced by a timer fed by speed and agility, and each attempt
 * rolls against a threshold built from both sides' Aggression skill.
 */
using System;
using System.Linq;
using Fentato.AI;
using Fentato.Dwergheim.Models;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities
{
    internal class MeleeAttack : BaseActivity
    {
        private static readonly FixedPoint MinAttackChance = Values.Max * FixedPoint.FromFloat(0.05f);
        /// <summary>
        /// Hit thresholds are held between 5% and 95% of Values.Max.
        /// </summary>
        private static readonly FixedPoint MaxAttackChance = Values.Max * FixedPoint.FromFloat(0.95f);
        private static readonly FixedPoint DamageFactor = FixedPoint.FromFloat(0.1f);
        private static readonly FixedPoint AttackEffort = FixedPoint.FromInt(40);

        private readonly Func<Acting, Acting> targetFunc;
        private FixedPoint attackTimer;

        public override bool IsIdle => false;

        internal MeleeAttack(Func<Acting, Acting> targetFunc)
        {
            this.targetFunc = targetFunc;
        }

        public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
        {
            Acting target = targetFunc(performer);
            if (target == null || !target.IsAlive) { Succeeded(); return; }
            if (!((Navigating<Location>)world).NeighboursFor(performer.Location).Contains(target.Location)) { Failed(Provision.Other); return; }

            target.SignalUnderMeleeAttack(performer, world);

            // speed and agility are (prone to be +) 0..Value.Max
            attackTimer += deltaSeconds * (performer.Speed + performer.Agility) / FixedPoint.FromInt(2);
            // Each full AttackEffort of accumulated time buys one attack and the remainder carries
            // over, so a long frame can yield several; e.g. deltaSeconds 1 with Speed plus Agility
            // of 160 adds 80, which is two attacks of 40 with 0 left.
            while (attackTimer >= AttackEffort)
            {
                attackTimer -= AttackEffort;
                DoAttack(performer, world, target);
            }
        }

        private void DoAttack(Acting performer, ActivityInteractable world, Acting target)
        {
            // chance for hit is based on offensiveness of attacker and
            // inverted for defensiveness of defender
            FixedPoint aggressive = performer.EffectiveSkill(Skills.Aggression);
            FixedPoint defend = target.EffectiveSkill(Skills.Aggression);
            // A higher defender score raises the threshold and a higher attacker score lowers it.
            FixedPoint threshold = FixedPoint.Clamp(defend - aggressive, MinAttackChance, MaxAttackChance);

            // roll dice for this attack
            FixedPoint roll = world.RollSkillCheck(performer.Location);

            // roll enough to beat that threshold, then some more and some more depending on attacker's strength
            if (roll >= threshold)
            {
                // apply damage
                FixedPoint damage = (roll - threshold + performer.Strength) * DamageFactor;
                // Damage grows with how far the roll clears the threshold; e.g. threshold 30, roll
                // 50 and Strength 20 give (50 - 30 + 20) * 0.1 = 4.
                target.TakeDamage(damage, performer.Id, performer.MeleeAttackDescription(), world);
                world.PlaySound(performer.AttackSound, performer.Location);
            }
        }
    }
}
