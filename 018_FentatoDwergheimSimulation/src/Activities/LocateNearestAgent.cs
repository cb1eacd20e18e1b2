/*
 * Finds the nearest navigable agent that satisfies a requirement predicate, which accepts any
 * agent by default. It stores the agent in LocatedAgent and finishes in the same update, with
 * success only if one was found.
 */
using System;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities;

internal class LocateNearestAgent : BaseActivity
{
    internal Agent LocatedAgent { get; private set; }
    private readonly Func<Agent, Acting, bool> meetingRequirements;

    internal LocateNearestAgent() : this((_, __) => true)
    {
    }

    /// <summary>
    /// A predicate over two Acting values fits the Agent-and-Acting field because delegate
    /// parameter types are contravariant.
    /// </summary>
    internal LocateNearestAgent(Func<Acting, Acting, bool> meetingRequirements)
    {
        this.meetingRequirements = meetingRequirements;
    }

    public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
    {
        // An agent performer goes to the Excluding lookup with itself as the Agent argument; any
        // other performer uses the plain lookup.
        if (performer is Agent)
        {
            LocatedAgent = world.Agents.NearestNavigableExcluding(performer as Agent, meetingRequirements, world);
        }
        else
        {
            LocatedAgent = world.Agents.NearestNavigable(performer, meetingRequirements, world);
        }
        Finished(LocatedAgent != null);
    }

    public override void Reset()
    {
        LocatedAgent = null;
        base.Reset();
    }

    public override int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld)
    {
        return 1;
    }
}
