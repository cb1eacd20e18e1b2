/*
 * Holds every item in the world as per-location lists and runs three kinds of work on them: a
 * queue of item transactions applied in batches, a set of items stepped by physics on each update,
 * and a search that scans locations a few at a time for an item meeting a provision.
 * DoItemTransactions is the hub. Transactions call back into AddItemAt and RemoveItemAt, which
 * record the locations that gained their first item, lost their last, or now hold mixed items,
 * plus the segments each new item is reachable from. The batch then reconciles those sets,
 * restarts any active search and XORs the changed items into Checksum. Update advances physics
 * first, then the search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DwergheimModels = Fentato.Dwergheim.Models;
using DwergheimShared = Fentato.Dwergheim.Shared;
using MathExtensions = Fentato.MathExtensions;
using SimulationEntities = Fentato.Dwergheim.Simulation.Entities;
using SimulationTransactions = Fentato.Dwergheim.Simulation.Transactions;

namespace Fentato.Dwergheim.Simulation
{
    internal class Items : SimulationTransactions.ItemContaining, ItemStocking
    {
        /// <summary>
        /// Caps how many locations the search examines per Update. With 100 locations and no match,
        /// Updates one to four each examine 25, and the fifth finds the enumeration exhausted and
        /// reports null.
        /// </summary>
        private const int FinderMaxSearchesPerUpdate = 25;

        internal bool HasTransactions { get => itemTransactions.Count > 0; }
        /// <summary>
        /// This is the dictionary's live key collection, so it changes as locations gain or lose
        /// items.
        /// </summary>
        internal ICollection<DwergheimModels.Location> Locations { get => items.Keys; }
        internal int Count { get => items.Count; }
        internal ulong Checksum { get; private set; }

        /// <summary>
        /// These three sets describe the last DoItemTransactions batch. They are cleared at its
        /// start, filled by AddItemAt and RemoveItemAt, reconciled at its end, and stay readable
        /// until the next batch.
        /// </summary>
        internal HashSet<DwergheimModels.Location> NewLocationsWithItems { get; } = new HashSet<DwergheimModels.Location>();
        internal HashSet<DwergheimModels.Location> NewLocationsWithoutItems { get; } = new HashSet<DwergheimModels.Location>();
        internal HashSet<DwergheimModels.Location> MixedItemLocationChanges { get; } = new HashSet<DwergheimModels.Location>();

        private DwergheimModels.TerrainGenerating terrainGenerator;
        /// <summary>
        /// RemoveItemAt drops a location's key when its last item leaves, so stored lists are not
        /// left empty. AddItemAt re-sorts a list by descending Order each time it adds to it.
        /// </summary>
        private readonly Dictionary<DwergheimModels.Location, List<SimulationEntities.Items.Item>> items = new Dictionary<DwergheimModels.Location, List<SimulationEntities.Items.Item>>();
        /// <summary>
        /// Items stepped by UpdatePhysics on each Update; because this is a set, adding an item
        /// twice has no effect.
        /// </summary>
        private readonly HashSet<SimulationEntities.Items.Item> physicsItems = new HashSet<SimulationEntities.Items.Item>();
        private readonly List<Tuple<SimulationTransactions.ItemTransacting, Action<bool>>> itemTransactions = new List<Tuple<SimulationTransactions.ItemTransacting, Action<bool>>>();
        private readonly List<SimulationEntities.Items.Item> changes = new List<SimulationEntities.Items.Item>();
        /// <summary>
        /// Maps a segment number to the items added this batch that are reachable from it.
        /// DoItemTransactions returns this same instance and clears it at the start of its next
        /// call.
        /// </summary>
        private readonly Dictionary<int, List<SimulationEntities.Items.Item>> itemsAdded = new Dictionary<int, List<SimulationEntities.Items.Item>>();
        /// <summary>
        /// A struct enumerator stored in a mutable field, so each MoveNext advances the stored
        /// position across Update calls; a non-null findProvision marks a search as active.
        /// </summary>
        private Dictionary<DwergheimModels.Location, List<SimulationEntities.Items.Item>>.Enumerator finder;
        private DwergheimModels.Provision findProvision;
        private DwergheimShared.FindCompletionListener onFindCompleted;

        internal Items(DwergheimModels.TerrainGenerating terrainGenerator)
        {
            this.terrainGenerator = terrainGenerator;
        }

        /// <summary>
        /// Loaded items keep their saved order within each location, and a stored checksum of zero
        /// is recomputed.
        /// </summary>
        public Items(DwergheimModels.ItemsState itemsState, DwergheimModels.Size worldSize)
        {
            CreateItemsFromState(itemsState.Items);
            Checksum = itemsState.Checksum;

            if (Checksum == 0)
            {
                CalculateInitialChecksum(worldSize);
            }
        }

        /// <summary>
        /// Runs only once, because the generator is dropped afterwards; a loaded instance has no
        /// generator, so this does nothing.
        /// </summary>
        internal void Generate(DwergheimModels.Size worldSize)
        {
            if (terrainGenerator != null)
            {
                Dictionary<DwergheimModels.Location, List<DwergheimModels.ItemState>> items = new Dictionary<DwergheimModels.Location, List<DwergheimModels.ItemState>>();
                terrainGenerator.Generate(items);

                foreach (KeyValuePair<DwergheimModels.Location, List<DwergheimModels.ItemState>> pair in items)
                {
                    this.items.Add(pair.Key, pair.Value.Select(state => SimulationEntities.Items.Item.FromState(state)).ToList());
                }

                terrainGenerator = null;
                CalculateInitialChecksum(worldSize);
            }
        }

        internal DwergheimModels.ItemsState State()
        {
            // Create the state.
            var state = new DwergheimModels.ItemsState() { Checksum = Checksum };
            foreach (List<SimulationEntities.Items.Item> itemList in items.Values)
            {
                foreach (SimulationEntities.Items.Item item in itemList)
                {
                    state.Items.Add(item.State());
                }
            }
            return state;
        }

        /// <summary>
        /// Unlike AddItemAt, this neither sorts the list nor records change-set or segment entries.
        /// </summary>
        internal void Add(SimulationEntities.Items.Item item)
        {
            if (items.TryGetValue(item.Location, out List<SimulationEntities.Items.Item> itemsAtLocation))
            {
                itemsAtLocation.Add(item);
            }
            else
            {
                items[item.Location] = new List<SimulationEntities.Items.Item>() { item };
                // A new key invalidates a running dictionary enumerator, so an active search is
                // restarted over the new key set.
                RefreshFinder();
            }
        }

        internal void Update(ActivityInteractable world)
        {
            UpdatePhysics(world);
            UpdateFinder();
        }

        /// <summary>
        /// Replaces any search in progress without invoking its listener, and starts again from the
        /// first location.
        /// </summary>
        internal void StartFindFor(DwergheimModels.Provision provision, DwergheimShared.FindCompletionListener onFindCompleted)
        {
            finder = items.GetEnumerator();
            findProvision = provision;
            this.onFindCompleted = onFindCompleted;
        }

        /// <summary>
        /// Stops the search without notifying its listener.
        /// </summary>
        internal void CeaseTransitoryProcesses()
        {
            StopFinder();
        }

        private void UpdatePhysics(ActivityInteractable world)
        {
            HashSet<SimulationEntities.Items.Item> stillNotStableItems = new HashSet<SimulationEntities.Items.Item>();
            foreach (SimulationEntities.Items.Item item in physicsItems)
            {
                // Items whose UpdatePhysics returns false are collected and taken out of the set
                // below; items returning true stay in for the next Update.
                if (!item.UpdatePhysics(world))
                {
                    stillNotStableItems.Add(item);
                }
            }

            // Remove any items that are no longer part of the physics simulation.
            physicsItems.ExceptWith(stillNotStableItems);
        }

        private void UpdateFinder()
        {
            if (findProvision != null)
            {
                // Holds the location text of the first matching item; null means nothing has
                // matched yet in this Update.
                string firstProvisionedItemLocation = null;

                for (int i = 0; i < FinderMaxSearchesPerUpdate; i++)
                {
                    if (finder.MoveNext())
                    {
                        // Find an item at the current finder location.
                        foreach (SimulationEntities.Items.Item item in finder.Current.Value)
                        {
                            // Only the first match in a location is taken, and the outer loop then
                            // stops as well.
                            if (item.MeetsProvision(findProvision))
                            {
                                firstProvisionedItemLocation = item.Location.ToString();
                                break;
                            }
                        }

                        if (firstProvisionedItemLocation != null)
                        {
                            break;
                        }
                    }
                    else
                    {
                        // We've completed our iteration.
                        onFindCompleted(null);
                        // Clearing findProvision makes later Updates skip the search until
                        // StartFindFor is called again.
                        StopFinder();
                        break;
                    }
                }

                // The match is reported once the loop ends, then the search is stopped so no later
                // Update reports again.
                if (firstProvisionedItemLocation != null)
                {
                    onFindCompleted(firstProvisionedItemLocation);
                    StopFinder();
                }
            }
        }

        /// <summary>
        /// Restarts from the first location only while a search is active; an idle finder is left
        /// untouched.
        /// </summary>
        private void RefreshFinder()
        {
            if (findProvision != null)
            {
                finder = items.GetEnumerator();
            }
        }

        private void StopFinder()
        {
            onFindCompleted = null;
            findProvision = null;
        }

        #region ItemStocking

        internal void AddTransaction(SimulationTransactions.ItemTransacting transaction, Action<bool> completion)
        {
            itemTransactions.Add(new Tuple<SimulationTransactions.ItemTransacting, Action<bool>>(transaction, completion));
        }

        public void AddItemAt(SimulationEntities.Items.Item item, DwergheimModels.Location location, AgentInteractable world)
        {
            // The item's own Location is set first so that it agrees with the key it is stored
            // under.
            item.Location = location;

            if (!items.TryGetValue(location, out List<SimulationEntities.Items.Item> itemsAtLocation))
            {
                itemsAtLocation = new List<SimulationEntities.Items.Item>();
                items.Add(location, itemsAtLocation);
                NewLocationsWithItems.Add(location);
            }
            else if (itemsAtLocation.Any(itemAtLocation => itemAtLocation.Id != item.Id || itemAtLocation.Material != item.Material))
            {
                // A location counts as mixed when it already holds any item that differs from the
                // new one in Id or Material. Adding an item with the same Id and Material to a
                // uniform pile records nothing.
                MixedItemLocationChanges.Add(location);
            }

            itemsAtLocation.Add(item);
            // Sorts by descending Order, so index 0, which FirstItemAt and CreateViewModelAt use,
            // is the highest-Order item. List.Sort is not stable, so items with equal Order may
            // swap places.
            itemsAtLocation.Sort((itemA, itemB) => itemB.Order.CompareTo(itemA.Order));

            // Keep track of our newly created items per segment. We'll pass this on to our finder item locator.
            foreach (int segment in world.SegmentsAccessibleFrom(location))
            {
                // An item reachable from segments 3 and 7 is appended to both lists, one entry per
                // segment on each call.
                if (!itemsAdded.TryGetValue(segment, out List<SimulationEntities.Items.Item> addedAtSegment))
                {
                    addedAtSegment = new List<SimulationEntities.Items.Item>();
                    itemsAdded.Add(segment, addedAtSegment);
                }
                addedAtSegment.Add(item);
            }
        }

        /// <summary>
        /// Returns false and changes nothing when the item is not in the list at that location.
        /// </summary>
        public bool RemoveItemAt(SimulationEntities.Items.Item item, DwergheimModels.Location location)
        {
            if (items.TryGetValue(location, out List<SimulationEntities.Items.Item> itemsAtLocation) && itemsAtLocation.Contains(item))
            {
                itemsAtLocation.Remove(item);

                // When the last item leaves, the key is removed so no empty list is kept, and the
                // location is recorded as emptied.
                if (itemsAtLocation.Count == 0)
                {
                    items.Remove(location);
                    NewLocationsWithoutItems.Add(location);
                }
                else if (itemsAtLocation.Any(itemAtLocation => itemAtLocation.Id != item.Id || itemAtLocation.Material != item.Material))
                {
                    // The location is marked mixed when any remaining item differs from the
                    // removed one in Id or Material.
                    MixedItemLocationChanges.Add(location);
                }

                return true;
            }

            return false;
        }

        #endregion

        /// <summary>
        /// Returns the stored list itself, not a copy, or null when the location has no items.
        /// </summary>
        public List<SimulationEntities.Items.Item> ItemsAt(DwergheimModels.Location location)
        {
            items.TryGetValue(location, out List<SimulationEntities.Items.Item> itemsAtLocation);
            return itemsAtLocation;
        }

        /// <summary>
        /// Meant to run once per batch: it resets the previous batch's tracking, runs the queue,
        /// reconciles the change sets and returns the per-segment additions.
        /// </summary>
        internal Dictionary<int, List<SimulationEntities.Items.Item>> DoItemTransactions(AgentInteractable world)
        {
            changes.Clear();
            itemsAdded.Clear();
            NewLocationsWithItems.Clear();
            NewLocationsWithoutItems.Clear();
            MixedItemLocationChanges.Clear();

            // Count is re-read on each pass, so transactions queued by a callback during this loop
            // run in this same batch.
            for (int i = 0; i < itemTransactions.Count; i++)
            {
                Tuple<SimulationTransactions.ItemTransacting, Action<bool>> transaction = itemTransactions[i];
                SimulationTransactions.ItemTransacting transacting = transaction.Item1;
                Action<bool> callback = transaction.Item2;

                bool completed = transacting.Do(this, world);
                callback?.Invoke(completed);

                changes.AddRange(transacting.Changes);
            }

            itemTransactions.Clear();

            // Any key added or removed during the batch restarts an active search.
            if (NewLocationsWithItems.Count > 0 || NewLocationsWithoutItems.Count > 0)
            {
                RefreshFinder();
            }

            // The copy is taken before mutating, so NewLocationsWithoutItems is reduced by the
            // original set. If location L gained its first item and then lost it in the same
            // batch, it is in both sets, and after these two lines it is in neither. A location
            // that was only filled or only emptied stays in its one set.
            var unchangedLocations = new HashSet<DwergheimModels.Location>(NewLocationsWithItems);
            NewLocationsWithItems.ExceptWith(NewLocationsWithoutItems);
            NewLocationsWithoutItems.ExceptWith(unchangedLocations);

            // Locations still reported as newly filled or emptied are not also reported as mixed.
            MixedItemLocationChanges.ExceptWith(NewLocationsWithItems);
            MixedItemLocationChanges.ExceptWith(NewLocationsWithoutItems);

            // Each changed item's checksum, taken after the whole batch, is XORed in, so an item
            // listed twice cancels out.
            foreach (SimulationEntities.Items.Item item in changes)
            {
                Checksum ^= item.Checksum(world.Size);
            }

            return itemsAdded;
        }

        internal bool AnyItemsAt(DwergheimModels.Location location)
        {
            return items.ContainsKey(location);
        }

        /// <summary>
        /// Relies on stored lists never being empty. After an AddItemAt at this location, this is
        /// the highest-Order item.
        /// </summary>
        internal SimulationEntities.Items.Item FirstItemAt(DwergheimModels.Location location)
        {
            if (items.TryGetValue(location, out List<SimulationEntities.Items.Item> itemsAtLocation))
            {
                return itemsAtLocation[0];
            }
            return null;
        }

        /// <summary>
        /// Matches greedily in list order: each item takes the first remaining trait it satisfies,
        /// and each trait is used at most once. With traits [log, log] and three logs at the
        /// location, the first two logs are returned.
        /// </summary>
        internal List<SimulationEntities.Items.Item> ItemsWithTraitsAt(DwergheimModels.Location location, IReadOnlyList<Func<SimulationEntities.Items.Item, bool>> itemTraits)
        {
            var matchingItems = new List<SimulationEntities.Items.Item>();
            var remainingTraits = new List<Func<SimulationEntities.Items.Item, bool>>(itemTraits);

            if (items.TryGetValue(location, out List<SimulationEntities.Items.Item> itemsAtLocation))
            {
                foreach (SimulationEntities.Items.Item item in itemsAtLocation)
                {
                    int traitIndex = remainingTraits.IndexOf(remainingTraits.Find(trait => trait(item)));
                    if (traitIndex >= 0)
                    {
                        remainingTraits.RemoveAt(traitIndex);
                        matchingItems.Add(item);
                    }
                }
            }

            return matchingItems;
        }

        internal DwergheimModels.ViewModelPart CreateViewModelAt(DwergheimModels.Location location)
        {
            // Only the front item of the list is drawn.
            if (items.TryGetValue(location, out List<SimulationEntities.Items.Item> itemsAtLocation) && itemsAtLocation.FirstOrDefault() != null)
            {
                return new DwergheimModels.ViewModelPart(itemsAtLocation[0].Tile, itemsAtLocation[0].Color, DwergheimModels.ViewModelFlags.None);
            }

            return null;
        }

        /// <summary>
        /// Builds one view part per item in list order and takes the description from the first
        /// item.
        /// </summary>
        internal DwergheimModels.InformationItem CollateInformation(DwergheimModels.Location from)
        {
            if (items.TryGetValue(from, out List<SimulationEntities.Items.Item> itemsAtLocation))
            {
                var modelParts = new List<DwergheimModels.ViewModelPart>();
                foreach (SimulationEntities.Items.Item item in itemsAtLocation)
                {
                    modelParts.Add(new DwergheimModels.ViewModelPart(item.Tile, item.Color, DwergheimModels.ViewModelFlags.None));
                }

                return new DwergheimModels.InformationItem(itemsAtLocation.First().Description(), modelParts, DwergheimModels.SeventeenBySeventeenFragments.South);
            }

            return DwergheimModels.InformationItem.Null;
        }

        /// <summary>
        /// Does nothing when the location has no items.
        /// </summary>
        internal void AddItemsToPhysicsAt(DwergheimModels.Location location)
        {
            if (items.TryGetValue(location, out List<SimulationEntities.Items.Item> itemsAtLocation))
            {
                physicsItems.UnionWith(itemsAtLocation);
            }
        }

        #region Private

        /// <summary>
        /// Groups saved items by the location in their entity state; the lists keep their saved
        /// order and are not re-sorted.
        /// </summary>
        private void CreateItemsFromState(IEnumerable<DwergheimModels.ItemState> itemStates)
        {
            foreach (DwergheimModels.ItemState state in itemStates)
            {
                var location = new DwergheimModels.Location(state.EntityState.Location);
                SimulationEntities.Items.Item item = SimulationEntities.Items.Item.FromState(state);

                if (!items.TryGetValue(location, out List<SimulationEntities.Items.Item> itemsAtLocation))
                {
                    itemsAtLocation = new List<SimulationEntities.Items.Item>();
                    items[location] = itemsAtLocation;
                }
                itemsAtLocation.Add(item);
            }
        }

        /// <summary>
        /// Rebuilds the checksum from zero as an XOR over every item, so the result does not depend
        /// on iteration order.
        /// </summary>
        private void CalculateInitialChecksum(DwergheimModels.Size worldSize)
        {
            Checksum = 0;
            foreach (List<SimulationEntities.Items.Item> itemList in items.Values)
            {
                foreach (SimulationEntities.Items.Item item in itemList)
                {
                    Checksum ^= item.Checksum(worldSize);
                }
            }
        }

        #endregion
    }
}
