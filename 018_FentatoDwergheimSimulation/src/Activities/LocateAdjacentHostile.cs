/*
 * Scans the performer's neighbouring locations in one update for an actor hostile to, or an enemy
 * of, the performer. It succeeds with the first such location as GoalLocation and fails otherwise.
 */
using Fentato.Dwergheim.Models;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities;

internal class LocateAdjacentHostile : GoalProvidingActivity
{
    public override Location GoalLocation { get; protected set; }

    public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
    {
        foreach (var location in world.AllNeighboursFor(performer.Location))
        {
            if (world.HostileToOrEnemyOfActorAt(location, performer) != null)
            {
                GoalLocation = location;
                Succeeded();
                break;
            }
        }
        if (!DidSucceed)
        {
            Failed();
        }
    }

    public override int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld)
    {
        return 1;
    }
}
