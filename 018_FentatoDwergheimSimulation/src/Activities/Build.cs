/*
 * Builds one building at a target location from material items found on the performer's own tile,
 * growing progress over successive updates until the build duration is reached. On every update it
 * checks again that the tool can still be used at the target and that the matched items number the
 * same as the kept materials, and fails otherwise. Once progress reaches the duration, it queues
 * world transactions: plant removal, the building itself with a callback that settles the outcome,
 * and, for some buildings, a floor terrain change. The callback removes the materials and
 * succeeds, or frees the items again and fails. Reset clears the progress and the half-way sound
 * flag.
 */
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities;
using Fentato.Dwergheim.Simulation.Entities.Buildings;
using Fentato.Dwergheim.Simulation.Entities.Flora;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.Dwergheim.Simulation.Jobs;
using Fentato.Dwergheim.Simulation.Tools;
using Fentato.Dwergheim.Simulation.Transactions.BuildingTransactions;
using Fentato.Dwergheim.Simulation.Transactions.FloraTransactions;
using Fentato.Dwergheim.Simulation.Transactions.ItemTransactions;
using Fentato.Dwergheim.Simulation.Transactions.TerrainTransactions;
using MathExtensions = Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities
{
    internal class Build : BaseActivity
    {
        private readonly Location location;
        private readonly UserToolId toolId;
        private readonly ThingId building;
        private readonly List<ThingId> materials;
        private readonly IReadOnlyList<System.Func<Item, bool>> materialItemsExpected;
        private readonly ThingId crop;
        private MathExtensions.FixedPoint progress;
        private bool playedSound;

        public override bool IsIdle => false;

        public Build(
            UserToolId toolId,
            ThingId building,
            Location location,
            List<ThingId> materials,
            BuildingTemplate itemsNeeded)
        {
            this.location = location;
            this.toolId = toolId;
            this.building = building;
            // Zip pairs each template provision with the material at the same index and stops at
            // the shorter list, so an extra trailing crop gets no filter; an Earth entry accepts
            // an item of any material, and items flagged as restricted to a transition never
            // match.
            materialItemsExpected = itemsNeeded.BuiltFrom.Zip<Provision, ThingId, System.Func<Item, bool>>(materials,
                (Provision provision, ThingId material) => { return item => item.MeetsProvision(provision) && item.Is(ItemFlags.IsMaterialForBuilding) && !item.Is(ItemFlags.CurrentlyRestrictedToTransition) && (material == ThingId.Earth || item.IsMadeOf(material)); }).ToList();
            // Example: a template built from two provisions with materials [Wood, Stone, Wheat]
            // gives crop Wheat and kept materials [Wood, Stone].
            if (materials.Count > itemsNeeded.BuiltFrom.Length)
            {
                // If given more materials than needed, assume the last one is a crop that we
                // want the building to use when calculating the plant allowed in the cropfield.
                crop = materials.Last();
                // GetRange returns a new list, so the caller's list is not changed.
                this.materials = new List<ThingId>(materials.GetRange(0, itemsNeeded.BuiltFrom.Length));
            }
            else
            {
                crop = ThingId.Nothing;
                // This keeps the caller's own list object, so later changes to it by the caller
                // are seen here.
                this.materials = materials;
            }
        }

        public override void Update(
            MathExtensions.FixedPoint deltaSeconds,
            Acting performer,
            ActivityInteractable world)
        {
            var materialItems = world.ItemsWithTraitsAt(performer.Location, materialItemsExpected);
            // The tool check is made at the build target, while the items are looked for at the
            // performer's location; the found count must equal the number of kept materials, not
            // the number of filters.
            if (Tool.Tools[(int)toolId].CanBeUsed(location, building, world) &&
                materialItems.Count == materials.Count)
            {
                ProgressBuilding(deltaSeconds, performer, world, materialItems);
            }
            else
            {
                Failed();
            }
        }

        public override void Reset()
        {
            progress = MathExtensions.FixedPoint.Zero;
            playedSound = false;
            base.Reset();
        }

        public override int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld)
        {
            MathExtensions.FixedPoint estimatedDurationSeconds = EstimatedBuildDuration();
            // Estimate is one plus the remaining duration divided by skill, truncated: an estimate
            // of 120 with progress 20 and skill 2 gives 1 + 50 = 51; progress past the estimate
            // gives 1.
            return (MathExtensions.FixedPoint.One +
                    MathExtensions.FixedPoint.Max(MathExtensions.FixedPoint.Zero,
                        estimatedDurationSeconds - progress) / performer.EffectiveSkill(ThingId.Building)).IntValue;
        }

        private void ProgressBuilding(
            MathExtensions.FixedPoint deltaSeconds,
            Acting performer,
            ActivityInteractable world,
            List<Item> materialItems)
        {
            MathExtensions.FixedPoint durationSeconds = BuildDuration(materialItems);
            // Progress counts skill-weighted seconds, so with deltaSeconds 1 and skill 1.5 each
            // update adds 1.5; the real duration is computed from the materials of the matched
            // items.
            progress += deltaSeconds * performer.EffectiveSkill(ThingId.Building);
            // The sound plays once, when progress first reaches half the duration, and plays again
            // only after Reset clears playedSound.
            if (progress >= durationSeconds / MathExtensions.FixedPoint.FromInt(2) && !playedSound)
            {
                playedSound = true;
                if (toolId == UserToolId.Hoe)
                {
                    world.PlaySound("InGame/SFX/farming", performer.Location);
                }
                else
                {
                    world.PlaySound("InGame/SFX/building", performer.Location);
                }
            }

            if (progress >= durationSeconds)
            {
                BuildBuilding(performer, world, materialItems);
            }
        }

        private void BuildBuilding(Acting performer, ActivityInteractable world, List<Item> materialItems)
        {
            // Ladders always count as wood; otherwise the first matched item sets the material, and
            // a building made of no items (a ploughed field) has none, as in Building.Construct.
            ThingId targetMaterial = building == ThingId.Ladder ? ThingId.Wood : materialItems.FirstOrDefault()?.Material ?? ThingId.Air;
            AddBuilding addBuilding = new AddBuilding(
                Entities.Buildings.Building.Construct(
                    performer.TribeId,
                    building,
                    location,
                    materialItems,
                    targetMaterial,
                    crop));
            // Plant removal is queued before the building transaction, so it is in the world's
            // queue ahead of the building.
            RemoveAnyFloraAt(location, world);
            world.AddBuildingTransaction(
                addBuilding,
                FinishBuilding(performer, world, materialItems));
            // Do this regardless of success in case it needs to be restored.
            AddMissingFloorMaterial(world, targetMaterial);
        }

        private void RemoveAnyFloraAt(Location location, ActivityInteractable world)
        {
            // The flora gets destroyed by the process of building, regardless of what's needed.
            RemoveAnyPlant removeAnyPlant = new RemoveAnyPlant(location);
            // A null callback means the outcome of the plant removal is not acted on.
            world.AddFloraTransaction(removeAnyPlant, null);

            // Cropfields skip the berrybush seed chance, though the plant removal above is still
            // queued for them.
            if (building != ThingId.Cropfield)
            {
                Plant plant = world.PlantAt(location);
                if (plant?.Id == ThingId.Berrybush)
                {
                    // A chance to convert the bush to seeds before it's built on top.
                    if (location.ThreeBitPseudoRandom(10) < 6)
                    {
                        world.AddItemTransaction(new AddItem(Harvests.Seeds(location, ThingId.Berry), location), null);
                    }
                }
            }
        }

        /// <summary>
        /// The returned closure captures the matched items; it runs when the world reports the
        /// outcome of the building transaction.
        /// </summary>
        private System.Action<bool> FinishBuilding(Acting performer, ActivityInteractable world, List<Item> materialItems)
        {
            return (bool succeeded) =>
            {
                if (succeeded)
                {
                    Log.Debug($"{performer.Name} built a {building}.");
                    // Materials are removed only after the building is accepted, and from the
                    // performer's location where they were found.
                    RemoveMaterials(performer.Location, world, materialItems);
                    Succeeded();
                }
                else
                {
                    // Assuming a simultaneous building with the same materials could have happened
                    // then restore the availability so that the next try can (depending on the race)
                    // succeed.
                    RestoreItemAvailability(materialItems);
                    Failed();
                }
            };
        }

        private void RemoveMaterials(Location at, ActivityInteractable world, List<Item> materialItems)
        {
            foreach (Item material in materialItems)
            {
                // Each item is removed by its own transaction, and the empty callback ignores
                // whether it succeeded.
                RemoveItem action = new RemoveItem(material, at);
                world.AddItemTransaction(
                    action,
                    (bool removeSucceeded) =>
                    {
                    });
            }
        }

        private void AddMissingFloorMaterial(ActivityInteractable world, ThingId material)
        {
            // Only these six building types ever receive a floor.
            if (building == ThingId.Dock || building == ThingId.Platform || building == ThingId.Well ||
                building == ThingId.Bridge || building == ThingId.WaterPump || building == ThingId.Fishtrap)
            {
                // The floor is set only when the land at the target is powdery, and it is set to
                // land combined from 0 and the building's material.
                if (LandConstants.IdFromLand(world.LandAt(location)) == TerrainId.Powdery)
                {
                    AddFloorMaterial(location, world, material);
                }
            }
        }

        private void AddFloorMaterial(Location at, ActivityInteractable world, ThingId material)
        {
            // Set the terrain to be the given material type.
            SetLand setLand = new SetLand(at, LandConstants.Combine(0, material));
            world.AddTerrainTransaction(setLand, (bool succeeded) => { });
        }

        private static void RestoreItemAvailability(List<Item> materialItems)
        {
            foreach (Item material in materialItems)
            {
                // Clearing this flag lets the items pass the filters built in the constructor
                // again, since those filters exclude flagged items.
                material.RemoveFlag(ItemFlags.CurrentlyRestrictedToTransition);
            }
        }

        private MathExtensions.FixedPoint EstimatedBuildDuration()
        {
            // The estimate uses the material ids given at construction, where an Earth entry
            // counts as Earth rather than as the material of the item that will be found.
            return BuildDuration(materials);
        }

        private MathExtensions.FixedPoint BuildDuration(List<Item> materialItems)
        {
            return BuildDuration(materialItems.Select(item => item.Material));
        }

        private MathExtensions.FixedPoint BuildDuration(IEnumerable<ThingId> materialsForBuilding)
        {
            return BuildDuration(building, materialsForBuilding);
        }

        internal static MathExtensions.FixedPoint BuildDuration(ThingId forBuilding, IEnumerable<ThingId> madeFrom)
        {
            // Duration is the template's base plus the per-material time for each material: a base
            // of 60 with two materials of 30 each gives 120.
            return BuildingTemplate.Templates[forBuilding].BaseBuildDuration + madeFrom.Aggregate(MathExtensions.FixedPoint.Zero,
                       (MathExtensions.FixedPoint totalDuration, ThingId material) =>
                           totalDuration + Material.BuildDurationFor(material));
        }
    }
}
