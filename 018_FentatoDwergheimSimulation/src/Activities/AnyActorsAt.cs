/*
 * A one-update check that stores in OtherActor the first actor at the location who is neither the
 * performer nor in the ignore set, then always succeeds, with OtherActor left null when there is
 * none. Reset clears the ignore set it was given, so a caller that must keep its ids passes a
 * copy.
 */
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities
{
  internal class AnyActorsAt : BaseActivity
  {
    internal Acting OtherActor;

    private readonly Location location;
    private HashSet<string> actorsToIgnore;

    public AnyActorsAt(Location location)
      : this(location, new HashSet<string>())
    {
    }

    public AnyActorsAt(Location location, HashSet<string> actorsToIgnore)
    {
      this.location = location;
      this.actorsToIgnore = actorsToIgnore;
    }

    public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
    {
      CheckForOtherAgent(world, performer);
      Succeeded();
    }

    public override void Reset()
    {
      actorsToIgnore.Clear();
      base.Reset();
    }

    public override int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld)
    {
      return 1;
    }

    private void CheckForOtherAgent(ActivityInteractable world, Acting performer)
    {
      List<Acting> actorsAt = world.ActorsAt(location);
      // The order of the list from ActorsAt decides which actor is picked.
      OtherActor = actorsAt.Where(actor => actor != performer && !actorsToIgnore.Contains(actor.UniqueId)).FirstOrDefault();
    }
  }
}
