/*
 * A Socialise activity that also makes the performer idle each update. It lasts a fixed duration,
 * 3 by default, and counts as succeeded only if it ran the full duration without being cancelled.
 */
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities;

internal class Idle : Socialise
{
    public override bool DidSucceed => !wasInterrupted && lifetime >= duration;
    public override bool IsComplete => wasInterrupted || lifetime >= duration;

    public Idle() : base(FixedPoint.FromInt(3))
    {
    }

    public Idle(FixedPoint duration) : base(duration)
    {
    }

    public override int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld)
    {
        // Six updates per whole unit of duration, e.g. 18 for the default 3.
        return duration.IntValue * 6;
    }

    public override void Cancel(ActivityInteractable world)
    {
        wasInterrupted = true;
        base.Cancel(world);
    }

    public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
    {
        performer.Idle(deltaSeconds, world);
        base.Update(deltaSeconds, performer, world);
    }
}
