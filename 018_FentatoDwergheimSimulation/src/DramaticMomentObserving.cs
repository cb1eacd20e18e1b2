/*
 * Drives a set of DramaticMoment candidates and, once one triggers, runs only that moment at an
 * accelerated rate. Until then each Update makes up to AcceleratedRate passes over the candidates,
 * calling PreUpdate and then WillTrigger on each. The first one to report true becomes the actual
 * moment and ends that update. Nothing here clears actual, so once set, candidates are no longer
 * polled.
 */
using Fentato.MathExtensions;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation;

/// <summary>
/// Abstract class for observing and modifying the world when a dramatic moment unfolds.
/// </summary>
abstract class DramaticMomentObserving
{
    /// <summary>
    /// Steps per Update: both the running moment and the candidate passes repeat this many times
    /// per call.
    /// </summary>
    const int AcceleratedRate = 4;

    private static readonly DramaticMoment[] PossibleMoments = new DramaticMoment[] {
            new Tragedy(),
        };

    private DramaticMoment[] possibleMoments;
    private DramaticMoment actual;
    private int tick;

    public DramaticMomentObserving(WorldState worldState)
        : this(worldState, PossibleMoments)
    {
    }

    private string Name => "Director Jock";

    public DramaticMomentObserving(WorldState worldState, DramaticMoment[] possibleMoments)
    {
        this.possibleMoments = possibleMoments;
    }

    private bool WillDramaticMomentHappenInNearFuture()
    {
        if (isMomentInProgress)
            return false;

        foreach (DramaticMoment moment in possibleMoments)
        {
            if (moment.WillTrigger())
                return true;
        }

        return false;
    }

    private bool DidDramaticMomentTriggerOccur()
    {
        return isMomentInProgress;
    }

    private bool isMomentInProgress => actual != null;

    private void Update(FixedPoint deltaSeconds)
    {
        // When a dramatic moment is unfolding we want the world to spin faster
        // to accelerate the storytelling.
        if (isMomentInProgress)
        {
            for (int i = 0; i < AcceleratedRate; i++)
            {
                actual.Update(deltaSeconds);
            }
            return;
        }

        for (int i = 0; i < AcceleratedRate; i++)
        {
            foreach (DramaticMoment possible in possibleMoments)
            {
                possible.PreUpdate();

                if (possible.WillTrigger())
                {
                    TriggerMoment(possible);
                    return;
                }
                else
                {
                    possible.Update(deltaSeconds);
                }
            }

            // Counts only passes that finish without a trigger; a trigger returns before reaching
            // this, so the triggering pass is not counted.
            tick++;
        }
    }

    private void TriggerMoment(DramaticMoment possible)
    {
        actual = possible;
    }
}
