/*
 * Stores a list of activities and a completion predicate that receives an activity, the world and
 * the performer.
 */
using System;
using System.Collections.Generic;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities;

internal class LoopActivity : BaseActivity
{
    private readonly List<Activity> activities;
    private readonly Func<Activity, ActivityInteractable, Acting, bool> isComplete;

    internal LoopActivity(List<Activity> activities, Func<Activity, ActivityInteractable, Acting, bool> isComplete)
    {
        this.activities = activities;
        this.isComplete = isComplete;
    }

    public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
    {
    }
}
