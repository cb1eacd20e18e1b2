/*
 * Tracks one placed workshop: the cells of its From–To box, which of them still lack the furniture
 * the template expects there, and a crafting queue held in a WorkshopState. The constructor links
 * furniture that is already built; OnFurnitureBuilt and RemoveFurniture keep the unbuilt set
 * current and mark the workshop destroyed once every cell is unbuilt. While it is fully built and
 * enabled, Update puts one refuel or craft job at the worker location whenever none waits there.
 * OnCraftJobCompleted then advances the queue, spends fuel and, with RepeatQueue, re-appends the
 * finished item.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Buildings;
using Fentato.Dwergheim.Simulation.Jobs.Volumes;
using Fentato.Dwergheim.Simulation.Tools;
using Fentato.Dwergheim.Simulation.Transactions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fentato.Dwergheim.Simulation.Jobs
{
    internal class Workshop
    {
        /// <summary>
        /// Cells whose expected furniture is not built; when it is empty, IsBuilt is true.
        /// </summary>
        private readonly HashSet<Location> unbuiltLocations = new HashSet<Location>();
        private readonly WorkshopState state = new WorkshopState();
        internal readonly HashSet<Location> Locations;

        public Workshop(WorkshopState workshopState, BuildingContaining world)
        {
            // This must come first, because Id reads state.Id to pick the template. The box is
            // inclusive: From (0,0,0) to (2,1,0) gives 6 cells.
            state = workshopState;
            var workshopTemplate = WorkshopTemplate.Templates[Id];
            var from = new Location(workshopState.From);
            var to = new Location(workshopState.To);
            var min = Location.Min(from, to);
            var max = Location.Max(from, to);
            Locations = new HashSet<Location>();
            for (int z = min.Z; z <= max.Z; z++)
            {
                for (int y = min.Y; y <= max.Y; y++)
                {
                    for (int x = min.X; x <= max.X; x++)
                    {
                        var location = new Location(x, y, z);
                        Locations.Add(location);
                    }
                }
            }
            foreach (var location in Locations)
            {
                var building = workshopTemplate.BuildingForLocationInVolume(from, to, location);
                var builtBuilding = world.BuildingAt(location);
                // A cell counts as built only if it holds exactly the id the template expects for
                // that position; any other building leaves it unbuilt.
                if (builtBuilding != null && builtBuilding.Id == building)
                {
                    builtBuilding.Workshop = this;
                }
                else
                {
                    unbuiltLocations.Add(location);
                }
            }
            foreach (var item in state.WorkQueues)
            {
                // Legacy materials become Material provisions after any existing ones and are then
                // cleared, so running this again adds nothing; the entries of the passed-in state
                // are changed in place.
                item.Provisions.AddRange(item.LegacyMaterials.Select(material => new Provision(ItemFlags.Material, material)));
                item.LegacyMaterials.Clear();
            }
        }

        internal WorkshopState State()
        {
            // WorkQueues gets a new list filled with the current entries, so a later Clear or
            // RemoveAt on the live queue does not shrink the copy; IsHighlighted, IsDestroyed and
            // the unbuilt cells are not copied.
            var state = new WorkshopState
            {
                MinWorkerSkill = this.state.MinWorkerSkill,
                MaxWorkerSkill = this.state.MaxWorkerSkill,
                Name = this.state.Name,
                Priority = this.state.Priority,
                RepeatQueue = this.state.RepeatQueue,
                IsEnabled = this.state.IsEnabled,
                From = this.state.From,
                To = this.state.To,
                Id = this.state.Id,
                TribeId = this.state.TribeId,
                Guid = this.state.Guid,
                Fuel = this.state.Fuel,
            };
            state.WorkQueues.AddRange(this.state.WorkQueues);
            return state;
        }

        internal IEnumerable<Location> UnbuiltFurniture => unbuiltLocations;

        internal bool IsBuilt => unbuiltLocations.Count == 0;

        internal string Guid => state.Guid;

        internal ThingId Id => state.Id;

        internal string TribeId => state.TribeId;

        /// <summary>
        /// With an empty queue this yields the ThingId with value 0.
        /// </summary>
        internal ThingId CraftItem => state.WorkQueues.Count > 0 ? state.WorkQueues[0].Item : 0;

        internal string Name
        {
            get => state.Name;
            set => state.Name = value;
        }

        internal bool RepeatQueue
        {
            get => state.RepeatQueue;
            set => state.RepeatQueue = value;
        }

        internal StockpilePriority Priority
        {
            get => state.Priority;
            set => state.Priority = value;
        }

        internal bool IsHighlighted { get; set; }

        internal bool IsDestroyed { get; private set; }

        internal IReadOnlyCollection<WorkshopQueueItem> Queue => state.WorkQueues;

        internal SkillLevel MinWorkerSkill => state.MinWorkerSkill;

        internal SkillLevel MaxWorkerSkill => state.MaxWorkerSkill;

        internal int Fuel => state.Fuel;

        /// <summary>
        /// A cell leaves the pending set only if it is pending and the building matches the
        /// template's id there; the result says whether anything changed.
        /// </summary>
        internal bool OnFurnitureBuilt(Building building)
        {
            if (unbuiltLocations.Contains(building.Location))
            {
                var template = WorkshopTemplate.Templates[state.Id];
                var from = new Location(state.From);
                var to = new Location(state.To);
                var expectedBuilding = template.BuildingForLocationInVolume(from, to, building.Location);
                if (building.Id == expectedBuilding)
                {
                    return unbuiltLocations.Remove(building.Location);
                }
            }
            return false;
        }

        /// <summary>
        /// A matching building on any of the workshop's cells sends that cell back to unbuilt, and
        /// HashSet.Add ignores repeats, so the count cannot exceed Locations. Once all cells are
        /// unbuilt, for example all 6 of a 3x2 workshop, IsDestroyed becomes true. It returns true
        /// even when the cell was already unbuilt.
        /// </summary>
        internal bool RemoveFurniture(Building building)
        {
            if (Locations.Contains(building.Location))
            {
                var template = WorkshopTemplate.Templates[state.Id];
                var from = new Location(state.From);
                var to = new Location(state.To);
                var expectedBuilding = template.BuildingForLocationInVolume(from, to, building.Location);
                if (building.Id == expectedBuilding)
                {
                    unbuiltLocations.Add(building.Location);
                    if (Locations.Count == unbuiltLocations.Count)
                    {
                        IsDestroyed = true;
                    }
                    return true;
                }
            }
            return false;
        }

        internal void UpdateQueue(List<WorkshopQueueItem> workQueue)
        {
            // The entries are copied into the existing list rather than keeping the caller's list,
            // so later changes to workQueue do not reach the workshop.
            state.WorkQueues.Clear();
            state.WorkQueues.AddRange(workQueue);
        }

        /// <summary>
        /// Works only when the workshop is fully built, enabled and has queued work. Checking for
        /// an existing proxy at the worker location keeps repeated calls from stacking jobs, so at
        /// most one job waits there.
        /// </summary>
        internal void Update(AgentInteractable world)
        {
            if(IsBuilt && state.IsEnabled && state.WorkQueues.Count > 0)
            {
                var template = WorkshopTemplate.Templates[state.Id];
                var from = new Location(state.From);
                var to = new Location(state.To);
                var workLocation = template.ToWorldLocation(from, to, template.WorkerLocation);
                if (world.JobProxyAt(workLocation) == null)
                {
                    // Templates whose Fuel is Ignore never need fuel; others get a RefillWorkshop
                    // job in place of crafting once Fuel is 0 or below.
                    if (template.Fuel != MaterialFlags.Ignore && state.Fuel <= 0)
                    {
                        // The job volume is a single cell, with From and To both at the worker
                        // location.
                        var refuelJob = new JobVolume(new JobGroup(state.TribeId, UserToolId.RefillWorkshop), workLocation)
                        {
                            To = workLocation
                        };
                        world.AddedWorkJobsIn(refuelJob);
                    }
                    else if (state.WorkQueues.Count > 0)
                    {
                        var item = state.WorkQueues[0];
                        // The first provision is the item to craft, and the queue entry's own
                        // provisions follow it.
                        var provisions = new List<Provision> { Provision.ForItem(item.Item) };
                        var craftJob = new JobVolume(
                            new JobGroup(state.TribeId, template.Tool, provisions),
                            workLocation)
                        {
                            To = workLocation
                        };
                        provisions.AddRange(item.Provisions);
                        world.AddedWorkJobsIn(craftJob);
                    }
                }
            }
        }

        /// <summary>
        /// WorkLocation, WorkerLocation and OutputLocation map template-local points into the world
        /// through From and To; Update and SetEnabled place and look up jobs at the worker
        /// location.
        /// </summary>
        internal Location WorkLocation()
        {
            var template = WorkshopTemplate.Templates[state.Id];
            return ToWorldLocation(template.WorkLocation);
        }

        internal Location WorkerLocation()
        {
            var template = WorkshopTemplate.Templates[state.Id];
            return ToWorldLocation(template.WorkerLocation);
        }

        internal Location OutputLocation()
        {
            var template = WorkshopTemplate.Templates[state.Id];
            return ToWorldLocation(template.OutputLocation);
        }

        internal bool OnCraftJobCompleted(Location location, ThingId itemCrafted, IEnumerable<Provision> provisions)
        {
            // A completion counts only if the location is one of the workshop's cells and the
            // first queue entry has the same item and the same provisions in the same order.
            if (state.WorkQueues.Count > 0 && Locations.Contains(location))
            {
                var item = state.WorkQueues[0];
                if (item.Item == itemCrafted && item.Provisions.SequenceEqual(provisions))
                {
                    item.Count--;
                    if (item.Count <= 0)
                    {
                        state.WorkQueues.RemoveAt(0);
                    }
                    // Each counted completion spends one unit of fuel while any is left.
                    if (state.Fuel > 0)
                    {
                        state.Fuel--;
                    }
                    // One unit of the finished item goes back to the end of the queue. Example:
                    // [A×1, B×2] loses A, leaving [B×2], whose last entry is B, so A×1 is appended
                    // to give [B×2, A×1]. With [A×2], the count drops to 1, the last entry is A
                    // itself, and it returns to 2.
                    if (RepeatQueue)
                    {
                        if (state.WorkQueues.Count > 0)
                        {
                            var lastItemInQueue = state.WorkQueues[state.WorkQueues.Count - 1];
                            if (lastItemInQueue.Item == item.Item && lastItemInQueue.Provisions.SequenceEqual(item.Provisions))
                            {
                                lastItemInQueue.Count++;
                            }
                            else
                            {
                                var newItem = new WorkshopQueueItem
                                {
                                    Count = 1,
                                    Item = item.Item,
                                };
                                newItem.Provisions.AddRange(item.Provisions);
                                state.WorkQueues.Add(newItem);
                            }
                        }
                        else
                        {
                            // The queue is now empty, so the removed entry itself is raised by one
                            // and re-added; a single unit goes from 0 back to 1.
                            item.Count++;
                            state.WorkQueues.Add(item);
                        }
                    }
                    return true;
                }
            }
            return false;
        }

        internal void SetEnabled(bool isEnabled, AgentInteractable world)
        {
            state.IsEnabled = isEnabled;
            // Disabling removes the waiting job only if it is this workshop's craft job or a
            // refill job, and other jobs at that cell stay. Enabling creates nothing here; the
            // next Update does.
            if (!isEnabled)
            {
                var template = WorkshopTemplate.Templates[state.Id];
                var from = new Location(state.From);
                var to = new Location(state.To);
                var workLocation = template.ToWorldLocation(from, to, template.WorkerLocation);

                var jobProxy = world.JobProxyAt(workLocation);
                if (jobProxy?.JobGroup?.ToolId == template.Tool
                    || jobProxy?.JobGroup?.ToolId == UserToolId.RefillWorkshop)
                {
                    world.RemoveJobAt(state.TribeId, workLocation);
                }
            }
        }

        internal void SetWorkerSkill(SkillLevel min, SkillLevel max)
        {
            state.MinWorkerSkill = min;
            state.MaxWorkerSkill = max;
        }

        internal void Refuel(ThingId withMaterial)
        {
            // A material without the Fuel flag leaves Fuel unchanged. A fuel material sets it to
            // 10 rather than adding to it, and each completed craft spends one, so a full refill
            // lasts 10 crafts.
            if ((Material.Materials[(int)withMaterial].Flags & MaterialFlags.Fuel) == MaterialFlags.Fuel)
            {
                state.Fuel = 10;
            }
        }

        /// <summary>
        /// This is the same mapping that Update and SetEnabled do inline.
        /// </summary>
        private Location ToWorldLocation(Location localLocation)
        {
            var template = WorkshopTemplate.Templates[state.Id];
            var from = new Location(state.From);
            var to = new Location(state.To);
            return template.ToWorldLocation(from, to, localLocation);
        }

        public override string ToString()
        {
            return Words.NameOf(state.Id);
        }
    }
}
