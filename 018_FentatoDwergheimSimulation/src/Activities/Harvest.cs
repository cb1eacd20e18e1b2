/*
 * Harvests the plant at one location. Each update checks that the harvest tool can still be used
 * there and fails otherwise. It then advances progress by elapsed time times the performer's
 * harvest skill and plays the plant's harvesting sound at intervals. Once progress reaches the
 * plant's harvest duration, it queues a HarvestPlant flora transaction. That transaction's
 * callback adds the harvested items, applies the job's effects to the performer and finishes the
 * activity with the transaction's outcome.
 */
using System;
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Buildings;
using Fentato.Dwergheim.Simulation.Entities.Flora;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.Dwergheim.Simulation.Tools;
using Fentato.Dwergheim.Simulation.Transactions.BuildingTransactions;
using Fentato.Dwergheim.Simulation.Transactions.FloraTransactions;
using Fentato.Dwergheim.Simulation.Transactions.ItemTransactions;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities;

internal class Harvest : BaseActivity
{
    internal static readonly FixedPoint HarvestDuration = FixedPoint.FromInt(50);
    public override bool IsIdle => false;

    private readonly Location location;
    private readonly Tool tool;
    private FixedPoint progress;
    private FixedPoint soundTime;

    public Harvest(Location at)
    {
        location = at;
        tool = new HarvestTool();
    }

    public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
    {
        if (tool.CanBeUsed(location, 0, world))
        {
            ProgressHarvesting(deltaSeconds, performer, world);
        }
        else
        {
            Failed();
        }
    }

    public override void Reset()
    {
        progress = FixedPoint.Zero;
        soundTime = FixedPoint.Zero;
        base.Reset();
    }

    public override int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld)
    {
        var plant = ((ToolInteractable)inWorld).PlantAt(location);
        var duration = FixedPoint.Zero;
        if (plant != null)
        {
            duration = Material.HarvestDurationFor(plant.Id);
        }
        // One update plus remaining work over skill, with Max keeping it from going negative once
        // progress passes duration; e.g. duration 50, progress 20 and skill 2 give 1 + 30/2 = 16.
        return (FixedPoint.One + FixedPoint.Max(FixedPoint.Zero, duration - progress) / performer.EffectiveSkill(SkillId.Harvest)).IntValue;
    }

    private void ProgressHarvesting(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
    {
        var plant = ((ToolInteractable)world).PlantAt(location);
        var duration = Material.HarvestDurationFor(plant.Id);
        var soundEffectDuration = FixedPoint.FromInt(30);
        progress += deltaSeconds * performer.EffectiveSkill(SkillId.Harvest);
        // A sound plays each time progress passes the next 30-unit mark, but not in the last 30
        // units before duration; e.g. duration 100 plays at 0, 30 and 60 but not 90.
        if (progress >= soundTime && progress < duration - soundEffectDuration)
        {
            soundTime += soundEffectDuration;
            world.PlaySound(Material.HarvestingSoundFor(plant.Id), location);
        }
        if (progress >= duration)
        {
            // When completion comes with progress below 30, an extra sound plays here, so such
            // short harvests play two sounds on completion.
            if (progress < soundEffectDuration)
            {
                world.PlaySound(Material.HarvestingSoundFor(plant.Id), location);
            }
            world.PlaySound(Material.HarvestingSoundFor(plant.Id), location);
            RemovePlant(performer, world, plant);
        }
    }

    private void RemovePlant(Acting performer, ActivityInteractable world, Plant plant)
    {
        var tx = new HarvestPlant(plant, location);
        world.AddFloraTransaction(tx, FinishHarvestingPlant(performer, world, plant));
    }

    private Action<bool> FinishHarvestingPlant(Acting performer, ActivityInteractable world, Plant plant)
    {
        // The callback gets the transaction's outcome: items are added only on success, but the
        // performer is affected and the activity finished either way.
        return didHarvest => {
            if (didHarvest)
            {
                AddHarvestToWorld(world, plant);
            }
            var thingIds = new List<ThingId>() { plant.Id, plant.BaseMaterial };
            performer.AffectForFinishingJob(SkillId.Harvest, thingIds, ItemFlags.Edible, didHarvest);
            Finished(didHarvest);
        };
    }

    private void AddHarvestToWorld(ActivityInteractable world, Plant plant)
    {
        foreach (var item in plant.Harvest())
        {
            // Each harvested item is queued as its own AddItem transaction at the harvest
            // location, with no callback.
            world.AddItemTransaction(new AddItem(item, location), null);
        }
    }
}
