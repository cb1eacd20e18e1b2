using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.AI;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.Dwergheim.Simulation.Jobs;
using Fentato.Dwergheim.Simulation.Tools;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Stock
{
    /// <summary>
    /// Every tribe's stockpiles, by tribe and guid. The player's stockpile commands land here and
    /// are handed to the stockpile they name; whenever items change their stocked flags, every
    /// stockpile's search hears of it, since another pile may now want them. As the stocks work
    /// provider it hands haulers the job of bringing wanted items to their tribe's piles, best
    /// priority first.
    /// </summary>
    internal class Stocks : WorkProviding
    {
        private readonly ItemStocking items;
        private readonly Dictionary<string, List<Stockpile>> stockpiles = new Dictionary<string, List<Stockpile>>();
        private readonly Dictionary<string, Stockpile> editingStockpiles = new Dictionary<string, Stockpile>();
        /// <summary>
        /// Haul jobs handed out and started, until they are resolved.
        /// </summary>
        private readonly HashSet<Workable> haulJobs = new HashSet<Workable>();
        private Workable offeredJob;

        internal Stocks(ItemStocking items)
        {
            this.items = items;
        }

        /// <summary>
        /// Saved stockpiles with no locations left are dropped.
        /// </summary>
        internal Stocks(List<StockpileState> states, ItemStocking items) : this(items)
        {
            foreach (StockpileState state in states)
            {
                var stockpile = new Stockpile(state);
                if (stockpile.HasLocations)
                {
                    TribeStockpiles(state.TribeId).Add(stockpile);
                }
            }
        }

        internal List<StockpileState> State()
        {
            return stockpiles.SelectMany(tribe => tribe.Value.Select(stockpile => stockpile.State(tribe.Key))).ToList();
        }

        internal void Update(ActivityInteractable world)
        {
            foreach (Stockpile stockpile in stockpiles.Values.SelectMany(tribeStockpiles => tribeStockpiles))
            {
                stockpile.Update(world);
            }
            // Cancelled haul jobs are never resolved, so they are let go here.
            haulJobs.RemoveWhere(job => job.WasCancelled);
        }

        #region Designation

        /// <summary>
        /// Marks the usable open ground of the dragged box, on the level it started from, as a
        /// stockpile. A box started on one of the tribe's stockpiles extends that stockpile;
        /// otherwise a new one is made that accepts everything, coloured after the stockpile
        /// group the type names, if any. Returns false when no new location could be marked.
        /// </summary>
        internal bool AddStockpile(string guid, ThingId stockpileType, string tribeId, Location from, Location to, ActivityInteractable world)
        {
            Tool tool = Tool.Tools[(int)UserToolId.Stockpile];
            Location min = Location.Min(from, to);
            Location max = Location.Max(from, to);
            var newLocations = new HashSet<Location>();
            for (int y = min.Y; y <= max.Y; ++y)
            {
                for (int x = min.X; x <= max.X; ++x)
                {
                    var location = new Location(x, y, from.Z);
                    if (StockpileAt(location) == null && tool.CanBeUsedWithin(location, stockpileType, world, from, to))
                    {
                        newLocations.Add(location);
                    }
                }
            }

            if (newLocations.Count == 0)
            {
                return false;
            }

            List<Stockpile> tribeStockpiles = TribeStockpiles(tribeId);
            Stockpile extended = tribeStockpiles.FirstOrDefault(stockpile => stockpile.Contains(from));
            if (extended != null)
            {
                OnItemsStockedChanged(extended.AddLocations(newLocations, items), world);
                return true;
            }

            var created = new Stockpile(guid, new List<ThingId>(), new List<ThingId>(), $"Stockpile {tribeStockpiles.Count + 1}", newLocations, items);
            if (StockpileGroups.Groups.TryGetValue(stockpileType, out StockpileGroup group))
            {
                created.Color = group.Color;
            }
            tribeStockpiles.Add(created);
            OnItemsStockedChanged(created.StockWantedItems(items), world);
            return true;
        }

        internal void RemoveDesignation(string tribeId, Location location, RegionLocating world)
        {
            var unstockedItemLocations = new HashSet<Location>();
            foreach (Stockpile stockpile in TribeStockpiles(tribeId))
            {
                stockpile.Remove(location, items, unstockedItemLocations);
            }
            DropEmptyStockpiles(tribeId);
            OnItemsStockedChanged(unstockedItemLocations, world);
        }

        /// <summary>
        /// Returns whether any of the tribe's stockpiles lost a location.
        /// </summary>
        internal bool RemoveDesignationsIn(string tribeId, Location min, Location max, RegionLocating world)
        {
            var unstockedItemLocations = new HashSet<Location>();
            bool anyRemoved = false;
            foreach (Stockpile stockpile in TribeStockpiles(tribeId))
            {
                anyRemoved |= stockpile.RemoveIn(min, max, items, unstockedItemLocations);
            }
            DropEmptyStockpiles(tribeId);
            OnItemsStockedChanged(unstockedItemLocations, world);
            return anyRemoved;
        }

        internal Stockpile StockpileAt(Location at)
        {
            return stockpiles.Values.SelectMany(tribeStockpiles => tribeStockpiles).FirstOrDefault(stockpile => stockpile.Contains(at));
        }

        /// <summary>
        /// A free location of the best-priority enabled stockpile of the tribe that wants the
        /// item, the nearest such stockpile first; Location.Anywhere when none has room for it.
        /// </summary>
        internal Location StockpileLocationForItem(Item item, string tribeId, Location nearestToLocation, ActivityInteractable world)
        {
            if (tribeId == null || !stockpiles.TryGetValue(tribeId, out List<Stockpile> tribeStockpiles))
            {
                return Location.Anywhere;
            }

            foreach (Stockpile stockpile in tribeStockpiles
                .Where(stockpile => stockpile.IsEnabled && stockpile.IsStockableItem(item))
                .OrderByDescending(stockpile => stockpile.Priority)
                .ThenBy(stockpile => Location.BlockDistance(stockpile.Centroid, nearestToLocation)))
            {
                Location location = stockpile.FirstAvailableLocation(world);
                if (location != Location.Anywhere)
                {
                    return location;
                }
            }

            return Location.Anywhere;
        }

        internal void UpdateForRegionItemChanges(HashSet<Region> regionItemChanges, SegmentChanges segmentChanges)
        {
            foreach (Stockpile stockpile in stockpiles.Values.SelectMany(tribeStockpiles => tribeStockpiles))
            {
                stockpile.UpdateForRegionItemChanges(regionItemChanges, segmentChanges);
            }
        }

        #endregion

        #region Editing

        /// <summary>
        /// While a tribe edits a stockpile, that stockpile stays highlighted.
        /// </summary>
        internal void StartEditingStockpile(string guid, string tribeId)
        {
            Stockpile stockpile = GetStockpile(tribeId, guid);
            if (stockpile != null)
            {
                editingStockpiles[tribeId] = stockpile;
            }
        }

        internal void EndEditingStockpile(string tribeId)
        {
            editingStockpiles.Remove(tribeId);
        }

        /// <summary>
        /// Highlights the tribe's stockpile at the location, if any, and no other. Returns whether
        /// one is highlighted. While the tribe edits a stockpile the highlight stays on it, unless
        /// Location.Anywhere clears it.
        /// </summary>
        internal bool HighlightStockpile(Location at, string tribeId)
        {
            if (at != Location.Anywhere && editingStockpiles.ContainsKey(tribeId))
            {
                return true;
            }

            bool isHighlighted = false;
            foreach (Stockpile stockpile in TribeStockpiles(tribeId))
            {
                stockpile.UpdateHighlight(at);
                isHighlighted |= stockpile.IsHighlighted;
            }
            return isHighlighted;
        }

        internal StockpileState HighlightedStockpile(string tribeId)
        {
            return TribeStockpiles(tribeId).FirstOrDefault(stockpile => stockpile.IsHighlighted)?.State(tribeId);
        }

        internal StockpileState GetStockpileState(string tribeId, string guid)
        {
            return GetStockpile(tribeId, guid)?.State(tribeId);
        }

        internal void SetStockpileName(string tribeId, string guid, string name)
        {
            GetStockpile(tribeId, guid)?.SetName(name);
        }

        internal void SetStockpileColor(string tribeId, string guid, uint colorIndex)
        {
            Stockpile stockpile = GetStockpile(tribeId, guid);
            if (stockpile != null)
            {
                // The same mapping as a saved stockpile's colour index.
                stockpile.Color = (ColorPalette)((byte)ColorPalette.DimWhite + colorIndex);
            }
        }

        internal void SetStockpileEnabled(string tribeId, string guid, bool isEnabled, RegionLocating world)
        {
            Stockpile stockpile = GetStockpile(tribeId, guid);
            if (stockpile != null)
            {
                OnItemsStockedChanged(stockpile.SetEnabled(isEnabled, items), world);
            }
        }

        internal void SetStockpilePriority(string tribeId, string guid, StockpilePriority priority, RegionLocating world)
        {
            Stockpile stockpile = GetStockpile(tribeId, guid);
            if (stockpile != null)
            {
                OnItemsStockedChanged(stockpile.SetPriority(priority, items), world);
            }
        }

        /// <summary>
        /// The guid in the state names the stockpile that takes on the other details.
        /// </summary>
        internal void PasteStockpileDetails(string tribeId, StockpileState stockpileState, RegionLocating world)
        {
            Stockpile stockpile = GetStockpile(tribeId, stockpileState.Guid);
            if (stockpile != null)
            {
                OnItemsStockedChanged(stockpile.PasteDetails(stockpileState, items), world);
            }
        }

        internal void ToggleAllowable(string tribeId, string guid, List<ThingId> thingIds, bool toggle, RegionLocating world)
        {
            Stockpile stockpile = GetStockpile(tribeId, guid);
            if (stockpile != null)
            {
                OnItemsStockedChanged(stockpile.ToggleAllowable(thingIds, toggle, items), world);
            }
        }

        /// <summary>
        /// Only ItemFlags.ROTTEN and ItemFlags.FRESH name a state a stockpile can refuse.
        /// </summary>
        internal void AllowItemsInState(string tribeId, string guid, ItemFlags state, bool isAllowed, RegionLocating world)
        {
            Stockpile stockpile = GetStockpile(tribeId, guid);
            if (stockpile != null)
            {
                if (state == ItemFlags.ROTTEN)
                {
                    OnItemsStockedChanged(stockpile.SetIsRottenAllowed(isAllowed, items), world);
                }
                else if (state == ItemFlags.FRESH)
                {
                    OnItemsStockedChanged(stockpile.SetIsFreshAllowed(isAllowed, items), world);
                }
            }
        }

        internal void AllowItemCondition(string tribeId, string guid, int minHitPoints, int maxHitPoints, RegionLocating world)
        {
            Stockpile stockpile = GetStockpile(tribeId, guid);
            if (stockpile != null)
            {
                OnItemsStockedChanged(stockpile.SetAllowedItemCondition(FixedPoint.FromInt(minHitPoints), FixedPoint.FromInt(maxHitPoints), items), world);
            }
        }

        internal void AllowItemQuality(string tribeId, string guid, ItemQuality minimum, ItemQuality maximum, RegionLocating world)
        {
            Stockpile stockpile = GetStockpile(tribeId, guid);
            if (stockpile != null)
            {
                OnItemsStockedChanged(stockpile.SetAllowedItemQuality(minimum, maximum, items), world);
            }
        }

        /// <summary>
        /// A radius of -1 collects from anywhere.
        /// </summary>
        internal void AllowItemsWithinRadius(string tribeId, string guid, int radius)
        {
            GetStockpile(tribeId, guid)?.SetSearchRadius(radius);
        }

        #endregion

        #region View

        internal ViewModelPart CreateViewModelAt(Location location)
        {
            return StockpileAt(location)?.CreateViewModel();
        }

        /// <summary>
        /// Only the tribe's own stockpiles are described.
        /// </summary>
        internal InformationItem CollateInformation(string tribeId, Location from)
        {
            Stockpile stockpile = tribeId == null ? null : TribeStockpiles(tribeId).FirstOrDefault(pile => pile.Contains(from));
            return stockpile?.CollateInformation() ?? InformationItem.Null;
        }

        #endregion

        #region WorkProviding

        /// <summary>
        /// A haul to the best-priority enabled stockpile of the agent's tribe, the nearest first,
        /// among those at or above the minimum priority that have a wanted item in reach.
        /// </summary>
        public Workable FindJobFor(Agent agent, int minimumPriority, IEnumerable<Agent> otherAgents, AgentInteractable inWorld)
        {
            if (agent.TribeId == null || !stockpiles.TryGetValue(agent.TribeId, out List<Stockpile> tribeStockpiles))
            {
                return null;
            }

            foreach (Stockpile stockpile in tribeStockpiles
                .Where(stockpile => stockpile.IsEnabled && stockpile.HasLocations && stockpile.Priority.ToJobPriority() >= minimumPriority)
                .OrderByDescending(stockpile => stockpile.Priority)
                .ThenBy(stockpile => Location.BlockDistance(stockpile.Centroid, agent.Location)))
            {
                Workable job = stockpile.CreateJob(agent.Location, agent.TribeId, inWorld);
                if (job != null)
                {
                    offeredJob = job;
                    return job;
                }
            }

            return null;
        }

        /// <summary>
        /// Claims the haul job last handed out, so only that provider tracks it.
        /// </summary>
        public bool StartJob(Workable job)
        {
            if (job != null && job == offeredJob)
            {
                offeredJob = null;
                haulJobs.Add(job);
                return true;
            }
            return false;
        }

        public bool ResolveSucceededJob(Workable success, AgentInteractable world)
        {
            return haulJobs.Remove(success);
        }

        /// <summary>
        /// A failed haul is simply dropped; the stockpile offers the item again through its
        /// search.
        /// </summary>
        public bool ResolveFailedJob((Workable, ThingId) fail, AgentInteractable world)
        {
            return haulJobs.Remove(fail.Item1);
        }

        /// <summary>
        /// Stockpile locations count, so peers that differ in their stockpiles differ here.
        /// </summary>
        public ulong CalculateChecksum(Size worldSize)
        {
            ulong checksum = 0;
            foreach (Stockpile stockpile in stockpiles.Values.SelectMany(tribeStockpiles => tribeStockpiles))
            {
                checksum ^= (ulong)stockpile.Centroid.IndexIn(worldSize) << 40 ^ (ulong)stockpile.Priority << 32;
            }
            return checksum;
        }

        /// <summary>
        /// Stockpiles are saved with the world, not as job provider state.
        /// </summary>
        public JobProviderForResponsibilityState State(ResponsibilityFlags responsibility)
        {
            return new JobProviderForResponsibilityState { Responsibility = (uint)responsibility };
        }

        // Stockpiles hand out jobs directly, never through job proxies, so what concerns proxies
        // finds none here.

        public void InitFromState(JobProviderForResponsibilityState state, RegionLocating world)
        {
        }

        public void RebuildJobQueueFromAccessibleProxies(AgentInteractable world)
        {
        }

        public void GetJobGroups(HashSet<JobGroup> jobGroupsSet)
        {
        }

        public void GetProxyStates(List<JobGroup> jobGroups, List<JobProxyState> jobProxies)
        {
        }

        public bool IsWorkSite(Location location)
        {
            return false;
        }

        public void AddExistingProxySuccessListener(string tribeId, ToolBuilding tool, Func<List<LocatedJobProxy>, bool> listener)
        {
        }

        public bool IsAnyJobProxyAt(Location location)
        {
            return false;
        }

        public bool RemoveExistingProxy(Location at, ActivityInteractable world, bool removeHazard)
        {
            return false;
        }

        public void Add(JobProxy proxy)
        {
        }

        public void RemoveJobsIn(string tribeId, Location min, Location max, HashSet<Location> jobsRemovedAt, ActivityInteractable world)
        {
        }

        public bool RemoveJobAt(string tribeId, Location location, ActivityInteractable world)
        {
            return false;
        }

        public void RecreateAllJobsInProgress(AgentInteractable world)
        {
        }

        public void RecreateAllJobsInProgress(string tribeId, AgentInteractable world)
        {
        }

        public JobProxy JobProxyAt(Location location)
        {
            return null;
        }

        public void UpdateJobProxiesNextTo(IEnumerable<Location> locations, AgentInteractable world)
        {
        }

        public void SetProxy(JobProxy proxy, Location at)
        {
        }

        public void AllowAccessToInaccessibleProxies(HashSet<int> mergedSegmentIds)
        {
        }

        public void AllowAccessToNoProvisionProxies(Dictionary<int, List<Item>> itemsAdded)
        {
        }

        public void UpdateJobQueueWithProxy(JobProxy proxy, Location location, AgentInteractable world)
        {
        }

        public ViewModelPart CreateViewModelAt(Location location, Dictionary<string, ColorPalette> tribeColors)
        {
            return null;
        }

        public string CursorTip(Location location)
        {
            return null;
        }

        public ThingId HazardTypeAt(Location location)
        {
            return ThingId.None;
        }

        public Location GetFailedJobLocation(ThingId reasonId, ThingId subTypeId)
        {
            return Location.OffMap;
        }

        public void UpdateQueuedJobPriority(LocatedJobProxy proxy, AgentInteractable world)
        {
        }

        #endregion

        private List<Stockpile> TribeStockpiles(string tribeId)
        {
            if (!stockpiles.TryGetValue(tribeId, out List<Stockpile> tribeStockpiles))
            {
                tribeStockpiles = new List<Stockpile>();
                stockpiles[tribeId] = tribeStockpiles;
            }
            return tribeStockpiles;
        }

        private Stockpile GetStockpile(string tribeId, string guid)
        {
            return stockpiles.TryGetValue(tribeId, out List<Stockpile> tribeStockpiles)
                ? tribeStockpiles.FirstOrDefault(stockpile => stockpile.Guid == guid)
                : null;
        }

        /// <summary>
        /// A stockpile that has lost all its locations is removed, and stops being edited.
        /// </summary>
        private void DropEmptyStockpiles(string tribeId)
        {
            List<Stockpile> tribeStockpiles = TribeStockpiles(tribeId);
            foreach (Stockpile empty in tribeStockpiles.Where(stockpile => !stockpile.HasLocations).ToList())
            {
                tribeStockpiles.Remove(empty);
                if (editingStockpiles.TryGetValue(tribeId, out Stockpile editing) && editing == empty)
                {
                    editingStockpiles.Remove(tribeId);
                }
            }
        }

        /// <summary>
        /// Items whose stocked flags changed may now be wanted by another stockpile, or no longer,
        /// so every search hears of their regions.
        /// </summary>
        private void OnItemsStockedChanged(HashSet<Location> itemLocations, RegionLocating world)
        {
            if (itemLocations != null && itemLocations.Count > 0)
            {
                UpdateForRegionItemChanges(new HashSet<Region>(itemLocations.Select(location => world.RegionContaining(location))), null);
            }
        }
    }
}
