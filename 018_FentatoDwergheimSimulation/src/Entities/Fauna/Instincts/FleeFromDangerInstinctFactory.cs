using System;
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Entities.Fauna.Instincts
{
    /// <summary>
    /// Runs from the dangers that getDangers reports around the animal, in the way an agent flees:
    /// keep watching for a short while and, while any danger is found, head away from the nearest
    /// one.
    /// </summary>
    internal class FleeFromDangerInstinctFactory : InstinctCreating
    {
        private readonly Func<Location, ActivityInteractable, IEnumerable<Location>> getDangers;

        internal FleeFromDangerInstinctFactory(Func<Location, ActivityInteractable, IEnumerable<Location>> getDangers)
        {
            this.getDangers = getDangers;
        }

        public Instinct MakeInstinct(Location at, int priority, ActivityInteractable world)
        {
            // The watch lasts from 1.5 seconds upwards, varying with the location and the tick.
            var range = (FixedPoint.FromInt(at.FourBitPseudoRandom((byte)world.RandomForTick)) /
                        FixedPoint.FromInt(7)) +
                        FixedPoint.FromFloat(1.5f);

            // With no danger found the check moves on to the no-op, which ends the instinct.
            var noOp = new NoOpActivity();
            var checkForDangers = new CheckForDangers(range, getDangers, noOp);
            var fleeFromDangers = new FindRouteAwayFrom(() => checkForDangers.Dangers);
            var followRoute = new TraverseRoute(() => fleeFromDangers.FirstDestination, () => fleeFromDangers.Route, 1);

            return new Instinct(
                "Fleeing",
                priority,
                new List<Activity> { checkForDangers, fleeFromDangers, followRoute, noOp });
        }
    }
}
