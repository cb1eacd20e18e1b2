/*
 * Lets an implementer expose one Location as its goal, through a get-only property.
 */
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation.Activities
{
    interface GoalProviding
    {
        Location GoalLocation { get; }
    }
}
