/*
 * Manages a stockpile: a set of tile locations plus filters that decide which items belong there.
 * The filters are item and material type lists that act as a whitelist or a blacklist, quality and
 * hit-point ranges, rotten and fresh switches, a priority and a collection radius. An item counts
 * as stocked through its own flags, Stockpiled plus one priority flag. The stock and unstock
 * helpers set or clear these flags in place and return the locations they touched. A
 * StockpileSearch, rebuilt by RestartSearch after filter changes, tracks the regions holding
 * stockable items, and CreateJob uses it to build a haul job whose final drop marks the item.
 * Removing locations keeps only the largest connected part of the stockpile.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Simulation.AI;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.Dwergheim.Simulation.Jobs;
using Fentato.Dwergheim.Simulation.Searching;
using Fentato.MathExtensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fentato.Dwergheim.Simulation.Stock
{
    internal class Stockpile
	{
		/// <summary>
		/// A location with this many items or more counts as full, both for choosing drop targets
		/// and for IsLocationFull.
		/// </summary>
		internal const int MaxItemsPerLocation = 10;
		internal readonly string Guid;

		private readonly HashSet<Location> locations;
		/// <summary>
		/// Whether these ids are allowed or excluded depends on isItemTypesBlacklist; materialTypes
		/// follows isMaterialTypesBlacklist the same way.
		/// </summary>
		private readonly List<ThingId> itemTypes;
		private readonly List<ThingId> materialTypes;

		internal IReadOnlyCollection<Region> RegionsContainingItems => search.RegionsContainingItems;
		internal bool Contains(Location location) => locations.Contains(location);
		internal Location Centroid { get; private set; }
		internal ColorPalette Color;

		private string name;
		private FixedPoint minHitPoints, maxHitPoints;
		private ItemQuality minQuality, maxQuality;
		/// <summary>
		/// A value of -1 means no collection limit; any other value is the largest block distance
		/// an item may be from the nearest stockpile location.
		/// </summary>
		private int searchRadius;
		private bool isRottenAllowed, isFreshAllowed, isItemTypesBlacklist, isMaterialTypesBlacklist;
		internal bool HasLocations => locations.Count > 0;
		internal bool IsHighlighted { get; private set; }
		internal bool IsEnabled { get; private set; }
		internal StockpilePriority Priority { get; private set; }
		private Tile tile;
		private StockpileSearch search;

		internal Stockpile(string guid, List<ThingId> itemTypes, List<ThingId> materialTypes, string name, HashSet<Location> locations, ItemStocking items)
		{
			Guid = guid;
			this.name = name;
			this.locations = locations;
			Color = ColorPalette.DimWhite;
			tile = Tile.StockpilePlaceholder;
			IsEnabled = true;
			isFreshAllowed = true;
			isRottenAllowed = true;
			// An empty list starts as a blacklist of nothing, so every type is accepted; a
			// non-empty list starts as a whitelist.
			isItemTypesBlacklist = itemTypes.Count == 0;
			isMaterialTypesBlacklist = materialTypes.Count == 0;
			searchRadius = -1;
			minHitPoints = FixedPoint.Zero;
			maxHitPoints = ItemState.MaxHitPoints;
			minQuality = ItemQuality.Terrible;
			maxQuality = ItemQuality.Legendary;
			Priority = StockpilePriority.Normal;
			this.itemTypes = itemTypes;
			this.materialTypes = materialTypes;
			// RestartSearch runs after the filter fields are set, because the search it builds
			// judges items with IsStockableItem.
			RestartSearch();
			IsHighlighted = true;
			CalculateCentroid();
		}

		internal Stockpile(StockpileState state)
		{
			Guid = state.Guid;
			// The type lists must exist before PasteDetails runs, because it clears them and
			// refills them from the state.
			locations = new HashSet<Location>(state.Locations.Select(protoLocation => new Location(protoLocation)));
			CalculateCentroid();
			itemTypes = new List<ThingId>();
			materialTypes = new List<ThingId>();
			PasteDetails(state);
		}

		internal StockpileState State(string tribeId)
		{
			StockpileState state = new StockpileState
			{
				CollectionRadius = searchRadius,
				Guid = Guid,
				Tile = tile,
				IsEnabled = IsEnabled,
				IsFreshAllowed = isFreshAllowed,
				IsItemTypesBlacklist = isItemTypesBlacklist,
				IsMaterialTypesBlacklist = isMaterialTypesBlacklist,
				IsRottenAllowed = isRottenAllowed,
				MinHitPoints = minHitPoints.RawValue,
				MaxHitPoints = maxHitPoints.RawValue,
				MaxQuality = maxQuality,
				MinQuality = minQuality,
				Name = name,
				Priority = Priority,
				TribeId = tribeId,
				ColorIndex = (uint)(byte)((int)Color - (int)ColorPalette.DimWhite)
			};
			state.ItemTypes.AddRange(itemTypes);
			state.MaterialTypes.AddRange(materialTypes);
			state.Locations.AddRange(locations.Select(location => new ProtoLocation(location)));
			// Saving also discards the current search, so the next Update starts a fresh one.
			RestartSearch();
			return state;
		}

		internal void UpdateForRegionItemChanges(HashSet<Region> regionItemChanges, SegmentChanges segmentChanges)
		{
			// If a changed segment touches the search, its cached regions cannot be patched, so
			// the whole search is rebuilt; otherwise only the changed regions are updated.
			if (search.IsInAnySegment(segmentChanges))
			{
				RestartSearch();
			}
			else
			{
				search.UpdateForRegionItemChanges(regionItemChanges);
			}
		}

		internal bool HasMatchingTypes(HashSet<ThingId> items, HashSet<ThingId> materials)
		{
			// Set equality ignores order and duplicates, and the blacklist flags are not compared,
			// so a whitelist and a blacklist with the same ids also match.
			return items.SetEquals(itemTypes) && materials.SetEquals(materialTypes);
		}

		internal bool IsStockableItem(Item item)
		{
			return IsStockableItem(item, false);
		}

		/// <summary>
		/// With isLocationInStockpile true, the already-stockpiled check and the radius check are
		/// skipped, because the item is being judged where it already lies inside the stockpile.
		/// </summary>
		private bool IsStockableItem(Item item, bool isLocationInStockpile)
		{
			if (item.IsAny(ItemFlags.Forbidden | ItemFlags.Stolen | ItemFlags.Unconsolidated))
			{
				return false;
			}
			// An item already stockpiled at an equal or higher priority is not hauled here; one
			// stockpiled at a lower priority can still be taken.
			if (!isLocationInStockpile && item.Is(ItemFlags.Stockpiled) && item.Flags.StockpilePriority() >= Priority)
			{
				return false;
			}
			if (item.Is(ItemFlags.Rotten) && !isRottenAllowed)
			{
				return false;
			}
			if (item.Is(ItemFlags.Fresh) && !isFreshAllowed)
			{
				return false;
			}
			// Both the quality and hit-point bounds are inclusive, so an item exactly at a bound
			// is accepted.
			if (item.Quality < minQuality || item.Quality > maxQuality)
			{
				return false;
			}
			if (item.HitPoints < minHitPoints || item.HitPoints > maxHitPoints)
			{
				return false;
			}
			// Example: with radius 5, an item whose nearest stockpile location is 6 blocks away is
			// rejected. A stockpile with no locations rejects everything once a radius is set.
			if (!isLocationInStockpile && searchRadius != -1 && (locations.Count == 0 || locations.Min(location => Location.BlockDistance(item.Location, location)) > searchRadius))
			{
				return false;
			}
			// In blacklist mode an empty list accepts every id; in whitelist mode an empty list
			// accepts none. The item must pass both the type test and the material test.
			return (isItemTypesBlacklist ? !itemTypes.Contains(item.Id) : itemTypes.Contains(item.Id)) && (isMaterialTypesBlacklist ? !materialTypes.Contains(item.Material) : materialTypes.Contains(item.Material));
		}

		private bool IsBeingCarriedToStockpile(Item item)
		{
			// Any carried item passes; this is used as the drop filter, so the hauler drops
			// whatever it is carrying.
			return item.Is(ItemFlags.Carried);
		}

		internal void Update(ActivityInteractable world)
		{
			search.Update(world);
		}

		internal Workable CreateJob(Location agentLocation, string tribeId, ActivityInteractable world)
		{
			// Fullness is checked once, when the job is built, so a location that fills up while
			// the job runs can still be chosen as the drop target.
			List<Location> validLocations = locations.Where(l => !IsLocationFull(l, world)).ToList();
			if (validLocations.Count == 0)
			{
				return null; // protect against cases where all stockpile locations become full
			}

			// Regions are tried nearest first by their centroids, but only one in the agent's own
			// segment is accepted, so a nearer region in another segment is skipped.
			IOrderedEnumerable<Region> regionsContainingItemsOrdered = RegionsContainingItems.OrderBy(r => Location.BlockDistance(agentLocation, r.Centroid));
			Region closestRegion = null;
			int agentSegmentId = world.RegionContaining(agentLocation).Segment.Id;
			foreach (Region r in regionsContainingItemsOrdered)
			{
				if (r.Segment.Id == agentSegmentId)
				{
					closestRegion = r;
					break;
				}
			}
			if (closestRegion == null || closestRegion.ItemLocations.Count == 0)
			{
				return null;
			}

			// Only the first listed item location in that region is targeted; LocateItem finds the
			// actual item there with IsStockableItem.
			Location itemLocation = closestRegion.ItemLocations.First();
			
			List<Activity> activities = new List<Activity>();
			LocateItem locate = new LocateItem(IsStockableItem, Provision.Anything, itemLocation);
			FindRoute findRoute = new FindRoute(() => locate.GoalLocation);
			TraverseRoute traverseTo = new TraverseRoute(() => locate.GoalLocation, () => findRoute.Route, 0);
			PickupItem pickup = new PickupItem(IsStockableItem, ItemFlags.Carried);
			
			// Evaluated lazily, after LocateItem has set GoalLocation, so the drop target is the
			// valid location nearest to where the item was found.
			Func<Location> dropLocationFunc = () => validLocations.OrderBy(l => Location.BlockDistance(l, locate.GoalLocation)).First();
			FindRoute findRouteToStockpile = new FindRoute(dropLocationFunc);
			TraverseRoute traverseToStockpile = new TraverseRoute(dropLocationFunc, () => findRouteToStockpile.Route, 0);
			Action<Item> consolidateAction = item =>
			{
				// The item is marked stockpiled only if it still passes the in-place filter, lies
				// on a stockpile location, and that location holds no more than
				// MaxItemsPerLocation items. Carried is cleared either way, so the item stops
				// counting as in transit.
				if (IsStockableItem(item, true) && locations.Contains(item.Location) && world.ItemsAt(item.Location).Count <= MaxItemsPerLocation)
				{
					item.AddFlag(ItemFlags.Stockpiled | Priority.ToItemFlags());
				}
				item.RemoveFlag(ItemFlags.Carried);
			};
			// Clears any earlier stockpile marking from the dropped item, so a priority flag from
			// another stockpile does not linger.
			Action<Item> extraDropAction = item => item.RemoveFlag(ItemFlags.Stockpiled | ItemFlags.StockpilePriorityLow | ItemFlags.StockpilePriorityNormal | ItemFlags.StockpilePriorityHigh);
			DropItem dropInStockpile = new DropItem(IsBeingCarriedToStockpile, consolidateAction, extraDropAction);

			// The activities run in this order: find the item, walk to it, pick it up, walk to the
			// stockpile, then drop it.
			activities.Add(locate);
			activities.Add(findRoute);
			activities.Add(traverseTo);
			activities.Add(pickup);
			activities.Add(findRouteToStockpile);
			activities.Add(traverseToStockpile);
			activities.Add(dropInStockpile);

			string name = "Haul to " + this.name;
			return new Job(tribeId, name, "Could not haul item to stockpile", Priority.ToJobPriority(), activities, 2, JobIndicatorId.Stockpile);
		}

		internal HashSet<Location> AddLocations(HashSet<Location> newLocations, ItemStocking items)
		{
			// New locations are not connectivity-checked here; only items already lying on the new
			// locations are marked, and the existing search is kept.
			locations.UnionWith(newLocations);
			CalculateCentroid();
			return StockWantedItems(newLocations, items);
		}

		internal void UpdateHighlight(Location at)
		{
			IsHighlighted = locations.Contains(at);
		}

		internal ViewModelPart CreateViewModel()
		{
			ColorPalette color = IsHighlighted ? ColorPalette.Cyan1 : Color;
			return new ViewModelPart(tile, color);
		}

		internal InformationItem CollateInformation()
		{
			ViewModelPart part = CreateViewModel();
			// The part uses the stockpile's own color rather than the highlight color that
			// CreateViewModel might pick.
			List<ViewModelPart> parts = new List<ViewModelPart> { new ViewModelPart(part.Tile, Color, part.Flags) };
			return new InformationItem(name, parts, (ulong)InformationFlags.Inanimate);
		}

		internal bool RemoveIn(Location min, Location max, ItemStocking items, HashSet<Location> unstockedItemLocations)
		{
			List<Location> removedLocations = new List<Location>();
			// The box is inclusive on every axis, and locations outside the stockpile are simply
			// ignored.
			for (int z = max.Z; z >= min.Z; z--)
			{
				for (int y = min.Y; y <= max.Y; ++y)
				{
					for (int x = min.X; x <= max.X; ++x)
					{
						Location location = new Location(x, y, z);
						if (locations.Remove(location))
						{
							removedLocations.Add(location);
						}
					}
				}
			}
			PostRemoval(removedLocations, items, unstockedItemLocations);
			// Returns true only if at least one location was removed; locations dropped later in
			// PostRemoval do not affect this result.
			return removedLocations.Count > 0;
		}

		internal void Remove(Location at, ItemStocking items, HashSet<Location> unstockedItemLocations)
		{
			if (locations.Remove(at))
			{
				PostRemoval(new List<Location> { at }, items, unstockedItemLocations);
			}
		}

		private void PostRemoval(List<Location> removedLocations, ItemStocking items, HashSet<Location> unstockedItemLocations)
		{
			// Example: removing the middle tile of a 1-by-5 row leaves two parts of two tiles
			// each. The sort is stable, so the part found first is kept and the other is removed.
			List<HashSet<Location>> locationParts = FindContiguousParts();
			if (locationParts.Count > 1)
			{
				foreach (HashSet<Location> part in locationParts.OrderByDescending(part => part.Count).ToList().Skip(1))
				{
					foreach (Location location in part)
					{
						locations.Remove(location);
						removedLocations.Add(location);
					}
				}
			}

			// The centroid is recalculated only when something was removed. Items on every removed
			// tile, including tiles dropped for connectivity, lose their stockpile flags.
			if (removedLocations.Count > 0)
			{
				CalculateCentroid();
				foreach (Location removedLocation in removedLocations)
				{
					if (UnstockItemsAt(removedLocation, items))
					{
						unstockedItemLocations.Add(removedLocation);
					}
				}
			}
		}

		/// <summary>
		/// Each location not yet in a part seeds a new flood fill, so every location ends up in
		/// exactly one part.
		/// </summary>
		private List<HashSet<Location>> FindContiguousParts()
		{
			List<HashSet<Location>> parts = new List<HashSet<Location>>();
			foreach (Location location in locations)
			{
				if (!parts.Any(part => part.Contains(location)))
				{
					HashSet<Location> part = new HashSet<Location>();
					FloodFill(location, part);
					parts.Add(part);
				}
			}
			return parts;
		}

		/// <summary>
		/// Recursive depth-first fill over Directions.Cardinals, limited to tiles that belong to
		/// the stockpile.
		/// </summary>
		private void FloodFill(Location location, HashSet<Location> part)
		{
			part.Add(location);
			foreach (Location direction in Directions.Cardinals)
			{
				Location target = location + direction;
				if (!part.Contains(target) && locations.Contains(target))
				{
					FloodFill(target, part);
				}
			}
		}

		/// <summary>
		/// When toggle is true, the given ids become allowed; when false, they become disallowed.
		/// How that maps to adding or removing an id depends on whether the list is a blacklist.
		/// </summary>
		internal HashSet<Location> ToggleAllowable(List<ThingId> thingIds, bool toggle, ItemStocking items)
		{
			HashSet<Location> stockedItemLocations;
			foreach (ThingId thingId in thingIds)
			{
				if (thingId >= ThingId.ItemStocking && thingId <= ThingId.ItemStockingEnd)
				{
					// Allowing an id in blacklist mode, or disallowing it in whitelist mode,
					// removes it from the list; the other two cases add it if it is missing.
					if ((isItemTypesBlacklist && toggle) || (!isItemTypesBlacklist && !toggle))
					{
						itemTypes.Remove(thingId);
					}
					else if (!itemTypes.Contains(thingId))
					{
						itemTypes.Add(thingId);
					}
					// Half the id range is the switch point. For example, with 20 ids the limit is
					// 10, and an 11th whitelisted type flips the list into a blacklist of the
					// remaining ids, which keeps the stored list short. The flag is inverted
					// here, and the complement is stored alongside it.
					int allItemsCount = (ThingId.ItemStockingEnd - ThingId.ItemStocking) / 2;
					if (itemTypes.Count > allItemsCount)
					{
						List<ThingId> types = new List<ThingId>();
						for (ThingId id = ThingId.ItemStocking; id <= ThingId.ItemStockingEnd; ++id)
						{
							if (!itemTypes.Contains(id))
							{
								types.Add(id);
							}
						}
						isItemTypesBlacklist = !isItemTypesBlacklist;
						itemTypes.Clear();
						itemTypes.AddRange(types);
					}
				}
				else if (thingId == ThingId.ItemStockingAll)
				{
					// Allow-all becomes an empty blacklist and disallow-all becomes an empty
					// whitelist.
					isItemTypesBlacklist = toggle;
					itemTypes.Clear();
				}
				else if (thingId >= ThingId.MaterialStocking && thingId <= ThingId.MaterialStockingEnd)
				{
					if ((isMaterialTypesBlacklist && toggle) || (!isMaterialTypesBlacklist && !toggle))
					{
						materialTypes.Remove(thingId);
					}
					else if (!materialTypes.Contains(thingId))
					{
						materialTypes.Add(thingId);
					}
					// Materials use the same halfway switch between whitelist and blacklist as
					// item types.
					int allMaterialsCount = (ThingId.MaterialStockingEnd - ThingId.MaterialStocking) / 2;
					if (materialTypes.Count > allMaterialsCount)
					{
						List<ThingId> materials = new List<ThingId>();
						for (ThingId id = ThingId.MaterialStocking; id <= ThingId.MaterialStockingEnd; ++id)
						{
							if (!materialTypes.Contains(id))
							{
								materials.Add(id);
							}
						}
						isMaterialTypesBlacklist = !isMaterialTypesBlacklist;
						materialTypes.Clear();
						materialTypes.AddRange(materials);
					}
				}
				else if (thingId == ThingId.MaterialStockingAll)
				{
					isMaterialTypesBlacklist = toggle;
					materialTypes.Clear();
				}
			}
			// Allowing more can only make new items stockable, so only stocking runs; disallowing
			// can only make items unstockable, so only unstocking runs.
			if (toggle)
			{
				stockedItemLocations = StockWantedItems(items);
			}
			else
			{
				stockedItemLocations = UnstockUnwantedItems(items);
			}
			RestartSearch();
			return stockedItemLocations;
		}

		internal HashSet<Location> PasteDetails(StockpileState state, ItemStocking items)
		{
			PasteDetails(state);
			// The pasted filters may both widen and narrow what is accepted, so RestockItems
			// re-checks every item in both directions.
			return RestockItems(items);
		}

		internal HashSet<Location> SetPriority(StockpilePriority priority, ItemStocking items)
		{
			// Returns null when the priority is unchanged. Otherwise every stockable item here is
			// re-flagged with the new priority, and the new search sees the new priority in the
			// already-stockpiled check.
			HashSet<Location> stockedItemLocations = null;
			if (Priority != priority)
			{
				Priority = priority;
				stockedItemLocations = RestockItems(items);
				RestartSearch();
			}
			return stockedItemLocations;
		}

		internal HashSet<Location> SetEnabled(bool isEnabled, ItemStocking items)
		{
			if (IsEnabled != isEnabled)
			{
				IsEnabled = isEnabled;
				// Returns null when unchanged. Disabling clears the stockpile flags from every
				// stockpiled item on these locations, whatever the filters say.
				return IsEnabled ? RestockItems(items) : UnstockItems(items);
			}
			return null;
		}

		internal HashSet<Location> SetIsRottenAllowed(bool isAllowed, ItemStocking items)
		{
			// Unlike SetPriority, this returns an empty set rather than null when nothing changes;
			// SetIsFreshAllowed and the range setters behave the same way.
			HashSet<Location> stockedItemLocations = new HashSet<Location>();
			if (isRottenAllowed != isAllowed)
			{
				isRottenAllowed = isAllowed;
				if (isAllowed)
				{
					stockedItemLocations = StockWantedItems(items);
				}
				else
				{
					stockedItemLocations = UnstockUnwantedItems(items);
				}
				RestartSearch();
			}
			return stockedItemLocations;
		}

		internal HashSet<Location> SetIsFreshAllowed(bool isAllowed, ItemStocking items)
		{
			HashSet<Location> stockedItemLocations = new HashSet<Location>();
			if (isFreshAllowed != isAllowed)
			{
				isFreshAllowed = isAllowed;
				if (isAllowed)
				{
					stockedItemLocations = StockWantedItems(items);
				}
				else
				{
					stockedItemLocations = UnstockUnwantedItems(items);
				}
				RestartSearch();
			}
			return stockedItemLocations;
		}

		internal HashSet<Location> SetAllowedItemQuality(ItemQuality minimum, ItemQuality maximum, ItemStocking items)
		{
			HashSet<Location> stockedItemLocations = new HashSet<Location>();
			if (minQuality != minimum || maxQuality != maximum)
			{
				// Both flags can be true at once; a range shifted upward raises both bounds, so
				// the unstock pass and the stock pass both run.
				bool isNarrowing = maximum < maxQuality || minimum > minQuality;
				bool isWidening = maximum > maxQuality || minimum < minQuality;
				minQuality = minimum;
				maxQuality = maximum;
				if (isNarrowing)
				{
					stockedItemLocations.UnionWith(UnstockUnwantedItems(items));
				}
				if (isWidening)
				{
					stockedItemLocations.UnionWith(StockWantedItems(items));
				}
				RestartSearch();
			}
			return stockedItemLocations;
		}

		internal HashSet<Location> SetAllowedItemCondition(FixedPoint minHitPoints, FixedPoint maxHitPoints, ItemStocking items)
		{
			HashSet<Location> stockedItemLocations = new HashSet<Location>();
			if (this.minHitPoints != minHitPoints || this.maxHitPoints != maxHitPoints)
			{
				bool isNarrowing = maxHitPoints < this.maxHitPoints || minHitPoints > this.minHitPoints;
				bool isWidening = maxHitPoints > this.maxHitPoints || minHitPoints < this.minHitPoints;
				this.minHitPoints = minHitPoints;
				this.maxHitPoints = maxHitPoints;
				if (isNarrowing)
				{
					stockedItemLocations.UnionWith(UnstockUnwantedItems(items));
				}
				if (isWidening)
				{
					stockedItemLocations.UnionWith(StockWantedItems(items));
				}
				RestartSearch();
			}
			return stockedItemLocations;
		}

		internal void SetSearchRadius(int radius)
		{
			if (searchRadius != radius)
			{
				// No restocking is needed here, because items already lying in the stockpile are
				// judged without the radius.
				searchRadius = radius;
				RestartSearch();
			}
		}

		internal void SetName(string name)
		{
			this.name = name;
		}

		internal HashSet<Location> StockWantedItems(ItemStocking items)
		{
			return StockWantedItems(locations, items);
		}

		internal Location FirstAvailableLocation(ActivityInteractable world)
		{
			// The first location in HashSet enumeration order that is not full is returned, so the
			// choice is not tied to position.
			foreach (Location location in locations)
			{
				if (!IsLocationFull(location, world))
				{
					return location;
				}
			}
			// Location.Anywhere is returned when every location is full or there are none.
			return Location.Anywhere;
		}

		private void PasteDetails(StockpileState state)
		{
			name = state.Name;
			// A nonzero legacy color takes precedence; otherwise the color is DimWhite plus the
			// saved index, reversing what State stores.
			Color = state.LegacyColor != 0 ? (ColorPalette)((byte)(state.LegacyColor + 11)) : (ColorPalette)((byte)ColorPalette.DimWhite + state.ColorIndex);
			tile = state.Tile;
			IsEnabled = state.IsEnabled;
			isFreshAllowed = state.IsFreshAllowed;
			isRottenAllowed = state.IsRottenAllowed;
			isItemTypesBlacklist = state.IsItemTypesBlacklist;
			isMaterialTypesBlacklist = state.IsMaterialTypesBlacklist;
			searchRadius = state.CollectionRadius;
			minHitPoints = FixedPoint.FromRaw(state.MinHitPoints);
			maxHitPoints = FixedPoint.FromRaw(state.MaxHitPoints);
			// Loaded hit points are clamped into the range from zero to ItemState.MaxHitPoints, so
			// out-of-range saved values cannot block every item.
			minHitPoints = FixedPoint.Clamp(minHitPoints, FixedPoint.Zero, ItemState.MaxHitPoints);
			maxHitPoints = FixedPoint.Clamp(maxHitPoints, FixedPoint.Zero, ItemState.MaxHitPoints);
			minQuality = state.MinQuality;
			maxQuality = state.MaxQuality;
			Priority = state.Priority;
			// The lists are cleared and refilled rather than replaced, because the readonly fields
			// are set only in the constructors.
			itemTypes.Clear();
			itemTypes.AddRange(state.ItemTypes);
			materialTypes.Clear();
			materialTypes.AddRange(state.MaterialTypes);
			RestartSearch();
		}

		private HashSet<Location> StockWantedItems(HashSet<Location> locationsToStock, ItemStocking items)
		{
			HashSet<Location> stockedItemLocations = new HashSet<Location>();
			foreach (Location location in locationsToStock)
			{
				List<Item> itemsHere = items.ItemsAt(location);
				if (itemsHere != null)
				{
					foreach (Item item in itemsHere)
					{
						if (IsStockableItem(item, true))
						{
							// The old priority flags are cleared first, so the item ends with
							// exactly one priority flag. A location is reported for every
							// stockable item, even one that was already marked the same way.
							item.RemoveFlag(ItemFlags.StockpilePriorityLow | ItemFlags.StockpilePriorityNormal | ItemFlags.StockpilePriorityHigh);
							item.AddFlag(ItemFlags.Stockpiled | Priority.ToItemFlags());
							stockedItemLocations.Add(location);
						}
					}
				}
			}
			return stockedItemLocations;
		}

		/// <summary>
		/// Clears the stockpile flags from any stockpiled item at the location without consulting
		/// the filters; returns whether any item changed.
		/// </summary>
		private static bool UnstockItemsAt(Location location, ItemStocking items)
		{
			List<Item> itemsAt = items.ItemsAt(location);
			bool success = false;
			if (itemsAt != null)
			{
				foreach (Item item in itemsAt)
				{
					if (item.Is(ItemFlags.Stockpiled))
					{
						item.RemoveFlag(ItemFlags.Stockpiled | ItemFlags.StockpilePriorityLow | ItemFlags.StockpilePriorityNormal | ItemFlags.StockpilePriorityHigh);
						success = true;
					}
				}
			}
			return success;
		}

		private HashSet<Location> UnstockUnwantedItems(ItemStocking items)
		{
			return UnstockUnwantedItems(locations, items);
		}

		private HashSet<Location> UnstockUnwantedItems(HashSet<Location> locationsToUnstock, ItemStocking items)
		{
			HashSet<Location> unstockedItemLocations = new HashSet<Location>();
			foreach (Location location in locationsToUnstock)
			{
				if (UnstockUnwantedItems(location, items))
				{
					unstockedItemLocations.Add(location);
				}
			}
			return unstockedItemLocations;
		}

		private bool UnstockUnwantedItems(Location location, ItemStocking items)
		{
			List<Item> itemsAt = items.ItemsAt(location);
			bool success = false;
			if (itemsAt != null)
			{
				foreach (Item item in itemsAt)
				{
					// Only items that now fail the in-place filter lose their flags; stockable
					// items are left as they are.
					if (!IsStockableItem(item, true))
					{
						item.RemoveFlag(ItemFlags.Stockpiled | ItemFlags.StockpilePriorityLow | ItemFlags.StockpilePriorityNormal | ItemFlags.StockpilePriorityHigh);
						success = true;
					}
				}
			}
			return success;
		}

		private HashSet<Location> UnstockItems(ItemStocking items)
		{
			HashSet<Location> stockedItemLocations = new HashSet<Location>();
			foreach (Location location in locations)
			{
				if (UnstockItemsAt(location, items))
				{
					stockedItemLocations.Add(location);
				}
			}
			return stockedItemLocations;
		}

		/// <summary>
		/// Re-checks every item here in both directions: stockable items get fresh flags and
		/// current priority, and stockpiled items that no longer pass lose their flags.
		/// </summary>
		private HashSet<Location> RestockItems(ItemStocking items)
		{
			HashSet<Location> stockedItemLocations = new HashSet<Location>();
			foreach (Location location in locations)
			{
				List<Item> itemsAt = items.ItemsAt(location);
				if (itemsAt == null)
				{
					continue;
				}
				foreach (Item item in itemsAt)
				{
					if (IsStockableItem(item, true))
					{
						item.RemoveFlag(ItemFlags.StockpilePriorityLow | ItemFlags.StockpilePriorityNormal | ItemFlags.StockpilePriorityHigh);
						item.AddFlag(ItemFlags.Stockpiled | Priority.ToItemFlags());
						stockedItemLocations.Add(location);
					}
					else if (item.Is(ItemFlags.Stockpiled))
					{
						item.RemoveFlag(ItemFlags.Stockpiled | ItemFlags.StockpilePriorityLow | ItemFlags.StockpilePriorityNormal | ItemFlags.StockpilePriorityHigh);
						stockedItemLocations.Add(location);
					}
				}
			}
			return stockedItemLocations;
		}

		private void CalculateCentroid()
		{
			// The sum of all locations divided by their count; an empty stockpile gets
			// Location.Zero, which avoids dividing by zero.
			Centroid = locations.Count > 0 ? locations.Aggregate(Location.Zero, (accum, next) => accum + next) / locations.Count : Location.Zero;
		}

		private void RestartSearch()
		{
			// A new search replaces the old one and drops its progress, so regions cached under
			// the old filters or priority are not reused.
			search = new StockpileSearch(locations, IsStockableItem);
		}

		private bool IsLocationFull(Location location, ActivityInteractable world)
		{
			List<Item> items = world.ItemsAt(location);
			// A location with no item list counts as empty.
			return items != null && items.Count >= MaxItemsPerLocation;
		}
	}
}
