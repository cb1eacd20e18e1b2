/*
 * Runs a list of activities one at a time and stops at the first that succeeds, keeping it in
 * SucceedingAct. Each update checks the current child, updates it only if this activity is not
 * complete, then checks again so a child that ends during the update is handled in the same tick.
 * A failed child moves the index on, and failure of the last child fails the whole activity.
 */
using System.Collections.Generic;
using Fentato.AI;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities;

internal class FirstSuccessful<Act> : BaseActivity where Act : Activity
{
    private readonly List<Act> acts;
    private int current;
    internal Act SucceedingAct { get; private set; }

    internal FirstSuccessful(List<Act> acts)
    {
        this.acts = acts;
    }

    public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
    {
        // This first check catches a child that completed outside this update, so it is not
        // updated again.
        CheckProgress();
        if (!IsComplete)
        {
            acts[current].Update(deltaSeconds, performer, world);
        }
        CheckProgress();
    }

    public override int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld)
    {
        // The leading 1 plus the estimates of the current and later children; e.g. children
        // estimating 3 and 5 give 9.
        var estimate = 1;
        for (var i = current; i < acts.Count; i++)
        {
            estimate += acts[i].EstimatedUpdatesRemaining(performer, inWorld);
        }
        return estimate;
    }

    public override void Reset()
    {
        for (var i = current; i >= 0; i--)
        {
            acts[i].Reset();
        }
        current = 0;
        base.Reset();
    }

    public override void Reverse(Acting performer, ActivityInteractable world)
    {
        for (var i = current; i >= 0; i--)
        {
            acts[i].Reverse(performer, world);
        }
        base.Reverse(performer, world);
    }

    private void CheckProgress()
    {
        var act = acts[current];
        if (act.IsComplete)
        {
            if (act.DidSucceed)
            {
                SucceedingAct = act;
                Succeeded();
            }
            else if (current < acts.Count - 1)
            {
                current++;
            }
            else
            {
                Failed();
            }
        }
    }
}
