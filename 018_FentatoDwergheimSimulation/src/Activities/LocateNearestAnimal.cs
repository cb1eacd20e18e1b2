/*
 * Finds the nearest navigable animal of any listed type in one update and finishes with success
 * only when one was found. The animal stays in LocatedAnimal until Reset clears it.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities;

internal class LocateNearestAnimal : BaseActivity
{
    internal Acting LocatedAnimal { get; private set; }
    private readonly List<ThingId> animalTypes;

    /// <summary>
    /// A single type is wrapped in a one-element list.
    /// </summary>
    internal LocateNearestAnimal(ThingId animalType) : this(new List<ThingId>() { animalType })
    {
    }

    internal LocateNearestAnimal(List<ThingId> animalTypes)
    {
        this.animalTypes = animalTypes;
    }

    public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
    {
        LocatedAnimal = world.Fauna.NearestNavigable(performer, animalTypes, world);
        Finished(LocatedAnimal != null);
    }

    public override void Reset()
    {
        LocatedAnimal = null;
        base.Reset();
    }

    /// <summary>
    /// One update, since Update finishes on its first call.
    /// </summary>
    public override int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld)
    {
        return 1;
    }
}
