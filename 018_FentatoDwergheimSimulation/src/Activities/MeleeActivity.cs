/*
 * Fights a target that targetFunc picks from the performer on each update. Each exchange is passed
 * to the world's Warfare melee update, and the activity finishes with that result. When no target
 * remains, the performer is removed as an attacker and the activity succeeds. Cancel also removes
 * the recorded attacker.
 */
using System;
using System.Linq;
using Fentato.Dwergheim.Simulation.Combat;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities;

internal class MeleeActivity : BaseActivity
{
    public override bool IsIdle => false;

    private Acting attacker;
    private readonly Func<Acting, Acting> targetFunc;

    internal MeleeActivity(Func<Acting, Acting> targetFunc) : this(null, targetFunc)
    {
    }

    internal MeleeActivity(Acting attacker, Func<Acting, Acting> targetFunc)
    {
        this.attacker = attacker;
        this.targetFunc = targetFunc;
    }

    public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
    {
        // Refreshed each update so Cancel removes whoever last fought, even when the activity was
        // built without an attacker.
        attacker = performer;
        var defender = targetFunc.Invoke(performer);
        if (defender == null)
        {
            world.Warfare.RemoveAttacker(attacker);
            Succeeded();
            return;
        }
        var progress = world.Warfare.UpdateMelee(performer, defender, deltaSeconds, world);
        if (progress.IsComplete)
        {
            Finished(progress.DidSucceed);
        }
    }

    public override int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld)
    {
        var defender = targetFunc.Invoke(performer);
        // One update when there is no defender, it is dead, or it is not in a neighbouring
        // location; otherwise int.MaxValue as an open-ended estimate.
        return defender == null || !defender.IsAlive || !inWorld.NeighboursFor(performer.Location).Contains(defender.Location) ? 1 : int.MaxValue;
    }

    public override void Cancel(ActivityInteractable world)
    {
        if (attacker != null)
        {
            world.Warfare.RemoveAttacker(attacker);
        }
        base.Cancel(world);
    }
}
