/*
 * Turns a pet bond into an instinct for the bonded animal: flee nearby hostiles when the bonder is
 * unreachable, move toward the bonder once it is MaxDistance or more blocks away, else nothing.
 */
using System.Linq;

using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Simulation.Entities.Fauna.Instincts;

namespace Fentato.Dwergheim.Simulation.Entities.Fauna.Bonds;

internal class PetBond : Bond
{
    internal const int MaxDistance = 7;

    internal PetBond(Acting bonder, Acting bonded) : base(bonder, bonded)
    {
    }

    internal override Instinct MakeInstinct(AgentInteractable world)
    {
        // Reachability is checked first, so an unreachable bonder always leads to fleeing, however
        // close.
        if (!world.CanNavigate(bonded.Location, bonder.Location))
        {
            return new FleeFromDangerInstinctFactory((location, a)
                => a.Fauna.WithinEarshot(location, a)
                       .Where(animal => animal.IsHostileTo(bonded))
                       .Select(hostile => hostile.Location))
                .MakeInstinct(bonded.Location, 180, world);
        }

        // A distance of exactly 7 already triggers moving; 6 returns null.
        if(Location.BlockDistance(bonded.Location, bonder.Location) >= MaxDistance)
        {
            return MoveToAdjacentInstinctFactory.Instance.MakeInstinct(bonder.Location, 180, world);
        }

        return null;
    }

    internal override BondState State()
    {
        var state = base.State();
        state.Type = ThingId.BondPet;
        return state;
    }
}
