/*
 * Mines the tile at one location with a chosen user tool. Each update checks that the tool still
 * applies there, then advances progress by elapsed time times mining skill and plays the
 * material's sound at intervals. When progress reaches the material's mine duration, any building
 * is removed and its harvest, or else the land's, is queued as items. Flora is removed unless
 * digging a path, and an optional building is added. A SetLand transaction then replaces the land,
 * and its callback affects the performer, finishes the activity and, after successfully mining
 * earth, notifies the world.
 */
using System;
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Buildings;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.Dwergheim.Simulation.Tools;
using Fentato.Dwergheim.Simulation.Transactions.BuildingTransactions;
using Fentato.Dwergheim.Simulation.Transactions.ItemTransactions;
using Fentato.Dwergheim.Simulation.Transactions.TerrainTransactions;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities;

internal partial class MineEarth : BaseActivity
{
    public override bool IsIdle => false;
    private readonly Location location;
    private readonly UserToolId toolId;
    private readonly ThingId building;
    private FixedPoint progress;
    private FixedPoint soundTime;

    public MineEarth(Location at, UserToolId toolId, ThingId building)
    {
        location = at;
        this.toolId = toolId;
        this.building = building;
    }

    public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
    {
        // The tool is indexed by the enum's integer value, so Tool.Tools must be ordered to match
        // UserToolId.
        var tool = Tool.Tools[(int)toolId];
        if (tool.CanBeUsed(location, building, world))
        {
            ProgressMining(deltaSeconds, performer, world);
        } else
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
        // Same form as in Harvest: e.g. duration 80, progress 30 and skill 5 give 1 + 50/5 = 11.
        return (FixedPoint.One + FixedPoint.Max(FixedPoint.Zero, Material.MineDurationFor(inWorld.MiningMaterialAt(location)) - progress) / performer.EffectiveSkill(SkillId.Mining)).IntValue;
    }

    private void ProgressMining(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
    {
        var material = world.MiningMaterialAt(location);
        var duration = Material.MineDurationFor(material);
        var soundEffectDuration = FixedPoint.FromInt(40);
        progress += deltaSeconds * performer.EffectiveSkill(SkillId.Mining);
        // A sound plays every 40 units of progress, but not in the last 40 before duration; e.g.
        // duration 100 plays at 0 and 40 only.
        if (progress >= soundTime && progress < duration - soundEffectDuration)
        {
            soundTime += soundEffectDuration;
            world.PlaySound(Material.MiningSoundFor(material), location);
        }
        if (progress >= duration)
        {
            // Only a completion with progress below 40 gets a sound at this step; longer jobs add
            // none here.
            if (progress < soundEffectDuration)
            {
                world.PlaySound(Material.MiningSoundFor(material), location);
            }
            CompleteMining(performer, world);
        }
    }

    private void CompleteMining(Acting performer, ActivityInteractable world)
    {
        // Land and ground material are read before any change is queued, so the harvest and
        // callback get the tile's state before mining.
        var previousLand = world.LandAt(location);
        var materialId = world.GroundMaterialAt(location);
        AddHarvest(world, previousLand);
        if (toolId != UserToolId.DigPath)
        {
            RemoveAnyFlora(world);
        }
        AddBuilding(performer, world, materialId);
        // A hole or ramp down sets the land byte to 0, while other tools set LandConstants.Combine
        // of 0 with the tile's ground material.
        var terrain = toolId is UserToolId.DigHole or UserToolId.DigRampDown ? (byte)0 : LandConstants.Combine(0, materialId);
        var tx = new SetLand(location, terrain);
        // Completion continues in FinishMining once the terrain transaction reports its outcome.
        world.AddTerrainTransaction(tx, didSucceed => FinishMining(performer, previousLand, materialId, world, didSucceed));
    }

    private void FinishMining(Acting performer, byte previousLand, ThingId material, ActivityInteractable world, bool didSucceed)
    {
        var ids = new List<ThingId>() { building, material };
        performer.AffectForFinishingJob(SkillId.Mining, ids, ItemFlags.None, didSucceed);
        Finished(didSucceed);
        // Only a successful mine of land whose id is Earth calls OnMinedOut, passing the tribe's
        // flags or an empty set when the performer has no tribe.
        if (didSucceed && LandConstants.IdFromLand(previousLand) == TerrainId.Earth)
        {
            var soil = performer.Tribe?.Flags ?? new HashSet<string>();
            world.OnMinedOut(location, soil, previousLand);
        }
    }

    private void AddHarvest(ActivityInteractable world, byte land)
    {
        // Building harvest comes first; the land is harvested only when BuildingHarvest returns
        // null, as it does when no building stands there.
        var items = Harvest(world, land);
        foreach (var item in items)
        {
            // Item transactions get an empty callback, so their outcome is not used.
            world.AddItemTransaction(new AddItem(item, location),
                succeeded => { });
        }
    }

    private void AddBuilding(Acting performer, ActivityInteractable world, ThingId materialId)
    {
        var tool = Tool.Tools[(int)toolId];
        // A building id of ThingId.Null means no building is added.
        if (IsAddingABuilding(building))
        {
            var buildingToAdd = Building.Construct(performer.TribeId, building, location, materialId);
            var tx = new AddBuilding(buildingToAdd);
            world.AddBuildingTransaction(tx, succeeded => { });
        }
    }

    private List<Item> Harvest(ActivityInteractable world, byte land)
    {
        List<Item> items = BuildingHarvest(world);
        if (items == null)
        {
            items = LandHarvest(land);
        }
        return items;
    }

    private List<Item> BuildingHarvest(ActivityInteractable world)
    {
        var existingBuilding = world.BuildingAt(location);
        if (existingBuilding != null)
        {
            // The removal is queued inside the harvest lookup, so calling Harvest also removes the
            // building.
            var tx = new RemoveBuilding(existingBuilding);
            world.AddBuildingTransaction(tx, succeeded => { });
            return existingBuilding.Harvest();
        }
        return null;
    }

    private bool IsAddingABuilding(ThingId building)
    {
        return building != ThingId.Null;
    }
}
