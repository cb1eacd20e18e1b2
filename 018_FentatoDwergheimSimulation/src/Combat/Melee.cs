/*
 * Tracks one melee engagement as a set of attacker-to-target pairs and splits the combatants into
 * two opposing sides. Pairs come from the first constructor, from saved state, or are added on
 * demand when Update is called for an attacker-target combination not yet present. Each addition
 * registers both unique ids and places a newcomer on the side opposite its opponent, and story
 * events announce actors who join an existing fight. Update delegates the attack itself to the
 * pair and drops the pair once it reports completion; Remove then prunes the ids and side
 * membership of actors left in no pair.
 */
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Combat
{
    internal class Melee
    {
        /// <summary>
        /// Unique ids of the actors in the pairs, kept in step with meleePairs by AddMeleePair and
        /// Remove, so other id sets can be tested against it cheaply.
        /// </summary>
        private readonly HashSet<string> combatantIds = new HashSet<string>();
        private readonly List<MeleePair> meleePairs = new List<MeleePair>();
        /// <summary>
        /// Opposing sides, filled by AddPairToSides; a newcomer goes onto the side opposite the
        /// opponent it was paired with.
        /// </summary>
        private readonly List<Acting> sideA = new List<Acting>();
        private readonly List<Acting> sideB = new List<Acting>();
        internal bool HasCombatants => meleePairs.Count > 0;

        internal Melee(Acting attacker, Acting target)
        {
            MeleePair pair = AddMeleePair(attacker, target);
            AddPairToSides(pair);
        }

        /// <summary>
        /// Pairs whose attacker or target no longer resolves are skipped, so a restored melee can
        /// hold fewer pairs than were saved, even none.
        /// </summary>
        internal Melee(MeleeState state, Actors actors)
        {
            foreach (MeleePairState pairState in state.MeleePairs)
            {
                MeleePair? pair = MeleePair.FromState(pairState, actors);
                if (pair != null)
                {
                    AddMeleePair(pair);
                    AddPairToSides(pair);
                }
            }
        }

        internal MeleeState State()
        {
            var state = new MeleeState();
            state.MeleePairs.AddRange(meleePairs.Select(pair => pair.State()));
            return state;
        }

        /// <summary>
        /// Significance given to every story event that announces someone joining the fight.
        /// </summary>
        internal static readonly FixedPoint InitiateCombatSignificance = FixedPoint.FromFloat(0.002f);

        private enum AddPairToSidesResult { AttackerIsNew, TargetIsNew, NeitherAreNew, BothAreNew }

        /// <summary>
        /// The first pair seeds both sides. After that, whichever actor is already placed decides
        /// where the other goes, on the opposite side. NeitherAreNew is returned both when the two
        /// are already placed and when neither is known; in the second case neither actor is added
        /// to a side.
        /// </summary>
        private AddPairToSidesResult AddPairToSides(MeleePair pair)
        {
            if (sideA.Count == 0)
            {
                sideA.Add(pair.Attacker);
                sideB.Add(pair.Target);
                return AddPairToSidesResult.BothAreNew;
            }
            if (sideA.Contains(pair.Attacker))
            {
                if (!sideB.Contains(pair.Target))
                {
                    sideB.Add(pair.Target);
                    return AddPairToSidesResult.TargetIsNew;
                }
            }
            else if (sideB.Contains(pair.Attacker))
            {
                if (!sideA.Contains(pair.Target))
                {
                    sideA.Add(pair.Target);
                    return AddPairToSidesResult.TargetIsNew;
                }
            }
            else if (sideA.Contains(pair.Target))
            {
                if (!sideB.Contains(pair.Attacker))
                {
                    sideB.Add(pair.Attacker);
                    return AddPairToSidesResult.AttackerIsNew;
                }
            }
            else if (sideB.Contains(pair.Target))
            {
                if (!sideA.Contains(pair.Attacker))
                {
                    sideA.Add(pair.Attacker);
                    return AddPairToSidesResult.AttackerIsNew;
                }
            }

            return AddPairToSidesResult.NeitherAreNew;
        }

        /// <summary>
        /// The lookup matches the exact attacker-to-target direction, so a pair from the target
        /// back to the attacker is a separate entry.
        /// </summary>
        internal MeleeProgress Update(Acting attacker, Acting target, FixedPoint deltaSeconds, ActivityInteractable world)
        {
            MeleePair? pair = null;
            foreach (MeleePair meleePair in meleePairs)
            {
                if (meleePair.Attacker == attacker && meleePair.Target == target)
                {
                    pair = meleePair;
                    break;
                }
            }

            if (pair == null)
            {
                pair = AddMeleePair(attacker, target);

                // Only an actor joining an existing fight is announced; BothAreNew and
                // NeitherAreNew emit nothing. For TargetIsNew the arguments are swapped, so the
                // new arrival is announced as the one joining.
                switch (AddPairToSides(pair))
                {
                    case AddPairToSidesResult.AttackerIsNew: AddStoryEventsForNewAttacker(attacker, target); break;
                    case AddPairToSidesResult.TargetIsNew: AddStoryEventsForNewAttacker(target, attacker); break;
                }
            }

            // A completed pair is removed at once: a dead target completes with success, and an
            // out-of-reach target completes with failure. Removal can also drop its actors from
            // the sides.
            MeleeProgress progress = pair.Update(deltaSeconds, this, world);
            if (progress.IsComplete)
                Remove(pair);
            return progress;
        }

        /// <summary>
        /// Four wordings are built: the joiner, the joiner's allies, the opponent and the
        /// opponent's allies each get their own text, all with the same icons and significance.
        /// </summary>
        private void AddStoryEventsForNewAttacker(Acting attacker, Acting target)
        {
            List<ThingId> icons = AttackerIcons(attacker);
            string attackerToOthers = attacker.Name + " joined us in the fight against " + target.Name + "!";
            string othersToTarget = attacker.Name + " joined the fight against us!";
            string attackerToTarget = "Joined the fight against " + target.Name + "!";
            string targetToAttacker = attacker.Name + " engaged me in melee combat!";

            FixedPoint significance = InitiateCombatSignificance;
            // Sides are looked up after AddPairToSides has placed the newcomer, so the joiner is
            // already on its side. An actor found on neither list falls through to sideB.
            List<Acting> targetSide = sideA.Contains(target) ? sideA : sideB;
            List<Acting> attackerSide = sideA.Contains(attacker) ? sideA : sideB;

            foreach (Acting actor in attackerSide)
            {
                if (actor == attacker)
                    actor.AddStoryEvent(icons, attackerToTarget, significance);
                else
                    actor.AddStoryEvent(icons, attackerToOthers, significance);
            }

            foreach (Acting actor in targetSide)
            {
                if (actor == target)
                    actor.AddStoryEvent(icons, targetToAttacker, significance);
                else
                    actor.AddStoryEvent(icons, othersToTarget, significance);
            }
        }

        /// <summary>
        /// Counts the other pairs aimed at the same target, meaning fellow attackers ganging up on
        /// it; pairs with this pair's own attacker are excluded.
        /// </summary>
        internal int AttackerAllyCount(MeleePair meleePair)
            => meleePairs.Count(pair => pair.Target == meleePair.Target && pair.Attacker != meleePair.Attacker);

        internal bool IsActorAttacking(Acting actor) => meleePairs.Any(pair => pair.Attacker == actor);

        /// <summary>
        /// True when the two id sets share at least one id.
        /// </summary>
        internal bool ContainsAnyCombatant(HashSet<string> combatantIds) => this.combatantIds.Intersect(combatantIds).Count() > 0;

        /// <summary>
        /// Removes only the pairs in which the actor attacks; pairs targeting it remain, so it
        /// stays a combatant while still under attack.
        /// </summary>
        internal void RemoveAttacker(Acting actor)
        {
            if (combatantIds.Contains(actor.UniqueId))
            {
                foreach (MeleePair meleePair in meleePairs.Where(meleePair => meleePair.Attacker == actor).ToList())
                    Remove(meleePair);
            }
        }

        internal void ContinueMelee()
        {
            foreach (MeleePair meleePair in meleePairs)
                meleePair.ContinueMelee();
        }

        /// <summary>
        /// Always two icons: the melee attack activity first, then the weapon, or the attacker's
        /// own id when it is unarmed.
        /// </summary>
        internal static List<ThingId> AttackerIcons(Acting attacker)
        {
            List<ThingId> icons = new List<ThingId> { ThingId.BodyActivityMeleeAttack };
            ThingId weapon = attacker.Weapon();
            if (weapon == ThingId.None)
                icons.Add(attacker.Id);
            else
                icons.Add(weapon);
            return icons;
        }

        private MeleePair AddMeleePair(Acting attacker, Acting target) => AddMeleePair(new MeleePair(attacker, target));

        private MeleePair AddMeleePair(MeleePair pair)
        {
            meleePairs.Add(pair);
            combatantIds.Add(pair.Attacker.UniqueId);
            combatantIds.Add(pair.Target.UniqueId);
            return pair;
        }

        /// <summary>
        /// After the pair is removed, each of its two actors loses its id and its side membership
        /// only if no remaining pair names it in either role.
        /// </summary>
        private void Remove(MeleePair meleePair)
        {
            meleePairs.Remove(meleePair);

            if (!meleePairs.Any(mp => mp.Attacker == meleePair.Attacker || mp.Target == meleePair.Attacker))
            {
                combatantIds.Remove(meleePair.Attacker.UniqueId);
                sideA.Remove(meleePair.Attacker);
                sideB.Remove(meleePair.Attacker);
            }

            if (!meleePairs.Any(mp => mp.Attacker == meleePair.Target || mp.Target == meleePair.Target))
            {
                combatantIds.Remove(meleePair.Target.UniqueId);
                sideA.Remove(meleePair.Target);
                sideB.Remove(meleePair.Target);
            }
        }
    }
}
