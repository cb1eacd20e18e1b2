/*
 * Keeps the active melee fights and each tick's reservations of fighting spots. UpdateMelee routes
 * every attacker and target pair to an existing melee that shares either combatant, or starts a
 * new one and adds story events for both. A melee is dropped once it has no combatants left.
 * Reservations live in two dictionaries that mirror each other, location to actor id and back.
 * Taking State() clears them, so they only coordinate spot choice within one tick.
 */
using System.Collections.Generic;
using System.Linq;
using Fentato.MathExtensions;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Simulation.Combat;

namespace Fentato.Dwergheim.Simulation
{
    internal class Warfare
    {
        private readonly List<Melee> melees = new List<Melee>();
        /// <summary>
        /// Paired with meleeReservationsById: every add and remove updates both, so each actor
        /// holds at most one spot.
        /// </summary>
        private readonly Dictionary<Location, string> meleeReservationsByLocation = new Dictionary<Location, string>();
        private readonly Dictionary<string, Location> meleeReservationsById = new Dictionary<string, Location>();

        internal Warfare()
        {
        }

        internal void DoPostSpawn(WarfareState warfare, Actors actors)
        {
            // Rebuilds melees from saved state, looks up their combatants through actors, and
            // resumes each one.
            melees.AddRange(warfare.Melees.Select(meleeState => new Melee(meleeState, actors)));

            foreach (var melee in melees)
            {
                melee.ContinueMelee();
            }
        }

        internal MeleeProgress UpdateMelee(Acting attacker, Acting target, FixedPoint deltaSeconds, ActivityInteractable world)
        {
            var melee = MeleeForCombatants(attacker, target);
            var progress = melee.Update(attacker, target, deltaSeconds, world);
            // Fights that have run out of combatants are removed so they are not matched again.
            if (!melee.HasCombatants)
            {
                melees.Remove(melee);
            }
            return progress;
        }

        internal WarfareState State()
        {
            var state = new WarfareState();
            state.Melees.AddRange(melees.Select(melee => melee.State()));

            meleeReservationsByLocation.Clear();  // Reset these every tick, they are used to select locations to fight at
            meleeReservationsById.Clear();

            return state;
        }

        internal void RemoveAttacker(Acting actor)
        {
            foreach (var melee in melees)
            {
                melee.RemoveAttacker(actor);
            }
            // Removing one actor may empty several melees, and all of them are discarded. The
            // actor's spot reservation is also released.
            melees.RemoveAll(m => !m.HasCombatants);

            RemoveMeleeReservationFor(actor.UniqueId);
        }

        internal bool IsMeleeReservationAt(Location location, string actorId)
        {
            // An actor's own reservation never blocks it; the result is true only for a spot held
            // by a different id.
            return meleeReservationsByLocation.TryGetValue(location, out string value) && (value != actorId);
        }

        internal void AddMeleeReservationAt(Location location, string actorId)
        {
            // Remove prior reservation if any
            if (meleeReservationsById.TryGetValue(actorId, out Location priorLocation))
            {
                meleeReservationsByLocation.Remove(priorLocation);
            }

            // Overwrites any reservation another actor held at this location.
            meleeReservationsByLocation[location] = actorId;
            meleeReservationsById[actorId] = location;
        }

        internal void RemoveMeleeReservationFor(string actorId)
        {
            if (meleeReservationsById.TryGetValue(actorId, out Location location))
            {
                meleeReservationsByLocation.Remove(location);
                meleeReservationsById.Remove(actorId);
            }
        }

        private Melee MeleeForCombatants(Acting attacker, Acting target)
        {
            var combatants = new HashSet<string> { attacker.UniqueId, target.UniqueId };
            foreach (var melee in melees)
            {
                // Returns the first melee that shares either combatant. A third party attacking
                // someone who is already fighting therefore joins that fight instead of starting a
                // new one.
                if (melee.ContainsAnyCombatant(combatants))
                {
                    return melee;
                }
            }

            return StartNewMelee(attacker, target);
        }

        private Melee StartNewMelee(Acting attacker, Acting target)
        {
            var icons = Melee.AttackerIcons(attacker);
            var engageAttacker = attacker.Name + " engaged me in melee combat!";
            var engageTarget = "Engaged " + target.Name + " in melee combat!";

            // The attacker gets the "Engaged target" text and the target gets the "attacker
            // engaged me" text, despite the variable names.
            attacker.AddStoryEvent(icons, engageTarget, Melee.InitiateCombatSignificance);
            target.AddStoryEvent(icons, engageAttacker, Melee.InitiateCombatSignificance);

            var melee = new Melee(attacker, target);
            melees.Add(melee);
            return melee;
        }

    }
}
