/*
 * Keeps the world's buildings in a location-keyed dictionary and manages the workshops that tribes
 * assemble from furniture buildings placed over several locations. Changes are queued as
 * transactions and applied together in DoBuildingTransactions, which returns the locations whose
 * navigation changed and updates a running XOR checksum and per-tribe workshop snapshots.
 * SetBuilding and RemoveBuilding keep the buildings map, the list of updatable buildings and the
 * under-construction workshop map in step, and restart any search in progress. Update runs
 * building and workshop updates on fixed tick intervals and advances an incremental search that
 * checks a limited number of buildings per call until a match is found or the map is exhausted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Generation;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Dwergheim.Simulation.Entities.Buildings;
using Fentato.Dwergheim.Simulation.Jobs;
using Fentato.Dwergheim.Simulation.Jobs.Volumes;
using Fentato.Dwergheim.Simulation.Tools;
using Fentato.Dwergheim.Simulation.Transactions;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// Buildings live on terrain
    /// </summary>
    internal class Buildings : BuildingContaining, CraftJobListening
    {
        /// <summary>
        /// Caps how many dictionary entries UpdateFinder checks per Update call, so a search over a
        /// large map is spread across many ticks.
        /// </summary>
        const int FinderMaxSearchesPerUpdate = 30;
        /// <summary>
        /// Buildings in updatingBuildings update only on ticks that are multiples of this value.
        /// </summary>
        internal const ulong TickUpdate = 31;   // arbitrary prime number
        /// <summary>
        /// Workshops update on multiples of this value, but only on ticks that are not also
        /// multiples of TickUpdate. For example, tick 465 (15 × 31) runs building updates and skips
        /// workshop updates.
        /// </summary>
        internal const ulong WorkshopTickUpdate = 15;

        internal bool HasTransactions => transactions.Count > 0;
        /// <summary>
        /// Running XOR of every building's checksum. CalculateInitialChecksum builds it from
        /// scratch, and DoBuildingTransactions then XORs in each changed building.
        /// </summary>
        internal ulong Checksum { get; private set; }

        readonly Dictionary<Location, Building> buildings = new Dictionary<Location, Building>();
        /// <summary>
        /// Pending transactions, each paired with an optional callback that receives its success
        /// flag. They stay queued until DoBuildingTransactions runs and clears them.
        /// </summary>
        readonly List<Tuple<BuildingTransacting, Action<bool>>> transactions = new List<Tuple<BuildingTransacting, Action<bool>>>();
        /// <summary>
        /// Holds only buildings whose IsUpdatable was true when they were added. SetBuilding,
        /// RemoveBuilding and CreateBuildingsFromState maintain it alongside the buildings map.
        /// </summary>
        readonly List<Building> updatingBuildings = new List<Building>();
        /// <summary>
        /// Maps each location that still awaits a workshop furniture building to its workshop.
        /// SetBuilding uses it to attach a newly built piece to its workshop.
        /// </summary>
        readonly Dictionary<Location, Workshop> workshopsUnderConstruction = new Dictionary<Location, Workshop>();
        /// <summary>
        /// Workshops grouped by tribe id. Lists are created the first time a tribe gets a workshop.
        /// </summary>
        readonly Dictionary<string, List<Workshop>> workshops = new Dictionary<string, List<Workshop>>();
        readonly Dictionary<string, Workshop> editingWorkshops = new Dictionary<string, Workshop>();
        /// <summary>
        /// Per-tribe workshop snapshots produced by the last transaction batch or by craft
        /// completions on the workshop a tribe is editing. They are read through ChangedWorkshop.
        /// </summary>
        readonly Dictionary<string, WorkshopState> changedWorkshops = new Dictionary<string, WorkshopState>();

        /// <summary>
        /// Sums deltaSeconds between building-update ticks and is reset on each of them. It is
        /// persisted through State and restored from raw form in the constructor.
        /// </summary>
        FixedPoint updateAccumulator = FixedPoint.Zero;

        TerrainGenerating terrainGenerator;

        /// <summary>
        /// Search state for StartFindFor. findBuilding equal to ThingId.Null means no search is
        /// active.
        /// </summary>
        Dictionary<Location, Building>.Enumerator finder;
        ThingId findBuilding;
        ThingId findBuildingMaterial;
        FindCompletionListener onFindCompleted;
        Func<Building, bool> doesMatchSearch;

        /// <summary>
        /// Starts with an empty building map. Buildings appear only once Generate runs with this
        /// generator.
        /// </summary>
        internal Buildings(TerrainGenerating terrainGenerator)
        {
            this.terrainGenerator = terrainGenerator;
        }

        public Buildings(BuildingsState buildingsState, Size worldSize)
        {
            // Buildings are created before workshops. CreateWorkshopsFromState only registers the
            // unbuilt locations of each workshop, and already built pieces keep whatever workshop
            // link their own state restores.
            CreateBuildingsFromState(buildingsState.Buildings);
            CreateWorkshopsFromState(buildingsState.Workshops);

            Checksum = buildingsState.Checksum;
            updateAccumulator = FixedPoint.FromRaw(buildingsState.UpdateAccumulator);

            // states saved without a checksum get it generated here
            if (Checksum == 0)
            {
                // A saved checksum of exactly zero is treated as absent, so it is recomputed from
                // every loaded building.
                CalculateInitialChecksum(worldSize);
            }
        }

        internal void Generate(Size worldSize)
        {
            // The generator is cleared after use, so repeated calls to Generate do nothing.
            if (terrainGenerator != null)
            {
                var buildingStates = new Dictionary<Location, BuildingState>();
                // The generator fills a location-keyed dictionary, and only its values are used to
                // create the buildings.
                terrainGenerator.Generate(buildingStates);

                CreateBuildingsFromState(buildingStates.Values);

                terrainGenerator = null;

                CalculateInitialChecksum(worldSize);
            }
        }

        internal BuildingsState State()
        {
            // The checksum and the raw accumulator value are saved so the loading constructor can
            // restore them exactly.
            var state = new BuildingsState {Checksum = Checksum, UpdateAccumulator = updateAccumulator.RawValue};
            foreach (var building in buildings.Values)
            {
                var buildingState = building.State();
                state.Buildings.Add(buildingState);
            }
            // Every tribe's workshops are flattened into one list. On load,
            // CreateWorkshopsFromState regroups them by each state's TribeId.
            foreach (var tribeWorkshops in workshops.Values)
            {
                foreach (var workshop in tribeWorkshops)
                {
                    var workshopState = workshop.State();
                    state.Workshops.Add(workshopState);
                }
            }
            return state;
        }

        internal void Update(FixedPoint deltaSeconds, ulong tick, AgentInteractable world)
        {
            // The accumulator grows every tick until the next building-update tick resets it to
            // zero.
            updateAccumulator += deltaSeconds;

            if (tick % TickUpdate == 0)
            {
                foreach (var building in updatingBuildings)
                {
                    building.Update(world);
                }

                updateAccumulator = FixedPoint.Zero;
            }
            else if (tick % WorkshopTickUpdate == 0)
            {
                foreach (var tribeWorkshops in workshops.Values)
                {
                    foreach (var workshop in tribeWorkshops)
                    {
                        workshop.Update(world);
                    }
                }
            }

            // The search advances on every tick, whatever the update intervals.
            UpdateFinder();
        }

        internal void AddTransaction(BuildingTransacting transaction, Action<bool> completion)
        {
            // Nothing is changed here. The transaction runs only in the next
            // DoBuildingTransactions call.
            transactions.Add(new Tuple<BuildingTransacting, Action<bool>>(transaction, completion));
        }

        /// <summary>
        /// Runs queued transactions in order and invokes each callback with its result. It gathers
        /// the navigation changes and changed buildings from every transaction, whether it
        /// succeeded or not.
        /// </summary>
        internal HashSet<Location> DoBuildingTransactions(AgentInteractable world)
        {
            var buildingChanges = new List<Building>();
            var navigationChanges = new HashSet<Location>();

            foreach (var transactionCompletion in transactions)
            {
                var transaction = transactionCompletion.Item1;
                var completion = transactionCompletion.Item2;
                // Transactions receive this instance and may call back into SetBuilding or
                // RemoveBuilding while the batch is running.
                var didSucceed = transaction.Do(this, world);
                completion?.Invoke(didSucceed);
                navigationChanges.UnionWith(transaction.NavigationChanges);
                buildingChanges.AddRange(transaction.Changes);
            }

            transactions.Clear();
            // Snapshots from earlier batches are discarded, so ChangedWorkshop reports only what
            // this batch touched.
            changedWorkshops.Clear();

            foreach (var building in buildingChanges)
            {
                // XOR lets a changed building's contribution be folded into the running value
                // without going over every building again.
                Checksum ^= building.Checksum(world.Size);

                // Only the first changed building per tribe that belongs to a workshop supplies
                // that tribe's snapshot. A second workshop changed in the same batch for the same
                // tribe is not recorded.
                if (building.Workshop != null && !changedWorkshops.ContainsKey(building.TribeId))
                {
                    changedWorkshops[building.TribeId] = building.Workshop.State();
                }
            }

            return navigationChanges;
        }

        internal bool AnyBuildingAt(Location location)
        {
            return buildings.ContainsKey(location);
        }

        public Building BuildingAt(Location location)
        {
            buildings.TryGetValue(location, out var building);
            return building;
        }

        /// <summary>
        /// Adds or replaces the building at its location. If that location was awaiting a workshop
        /// piece and the workshop accepts the building, the building is linked to the workshop and
        /// the location leaves the under-construction map.
        /// </summary>
        public void SetBuilding(Building building, AgentInteractable world)
        {
            buildings[building.Location] = building;

            if (workshopsUnderConstruction.TryGetValue(building.Location, out var workshop))
            {
                if (workshop.OnFurnitureBuilt(building))
                {
                    building.Workshop = workshop;
                    workshopsUnderConstruction.Remove(building.Location);
                }
            }

            if (building.IsUpdatable)
            {
                updatingBuildings.Add(building);
            }

            // Changing the dictionary invalidates any open enumerator, so an active search
            // restarts from the beginning.
            RefreshFinder();
        }

        /// <summary>
        /// Removes the building from the map and the updating list. Workshop membership is handled
        /// through the result of RemoveFurniture on the building's workshop.
        /// </summary>
        public void RemoveBuilding(Building building, AgentInteractable world)
        {
            buildings.Remove(building.Location);

            if (building.Workshop?.RemoveFurniture(building) ?? false)
            {
                // the workshop is being built, so don't delete it
                workshopsUnderConstruction.Add(building.Location, building.Workshop);

                // if the building destroyed is part of a workshop but not under construction, then the workshop's been destroyed
                if (building.Workshop.IsDestroyed && workshops.TryGetValue(building.TribeId, out var tribeWorkshops))
                {
                    // A destroyed workshop is dropped from its tribe's list, and all its locations
                    // are cleared from the under-construction map, including the one added just
                    // above.
                    tribeWorkshops.Remove(building.Workshop);
                    
                    foreach (var location in building.Workshop.Locations)
                    {
                        workshopsUnderConstruction.Remove(location);
                    }
                }
            }

            if (building.IsUpdatable)
            {
                updatingBuildings.Remove(building);
            }

            RefreshFinder();
        }

        /// <summary>
        /// Returns the combined terrain and base-material byte of the building at the location, or
        /// 0 when there is none.
        /// </summary>
        internal byte LandAt(Location location)
        {
            if (buildings.TryGetValue(location, out var building))
            {
                return LandConstants.Combine(building.Terrain, building.BaseMaterial);
            }

            return 0;
        }

        /// <summary>
        /// Returns null when there is no building at the location. Plan views also pass the
        /// building below, because a building's appearance can depend on it.
        /// </summary>
        internal ViewModelPart CreateViewModelAt(Location location, ToolInteractable world, bool isElevation)
        {
            if (buildings.TryGetValue(location, out var building))
            {
                if (isElevation)
                {
                    return building.CreateElevationViewModelAt(location, world);
                }

                buildings.TryGetValue(location.Below(), out var belowBuilding);
                return building.CreateViewModelAt(location, belowBuilding, world);
            }

            return null;
        }

        /// <summary>
        /// Uses the same view model as the plan view, combined with the building's description, and
        /// falls back to InformationItem.Null for an empty location.
        /// </summary>
        internal InformationItem CollateInformation(Location from, ToolInteractable world)
        {
            if (buildings.TryGetValue(from, out var building))
            {
                buildings.TryGetValue(from.Below(), out var belowBuilding);
                return new InformationItem(building.Description(), building.CreateViewModelAt(from, belowBuilding, world));
            }

            return InformationItem.Null;
        }

        internal List<ContextButton> ContextButtons(Location from, GameControlling controller, AgentInteractable world)
        {
            if (buildings.TryGetValue(from, out var building))
            {
                return building.ContextButtons(controller, world);
            }

            // An empty location gets a new empty list rather than null.
            return new List<ContextButton>();
        }

        /// <summary>
        /// Reports the lock state of a door at the location. A floor counts as well when a door
        /// sits directly below it, unless the floor's view of that door is a ramp or stairs-down
        /// tile. Returns ThingId.Null otherwise.
        /// </summary>
        internal ThingId DoorStateAt(Location location, string tribeId, ToolInteractable world)
        {
            if (buildings.TryGetValue(location, out var building))
            {
                Door door = null;

                if (building.Id == ThingId.Door)
                {
                    door = building as Door;
                }
                else if (building.Id == ThingId.Floor)
                {
                    buildings.TryGetValue(location.Below(), out var belowBuilding);
                    if (belowBuilding != null && belowBuilding.Id == ThingId.Door)
                    {
                        var belowViewModel = building.CreateViewModelAt(location, belowBuilding, world);

                        // A floor above a door shows it as a ramp or stairs in these cases, and
                        // then the location is not treated as a door.
                        if (belowViewModel.Tile != Tile.Ramp && belowViewModel.Tile != Tile.StairsDown)
                        {
                            door = belowBuilding as Door;
                        }
                    }
                }

                if (door != null)
                {
                    if (!door.IsLocked)
                    {
                        return ThingId.DoorUnlocked;
                    }
                    return ThingId.DoorLocked;
                }
            }

            return ThingId.Null;
        }

        internal bool IsFieldAt(Location location)
        {
            return buildings.TryGetValue(location, out var building) && building.Id == ThingId.Field;
        }

        /// <summary>
        /// Creates a workshop for a job volume, or reuses one of the tribe's workshops of the same
        /// crafted item that already covers every location. Workshops only partly overlapping the
        /// new locations are removed first.
        /// </summary>
        internal void AddWorkshop(JobVolume workVolume, IEnumerable<Location> worldLocations, JobProviding jobProvider, ActivityInteractable world)
        {
            var tribeId = workVolume.TribeId;
            // The crafted item comes from the volume's first provision, so the volume must have at
            // least one.
            var itemCrafted = workVolume.Provisions[0].Item;

            Workshop workshop = null;
            
            List<Workshop> deleteWorkshops = new List<Workshop>();

            if (workshops.TryGetValue(tribeId, out var tribeWorkshops))
            {
                foreach (var existingWorkshop in tribeWorkshops)
                {
                    // A workshop fully covering the locations but crafting another item is neither
                    // reused nor deleted. After a match, the loop stops, so later workshops are
                    // not checked for overlap.
                    if (worldLocations.All(location => existingWorkshop.Locations.Contains(location)))
                    {
                        if (existingWorkshop.Id == itemCrafted)
                        {
                            // the player has added a volume (job) to extend to this workshop, 
                            // combine it with the existing workshop so it becomes one unit
                            workshop = existingWorkshop;
                            break;
                        }
                    }
                    else if (worldLocations.Any(location => existingWorkshop.Locations.Contains(location)))
                    {
                        deleteWorkshops.Add(existingWorkshop);
                    }
                }
            }

            foreach (var deleteWorkshop in deleteWorkshops)
            {
                // The new locations are passed as the set where jobs are kept, so only jobs
                // outside the new volume are removed.
                RemoveWorkshopUnderConstruction(deleteWorkshop, jobProvider, worldLocations, world);
            }

            if (workshop == null)
            {
                var name = NextWorkshopName(tribeId, itemCrafted);

                workshop = new Workshop(WorkshopState.Create(workVolume.Guid, tribeId, itemCrafted, name, workVolume.From,
                    workVolume.To), this);
                
                if (tribeWorkshops == null)
                {
                    tribeWorkshops = new List<Workshop>();
                    workshops[tribeId] = tribeWorkshops;
                }
                tribeWorkshops.Add(workshop);

                // Only a newly created workshop registers the locations as under construction. A
                // reused workshop keeps its existing entries.
                foreach (var worldLocation in worldLocations)
                {
                    workshopsUnderConstruction[worldLocation] = workshop;
                }
            }
        }

        /// <summary>
        /// Any workshop still under construction at a location whose job was removed is taken down.
        /// The empty list means none of its remaining furniture jobs is spared.
        /// </summary>
        internal void OnJobsRemoved(HashSet<Location> jobsRemovedAt, JobProviding jobProvider, ActivityInteractable world)
        {
            List<Location> dontRemoveJobsAt = new List<Location>();
            foreach (var location in jobsRemovedAt)
            {
                if (workshopsUnderConstruction.TryGetValue(location, out var workshop))
                {
                    RemoveWorkshopUnderConstruction(workshop, jobProvider, dontRemoveJobsAt, world);
                }
            }
        }

        /// <summary>
        /// Passes the completion to the tribe's workshops until one accepts it. If that workshop is
        /// the one the tribe is editing, its new state is stored for ChangedWorkshop.
        /// </summary>
        public void OnCraftJobCompleted(string tribeId, Location location, ThingId itemCrafted, IEnumerable<Provision> provisions)
        {
            if (workshops.TryGetValue(tribeId, out var tribeWorkshops))
            {
                foreach (var workshop in tribeWorkshops)
                {
                    if (workshop.OnCraftJobCompleted(location, itemCrafted, provisions))
                    {
                        if (editingWorkshops.TryGetValue(tribeId, out var editingWorkshop) && editingWorkshop == workshop)
                        {
                            changedWorkshops[tribeId] = workshop.State();
                        }

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the tribe has no snapshot from the last batch or from an edited
        /// workshop.
        /// </summary>
        internal WorkshopState ChangedWorkshop(string tribeId)
        {
            changedWorkshops.TryGetValue(tribeId, out var state);
            return state;
        }

        /// <summary>
        /// Cancels the jobs at the workshop's unbuilt locations, except those listed, and clears
        /// those locations from the under-construction map. It then unlinks any built pieces still
        /// standing and drops the workshop from its tribe.
        /// </summary>
        private void RemoveWorkshopUnderConstruction(Workshop workshop, JobProviding jobProvider, IEnumerable<Location> dontRemoveJobsAt, ActivityInteractable world)
        {
            foreach (var location in workshop.UnbuiltFurniture)
            {
                workshopsUnderConstruction.Remove(location);

                if (!dontRemoveJobsAt.Contains(location))
                {
                    jobProvider.RemoveJobAt(workshop.TribeId, location, world);
                }
            }

            foreach (var location in workshop.Locations)
            {
                Building building = BuildingAt(location);
                if (building != null)
                {
                    building.Workshop = null;
                }
            }

            if (workshops.TryGetValue(workshop.TribeId, out var tribeWorkshops))
            {
                tribeWorkshops.Remove(workshop);
            }
        }

        /// <summary>
        /// Numbers names by how many of the tribe's workshops share this id. With two existing
        /// workshops of the type, the result is the template name followed by 3.
        /// </summary>
        private string NextWorkshopName(string tribeId, ThingId workshopId)
        {
            var workshopTemplate = WorkshopTemplate.Templates[workshopId];

            var counter = 1;
            if (workshops.TryGetValue(tribeId, out var tribeWorkshops))
            {
                counter += tribeWorkshops.Count(workshop => workshop.Id == workshopId);
            }

            return $"{workshopTemplate.Name} {counter}";
        }

        /// <summary>
        /// Clears the highlight on every workshop of the tribe, then highlights the built workshop
        /// that owns the building at the location, if the building belongs to that tribe. Returns
        /// whether one was highlighted.
        /// </summary>
        internal bool HighlightWorkshop(Location at, string tribeId)
        {
            if (workshops.TryGetValue(tribeId, out var tribeWorkshops))
            {
                foreach (var workshop in tribeWorkshops)
                {
                    workshop.IsHighlighted = false;
                }
            }

            if (buildings.TryGetValue(at, out var building) && building.TribeId == tribeId && building.Workshop != null && building.Workshop.IsBuilt)
            {
                building.Workshop.IsHighlighted = true;
                return true;
            }

            return false;
        }

        /// <summary>
        /// A tribe edits at most one workshop at a time. An unknown guid leaves any current edit in
        /// place.
        /// </summary>
        internal void StartEditingWorkshop(string guid, string tribeId)
        {
            var workshop = GetWorkshop(tribeId, guid);
            if (workshop != null)
            {
                editingWorkshops[tribeId] = workshop;
            }
        }

        internal void EndEditingWorkshop(string tribeId)
        {
            editingWorkshops.Remove(tribeId);
        }

        internal WorkshopState GetWorkshopState(string tribeId, string guid)
        {
            var workshop = GetWorkshop(tribeId, guid);
            return workshop?.State();
        }

        /// <summary>
        /// The workshop setters below look up by tribe and guid and do nothing when no workshop
        /// matches.
        /// </summary>
        internal void SetWorkshopEnabled(string tribeId, string guid, bool isEnabled, AgentInteractable world)
        {
            var workshop = GetWorkshop(tribeId, guid);
            workshop?.SetEnabled(isEnabled, world);
        }

        internal void RepeatWorkshopQueue(string tribeId, string guid, bool repeatQueue)
        {
            var workshop = GetWorkshop(tribeId, guid);
            if (workshop != null) workshop.RepeatQueue = repeatQueue;
        }

        internal void SetWorkshopWorkerSkill(string tribeId, string guid, SkillLevel min, SkillLevel max)
        {
            var workshop = GetWorkshop(tribeId, guid);
            workshop?.SetWorkerSkill(min, max);
        }

        internal void SetWorkshopPriority(string tribeId, string guid, StockpilePriority priority)
        {
            var workshop = GetWorkshop(tribeId, guid);
            if (workshop != null) workshop.Priority = priority;
        }

        internal void SetWorkshopName(string tribeId, string guid, string name)
        {
            var workshop = GetWorkshop(tribeId, guid);
            if (workshop != null) workshop.Name = name;
        }

        /// <summary>
        /// Returns the state of the first highlighted workshop of the tribe, or null.
        /// </summary>
        internal WorkshopState HighlightedWorkshop(string tribeId)
        {
            if (workshops.TryGetValue(tribeId, out var tribeWorkshops))
            {
                return tribeWorkshops.FirstOrDefault(workshop => workshop.IsHighlighted)?.State();
            }

            return null;
        }

        internal void UpdateWorkshopQueue(string tribeId, string workshopGuid, List<WorkshopQueueItem> workQueue)
        {
            var workshop = GetWorkshop(tribeId, workshopGuid);
            workshop?.UpdateQueue(workQueue);
        }

        /// <summary>
        /// Starts a new search over the current buildings and replaces any earlier one, whose
        /// listener is then never called. Thing ids that have a workshop template are matched
        /// against built workshops rather than building ids.
        /// </summary>
        internal void StartFindFor(ThingId thing, ThingId material, FindCompletionListener onFindCompleted)
        {
            finder = buildings.GetEnumerator();
            findBuilding = thing;
            findBuildingMaterial = material;
            this.onFindCompleted = onFindCompleted;

            if (WorkshopTemplate.Templates.ContainsKey(findBuilding))
            {
                doesMatchSearch = IsSearchedForWorkshop;
            }
            else
            {
                doesMatchSearch = IsSearchedForBuilding;
            }
        }

        internal void CeaseTransitoryProcesses()
        {
            StopFinder();
        }

        private bool IsSearchedForBuilding(Building building)
        {
            // ThingId.Any as the material matches any base material.
            return building.Id == findBuilding && (findBuildingMaterial == ThingId.Any || building.BaseMaterial == findBuildingMaterial);
        }

        /// <summary>
        /// Any built piece of a matching workshop is a hit, so the reported location is that of the
        /// first such piece reached.
        /// </summary>
        private bool IsSearchedForWorkshop(Building building)
        {
            return building.Workshop != null && building.Workshop.IsBuilt &&
                   building.Workshop.Id == findBuilding &&
                   (findBuildingMaterial == ThingId.Any || building.BaseMaterial == findBuildingMaterial);
        }

        /// <summary>
        /// Checks up to FinderMaxSearchesPerUpdate entries. The first match reports its location
        /// string. Running out of entries reports null. Either way the search stops, so each search
        /// calls its listener once.
        /// </summary>
        private void UpdateFinder()
        {
            if (findBuilding != ThingId.Null)
            {
                string foundAt = null;
                for (var counter = 0; counter < FinderMaxSearchesPerUpdate; counter++)
                {
                    if (finder.MoveNext())
                    {
                        var building = finder.Current.Value;
                        if (!doesMatchSearch(building)) continue;

                        foundAt = building.Location.ToString();
                        break;
                    }

                    // Reached only when MoveNext fails. A non-matching building continues the loop
                    // instead.
                    onFindCompleted(null);
                    StopFinder();
                    break;
                }

                if (foundAt != null)
                {
                    onFindCompleted(foundAt);
                    StopFinder();
                }
            }
        }

        /// <summary>
        /// Called after every change to the map, because continuing a dictionary enumerator after
        /// modification throws. Previously checked entries are checked again.
        /// </summary>
        private void RefreshFinder()
        {
            if (findBuilding != ThingId.Null)
            {
                finder = buildings.GetEnumerator();
            }
        }

        /// <summary>
        /// Resetting findBuilding to Null is what makes UpdateFinder and RefreshFinder inactive.
        /// </summary>
        private void StopFinder()
        {
            onFindCompleted = null;
            findBuilding = ThingId.Null;
            findBuildingMaterial = ThingId.Any;
        }

        private Workshop GetWorkshop(string tribeId, string guid)
        {
            if (workshops.TryGetValue(tribeId, out var tribeWorkshops))
            {
                return tribeWorkshops.FirstOrDefault(workshop => workshop.Guid == guid);
            }

            return null;
        }

        /// <summary>
        /// Add throws on a duplicate location, so the states given must have distinct locations.
        /// </summary>
        private void CreateBuildingsFromState(IEnumerable<BuildingState> buildingStates)
        {
            foreach (var buildingState in buildingStates)
            {
                var building = BuildingFromState(buildingState);

                buildings.Add(building.Location, building);

                if (building.IsUpdatable)
                {
                    updatingBuildings.Add(building);
                }
            }
        }

        /// <summary>
        /// Only unbuilt locations go into the under-construction map. Completed pieces are reached
        /// through their buildings.
        /// </summary>
        private void CreateWorkshopsFromState(List<WorkshopState> workshopStates)
        {
            foreach (var workshopState in workshopStates)
            {
                var workshop = new Workshop(workshopState, this);

                if (!workshops.TryGetValue(workshopState.TribeId, out var tribeWorkshops))
                {
                    tribeWorkshops = new List<Workshop>();

                    workshops[workshopState.TribeId] = tribeWorkshops;
                }

                tribeWorkshops.Add(workshop);

                foreach (var location in workshop.UnbuiltFurniture)
                {
                    workshopsUnderConstruction[location] = workshop;
                }
            }
        }

        /// <summary>
        /// Recomputes the checksum over all buildings from zero. Because XOR does not depend on
        /// order, the dictionary's enumeration order does not matter.
        /// </summary>
        private void CalculateInitialChecksum(Size worldSize)
        {
            Checksum = 0;

            foreach (var building in buildings.Values)
            {
                Checksum ^= building.Checksum(worldSize);
            }
        }

        /// <summary>
        /// Creates the building subclass matching the saved id. Any other id becomes a plain
        /// Building.
        /// </summary>
        private static Building BuildingFromState(BuildingState buildingState)
        {
            switch (buildingState.EntityState.Id)
            {
                case ThingId.Door:
                    return new Door(buildingState);
                case ThingId.RampDown:
                    return new RampDown(buildingState);
                case ThingId.RampUp:
                    return new RampUp(buildingState);
                case ThingId.Field:
                    return new Field(buildingState);
                case ThingId.Wall:
                    return new Wall(buildingState);
                case ThingId.Floor:
                    return new Floor(buildingState);
                default:
                    return new Building(buildingState);
            }
        }
    }
}
