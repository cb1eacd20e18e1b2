/*
 * A parting statement whose voice line depends on the in-game time of day: it plays through
 * Statement.PlaySound only at noon or in the evening.
 */
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Conversations.Statements
{
    class Farewell : Statement
    {
        public Farewell(Agent speaker) : base(speaker)
        {
            Sound = "InGame/Dwerg/dwergFarewell";
        }

        internal override FixedPoint PlaySound(ActivityInteractable world)
        {
            var time = world.DateTime.GetTimeOfDay();
            if (time == TimeOfDay.Noon || time == TimeOfDay.Evening)
            {
                return base.PlaySound(world);
            }

            // At any other time nothing plays and the caller gets a zero duration.
            return FixedPoint.Zero;
        }
    }
}
