using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities
{
  /// <summary>
  /// Asks actors at a location to move away, one at a time, up to maxActors. Each actor is asked
  /// only once.
  /// </summary>
  internal class AskActorsToMoveAway : BaseActivity
  {
    /// <summary>
    /// Base waiting time for actors to move; Reset sets the wait timer to it.
    /// </summary>
    internal static readonly FixedPoint BaseTimeToWaitForActorsToMoveAway = FixedPoint.FromFloat(2.5f);

    private static readonly FixedPoint QuotientForRandomTime = FixedPoint.FromInt(64);

    private readonly Location from;
    private readonly int maxActors;

    private AnyActorsAt anyOtherActorsAt;
    private Activity requestingMoveAway;

    private HashSet<string> actorsAskedToMoveAway = new HashSet<string>();

    private FixedPoint waitTimer;

    public override bool IsIdle => false;

    public AskActorsToMoveAway(Location from, int maxActors)
    {
      this.from = from;
      this.maxActors = maxActors;
    }

    public override void Reset()
    {
      waitTimer = BaseTimeToWaitForActorsToMoveAway;
      requestingMoveAway = null;
      anyOtherActorsAt = null;
      actorsAskedToMoveAway.Clear();
      base.Reset();
    }

    public override int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld)
    {
      return 3;
    }

    /// <summary>
    /// Asks each actor found at the location once, up to maxActors, and waits for them to go;
    /// fails only when an asked actor cannot move away.
    /// </summary>
    public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
    {
      if (requestingMoveAway != null)
      {
        requestingMoveAway.Update(deltaSeconds, performer, world);
        CheckRequestingMoveAwayProgress();
        return;
      }

      if (actorsAskedToMoveAway.Count > 0 && waitTimer > FixedPoint.Zero)
      {
        waitTimer -= deltaSeconds;
        return;
      }

      if (actorsAskedToMoveAway.Count < maxActors)
      {
        // AnyActorsAt clears its ignore set on reset, so it gets a copy.
        anyOtherActorsAt = new AnyActorsAt(from, new HashSet<string>(actorsAskedToMoveAway));
        anyOtherActorsAt.Update(deltaSeconds, performer, world);
        CheckForActorsProgress(world);
        if (requestingMoveAway != null)
        {
          waitTimer = BaseTimeToWaitForActorsToMoveAway + FixedPoint.FromInt(world.RandomForTick % 64) / QuotientForRandomTime;
          return;
        }
      }

      // Those asked have had their time to go; whoever stays is passed (or built around) by the
      // performer, so this succeeds.
      Succeeded();
    }

    private void CheckForActorsProgress(ActivityInteractable world)
    {
      if (anyOtherActorsAt.IsComplete)
      {
        if (anyOtherActorsAt.OtherActor != null)
        {
          Acting ask = anyOtherActorsAt.OtherActor;
          actorsAskedToMoveAway.Add(ask.UniqueId);

          // A sleeping actor has its need jobs cancelled before being asked to move.
          if (ask.IsSleeping)
          {
            ask.CancelNeedSatisfactionJobs(world);
          }

          requestingMoveAway = ask.DirectedToMoveAway(from, world);
        }

        anyOtherActorsAt = null;
      }
    }

    private void CheckRequestingMoveAwayProgress()
    {
      if (requestingMoveAway.IsComplete)
      {
        if (!requestingMoveAway.DidSucceed)
        {
          // If any asked actor fails to move, the whole request fails with that reason.
          Failed(requestingMoveAway.FailReason);
        }

        requestingMoveAway = null;
      }
    }
  }
}
