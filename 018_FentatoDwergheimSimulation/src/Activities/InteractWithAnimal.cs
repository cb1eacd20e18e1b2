/*
 * Directs an animal. The animal and the target location are resolved through delegates at update
 * time. When an animal is available, a DirectAnimal fauna transaction is queued and the activity
 * succeeds at once.
 */
using System;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Fauna;
using Fentato.Dwergheim.Simulation.Transactions.FaunaTransactions;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities;

internal class InteractWithAnimal : BaseActivity
{
    private readonly Func<Animal> withFunc;
    private readonly Func<Location> locationFunc;

    internal InteractWithAnimal(Func<Animal> withFunc, Func<Location> locationFunc)
    {
        this.withFunc = withFunc;
        this.locationFunc = locationFunc;
    }

    public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
    {
        var with = withFunc.Invoke();
        // With no animal, nothing is queued and the activity stays incomplete, so it tries again
        // next update.
        if (with != null)
        {
            var tx = new DirectAnimal(with, locationFunc.Invoke());
            world.AddFaunaTransaction(tx, null);
            Succeeded();
        }
    }
}
