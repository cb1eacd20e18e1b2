/*
 * Builds a two-level navigation structure over a grid: a Network of single locations, cubic region
 * blocks that split the grid into Regions, and Segments that group connected regions. Two
 * locations count as reachable when their regions share a segment id, and -1 marks a region
 * without a segment. Regions that carry the same packed connection key become neighbours through
 * the connections dictionary, which Add and RemoveRegion keep up to date. GenerateNavigationMesh
 * rebuilds everything. UpdateForChangedLocations first updates the network, then rebuilds only the
 * blocks touched by changed neighbours and relinks segments, reporting merged and fragmented
 * segment ids in a reused SegmentChanges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation.AI
{
	internal sealed class NavigableNetwork
	{
		/// <summary>
		/// Pairs a changed location with its navigable neighbours read before and after the network
		/// update, so their difference shows which links opened or closed.
		/// </summary>
		private class NeighboursChange
		{
			internal Location ChangedLocation;
			internal List<Location> CurrentNeighbours;
			internal List<Location> NewNeighbours;
		}

		/// <summary>
		/// Caps the default region edge; the first constructor uses a third of the width up to this
		/// cap, so width 30 gives 10 and width 60 gives 12.
		/// </summary>
		private const int MaxRegionSize = 12;

		private readonly Network network;

		private readonly Size size;
		private readonly int regionSize;
		private readonly Size regionBlockSize;
		private readonly RegionBlock[] regionBlocks;
		
		private readonly List<Region> regions;
		/// <summary>
		/// Maps each packed connection key to every registered region that carries it; regions in
		/// the same set are neighbours of each other.
		/// </summary>
		private readonly Dictionary<ulong, HashSet<Region>> connections;
		private readonly List<Segment> segments;
		
		/// <summary>
		/// One instance serves every update: UpdateForChangedLocations clears it at the start and
		/// returns this same object, so callers must read it before the next update.
		/// </summary>
		private readonly SegmentChanges segmentChanges = new SegmentChanges();
		/// <summary>
		/// Locations of regions whose single-region segment was dropped in RemoveRegion; they are
		/// later matched against rebuilt regions to report the replacement segment.
		/// </summary>
		private readonly HashSet<Location> removedSegmentLocations = new HashSet<Location>();
		/// <summary>
		/// Ids of segments created in the current update; these are kept out of MergedSegmentIds
		/// because they did not exist before the update.
		/// </summary>
		private readonly HashSet<int> newSegmentIds = new HashSet<int>();
		
		/// <summary>
		/// Locations that lost navigable links or became unnavigable in this update;
		/// closedLocationSegments keeps the segment id each one had before regions were rebuilt.
		/// </summary>
		private readonly HashSet<Location> closedLocations = new HashSet<Location>();
		private readonly Dictionary<Location, int> closedLocationSegments = new Dictionary<Location, int>();

		/// <summary>
		/// Next segment id to hand out; only GenerateSegments resets it, so ids keep rising across
		/// incremental updates.
		/// </summary>
		private int generatingSegmentId;

		internal int SegmentCount => segments.Count;
		internal int RegionCount => regions.Count;

		private static readonly Location[] AdjacentDirections =
		{
			new Location(-1, 0, 0),
			new Location(1, 0, 0),
			new Location(0, -1, 0),
			new Location(0, 1, 0),
			new Location(0, 0, -1),
			new Location(0, 0, 1)
		};

		internal NavigableNetwork(Size size) :
			this(size, Math.Min(size.Width / 3, MaxRegionSize))
		{
		}

		/// <summary>
		/// Block counts round up so that partial blocks cover the edges: a size of 30 by 30 by 10
		/// with regions of 12 gives 3 by 3 by 1 blocks.
		/// </summary>
		internal NavigableNetwork(Size size, int regionSize) : 
			this(size, regionSize, 
				new Size((int) Math.Ceiling((float) size.Width / regionSize), 
					     (int) Math.Ceiling((float) size.Height / regionSize), 
					     (int) Math.Ceiling((float) size.Depth / regionSize)))
		{
		}
		
		internal NavigableNetwork(Size size, int regionSize, Size regionBlockSize) :
			this(size, regionSize, regionBlockSize,
				new RegionBlock[regionBlockSize.Width * regionBlockSize.Height * regionBlockSize.Depth])
		{
		}

		internal NavigableNetwork(Size size, int regionSize, Size regionBlockSize, RegionBlock[] regionBlocks) :
			this(size, regionSize, regionBlockSize, regionBlocks, new Network(size))
		{
		}

		internal NavigableNetwork(Size size, int regionSize, Size regionBlockSize, RegionBlock[] regionBlocks, Network network)
		{
			this.size = size;
			this.regionSize = regionSize;
			this.regionBlockSize = regionBlockSize;
			this.regionBlocks = regionBlocks;
			this.network = network;
			
			regions = new List<Region>();
			connections = new Dictionary<ulong, HashSet<Region>>();
			segments = new List<Segment>();

		}

		/// <summary>
		/// Full rebuild; the network is generated before the regions that are built from it, and
		/// segments need the finished region list.
		/// </summary>
		internal void GenerateNavigationMesh(NavigationFlagging ground, ICollection<Location> allItemLocations)
		{
			regions.Clear();
			connections.Clear();
			segments.Clear();
			network.GenerateNetwork(ground);
			GenerateRegions(allItemLocations);
			GenerateSegments();
		}

		/// <summary>
		/// Creates one RegionBlock per block in z, y, x order, each starting at its block
		/// coordinates times regionSize.
		/// </summary>
		private void GenerateRegions(ICollection<Location> allItemLocations)
		{
			for (int z = 0; z < regionBlockSize.Depth; z++)
			{
				for (int y = 0; y < regionBlockSize.Height; y++)
				{
					for (int x = 0; x < regionBlockSize.Width; x++)
					{
						var regionBlockLocation = new Location(x, y, z);
						var i = regionBlockLocation.IndexIn(regionBlockSize);
						var start = new Location(x * regionSize, 
							y * regionSize, 
							z * regionSize);
						regionBlocks[i] = new RegionBlock(start, regionSize, this, 
							allItemLocations);
					}
				}
			}
		}
		
		/// <summary>
		/// An isolated region always gets its own segment; any other region starts a new segment
		/// only if no existing segment already contains it.
		/// </summary>
		private void GenerateSegments()
		{
			generatingSegmentId = 0;
			foreach (var region in regions)
			{
				if (region.IsIsolated)
				{
					segments.Add(new Segment(generatingSegmentId, region));
					generatingSegmentId++;
				}
				else
				{
					var added = false;
					foreach (var segment in segments)
					{
						if (segment.Regions.Contains(region))
						{
							added = true;
							break;
						}
					}

					if (!added)
					{
						segments.Add(new Segment(generatingSegmentId, region));
						generatingSegmentId++;
					}
				}
			}
		}
		
		/// <summary>
		/// Two locations are reachable from each other when their regions' segments have the same
		/// id.
		/// </summary>
		internal bool CanNavigate(Location start, Location end)
		{
			var regionStart = RegionContaining(start);
			var regionEnd = RegionContaining(end);
			return regionStart.Segment.Id == regionEnd.Segment.Id;
		}

		private bool DoesBlockContainEdgeInSegment(Location regionBlockLocation, int segmentId)
		{
			return regionBlocks[regionBlockLocation.IndexIn(regionBlockSize)].ContainsEdgeRegionInSegment(segmentId, size);
		}
		
		/// <summary>
		/// Walks layers from the highest z down. In each layer it checks the blocks on the x
		/// borders for every y, then the blocks on the y borders for every x, and stops at the
		/// first block holding an edge region in this location's segment.
		/// </summary>
		internal bool IsInAnyEdgeSegment(Location location)
		{
			var segmentId = RegionContaining(location).Segment.Id;
			for (var z = regionBlockSize.Depth - 1; z >= 0; z--)
			{
				for (var y = 0; y < regionBlockSize.Height; y++)
				{
					foreach (var x in new[] {0, regionBlockSize.Width - 1})
					{
						if (DoesBlockContainEdgeInSegment(new Location(x, y, z), segmentId))
						{
							return true;
						}
					}
				}

				foreach (var y in new[] {0, regionBlockSize.Height - 1})
				{
					for (var x = 0; x < regionBlockSize.Width; x++)
					{
						if (DoesBlockContainEdgeInSegment(new Location(x, y, z), segmentId))
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// The network is updated before the regions, because recomputing a region's flag reads
		/// water sources from the network.
		/// </summary>
		internal void UpdateWaterSources(
			HashSet<Location> emptied, 
			HashSet<Location> entered)
		{
			network.UnsetNodesAsWaterSources(emptied);
			network.SetNodesAsWaterSources(entered);
			UpdateRegionWaterSources(emptied, entered);
		}

		private void UpdateRegionWaterSources(
			HashSet<Location> emptied,
			HashSet<Location> entered)
		{
			var emptiedRegions = new HashSet<Region>();
			foreach (var location in emptied)
			{
				var region = RegionContaining(location);
				emptiedRegions.Add(region);
			}

			var enteredRegions = new HashSet<Region>();
			foreach (var location in entered)
			{
				var region = RegionContaining(location);
				enteredRegions.Add(region);
			}

			// A region that appears in both sets counts as entered, so its flag is set to true and
			// not recomputed.
			emptiedRegions.ExceptWith(enteredRegions);

			foreach (var region in emptiedRegions)
			{
				// Recomputed by checking each cardinal neighbour of every location in the region
				// against the already updated network.
				region.HasWaterSource = region.Locations.Any(location =>
					Models.Directions.Cardinals.Any(cardinal => network.IsWaterSource(location + cardinal)));
			}

			foreach (var region in enteredRegions)
			{
				region.HasWaterSource = true;
			}
		}

		internal SegmentChanges UpdateForChangedLocations(
			IEnumerable<Location> changedLocations,
			NavigationFlagging ground,
			ICollection<Location> allItemLocations)
		{
			// Clears the per-update state; the helpers below fill all of it during this call.
			segmentChanges.Clear();
			removedSegmentLocations.Clear();
			newSegmentIds.Clear();
			closedLocations.Clear();
			closedLocationSegments.Clear();

			// Built once because it is walked twice, before and after the network update.
			var changedLocationsArray = changedLocations as Location[] ?? changedLocations.ToArray();
			
			// Capture current neighbours from basic network
			var neighboursChanges = new NeighboursChange[changedLocationsArray.Length];
			var i = 0;
			foreach (var changedLocation in changedLocationsArray)
			{
				var n = new NeighboursChange()
				{
					ChangedLocation = changedLocation,
					CurrentNeighbours = NeighboursFor(changedLocation)
				};
				neighboursChanges[i] = n;
				i++;
			}
			
			// Update the basic network
			network.UpdateForChangedLocations(changedLocationsArray, ground);
			
			// Capture changed neighbours from basic network
			foreach (var nChanges in neighboursChanges)
			{
				nChanges.NewNeighbours = NeighboursFor(nChanges.ChangedLocation);
			}

			// Remove regions that are impacted from their segments but do not destroy them
			var usableRegionUpdates = RegionsAdjacentTo(neighboursChanges);
			foreach (var regionUpdate in usableRegionUpdates)
			{
				foreach (var region in regionUpdate.Regions)
				{
					// Detaches each affected region from its block, its neighbours and its
					// segment, while its locations stay available for the rebuild below.
					regionUpdate.Block.RemoveRegion(region, this);
				}
			}
			
			// Add existing regions plus any locations outside existing regions back into the region blocks
			var newRegions = new List<Region>();
			foreach (var regionUpdate in usableRegionUpdates)
			{
				// Each affected block is rebuilt from the locations of its removed regions plus
				// affected locations that had no region; newRegions is handed to every block's
				// AddRegions and then to SetSegmentsForNewRegions.
				var inRegionLocations = new List<Location>();
				foreach (var region in regionUpdate.Regions)
				{
					inRegionLocations.AddRange(region.Locations);
				}
				inRegionLocations.AddRange(regionUpdate.LocationsNotInRegions);
				regionUpdate.Block.AddRegions(
					inRegionLocations,
					this, allItemLocations, newRegions);
			}
			
			// Repair/relink up the created regions into the segments structure
			SetSegmentsForNewRegions(newRegions);

			return segmentChanges;
		}

		/// <summary>
		/// Runs after the network update but before any region is removed, so the segment ids it
		/// records for closed locations are the ones from before the change. Affected locations are
		/// grouped into one RegionUpdate per block, and a location whose region has segment id -1
		/// is kept apart as not in a region.
		/// </summary>
		private List<RegionUpdate> RegionsAdjacentTo(IEnumerable<NeighboursChange> changes)
		{
			var regionUpdates = new List<RegionUpdate>();
			var affectedLocations = new HashSet<Location>();
			foreach (var change in changes)
			{
				var openedNeighbours = change.NewNeighbours.Except(change.CurrentNeighbours);
				var closedNeighbours = change.CurrentNeighbours.Except(change.NewNeighbours);
				affectedLocations.UnionWith(openedNeighbours);
				affectedLocations.UnionWith(closedNeighbours);
				affectedLocations.Add(change.ChangedLocation);
				closedLocations.UnionWith(closedNeighbours);
				if (!network.IsNavigable(change.ChangedLocation))
				{
					closedLocations.Add(change.ChangedLocation);
				}
			}

			foreach (var closedLocation in closedLocations)
			{
				var segmentId = RegionContaining(closedLocation).Segment.Id;
				if (segmentId != -1)
				{
					closedLocationSegments.Add(closedLocation, segmentId);
				}
			}

			foreach (var location in affectedLocations)
			{
				var regionBlockLocation = new Location(
					location.X / regionSize,
					location.Y / regionSize,
					location.Z / regionSize);
				var i = regionBlockLocation.IndexIn(regionBlockSize);
				var regionBlock = regionBlocks[i];
				var region = regionBlock.RegionContaining(location);
				var regionUpdate = regionUpdates.Find(ru => ru.Block == regionBlock);
				if (regionUpdate == null)
				{
					regionUpdate = new RegionUpdate {Block = regionBlock};
					regionUpdates.Add(regionUpdate);
				}

				if (region.Segment.Id != -1)
				{
					regionUpdate.Regions.Add(region);
				}
				else
				{
					regionUpdate.LocationsNotInRegions.Add(location);
				}
			}

			return regionUpdates;
		}
		
		internal void UpdateNetworkForNewItemLocations(HashSet<Location> newLocationsWithItems)
		{
			foreach (var location in newLocationsWithItems)
			{
				var region = RegionContaining(location);
				// Only regions with a real segment, meaning an id other than -1, track item
				// locations.
				if (region.Segment.Id != -1)
				{
					region.AddItemLocation(location);
				}
			}
		}

		internal void UpdateNetworkForRemovedItemLocations(HashSet<Location> newLocationsWithoutItems)
		{
			foreach (var location in newLocationsWithoutItems)
			{
				var region = RegionContaining(location);
				if (region.Segment.Id != -1)
				{
					region.RemoveItemLocation(location);
				}
			}
		}
		
		/// <summary>
		/// Pairs the region with every region already registered under each of its connection keys,
		/// then joins those sets. For example, adding A with key k creates {A}; adding B with k
		/// then makes A and B neighbours and turns the set into {A, B}.
		/// </summary>
		internal void Add(Region region)
		{
			// Add every neighbour
			foreach (ulong connection in region.Connections)
			{
				// This local set hides the regions field; the list the region is added to after
				// the loop is the field.
				if (connections.TryGetValue(connection, out var regions))
				{
					foreach (var otherRegion in regions)
					{
						region.Neighbours.Add(otherRegion);
						otherRegion.Neighbours.Add(region);
					}

					regions.Add(region);
				}
				else
				{
					connections.Add(connection, new HashSet<Region> {region});
				}
			}

			// Add this region for later connections
			regions.Add(region);
		}

		internal bool IsTraversable(Location location)
		{
			return network.IsNavigable(location);
		}

		/// <summary>
		/// Undoes Add for each connection key. A segment holding only this region is dropped and
		/// reported as merged, and its locations go to removedSegmentLocations so
		/// RecordReplacementSegments can report the segment that later covers them.
		/// </summary>
		internal void RemoveRegion(Region region)
		{
			// Remove every neighbour
			foreach (ulong connection in region.Connections)
			{
				if (connections.TryGetValue(connection, out var regions))
				{
					foreach (var otherRegion in regions)
					{
						region.Neighbours.Remove(otherRegion);
						otherRegion.Neighbours.Remove(region);
					}

					regions.Remove(region);
				}
			}


			// Remove this region for later connections
			regions.Remove(region);

			// If we're removing a segment with only this region
			if (region.Segment.Regions.Count <= 1)
			{
				// Abort this segment!
				segmentChanges.MergedSegmentIds.Add(region.Segment.Id);
				segments.Remove(region.Segment);
				removedSegmentLocations.UnionWith(region.Locations);
			}

			region.Segment.Remove(region);
		}

		internal List<Location> NeighboursFor(Location location)
		{
			return network.NeighboursFor(location);
		}

		internal List<Location> AllNeighboursFor(Location location)
		{
			return network.AllNeighboursFor(location);
		}

		internal bool Contains(Location location)
		{
			return location.IsWithin(size);
		}

		internal bool CanTraverseOneSpace(Location from, Location to)
		{
			return network.CanTraverseOneSpace(from, to);
		}

		/// <summary>
		/// Yields the six face neighbours that lie inside the grid, so a corner location gets
		/// three.
		/// </summary>
		internal IEnumerable<Location> AdjacentsTo(Location location)
		{
			return AdjacentDirections
				.Select(direction => location + direction)
				.Where(adjacent => adjacent.IsWithin(size));
		}

		internal List<Location> FindAccessibleLocationsAdjacentTo(Location location)
		{
			return network.FindAccessibleLocationsAdjacentTo(location);
		}

		internal bool IsVisible(Location location)
		{
			return network.IsVisible(location);
		}

		/// <summary>
		/// Order matters. New regions first join a neighbour's segment, and the rest get new
		/// segments recorded in newSegmentIds. Merging then joins segments that meet through
		/// neighbours, splitting separates what no longer connects, and replacements of dropped
		/// segments are reported last.
		/// </summary>
		private void SetSegmentsForNewRegions(List<Region> newRegions)
		{
			AddNewRegionsToNeighbouringSegments(newRegions);
			CreateNewSegmentsForUnconnectedRegions(newRegions);
			MergeConnectedSegments(newRegions);
			SplitSeparatedSegments(newRegions);
			RecordReplacementSegments(newRegions);
		}

		/// <summary>
		/// Throws when any region appears in two segments, comparing every pair of segments.
		/// </summary>
		private void SanityCheck()
		{
			for (var i = 0; i < segments.Count; i++)
			{
				var segmentA = segments[i];
				for (var j = i + 1; j < segments.Count; j++)
				{
					var segmentB = segments[j];
					foreach (var region in segmentA.Regions)
					{
						if (segmentB.Regions.Contains(region))
						{
							throw new Exception("Unexpected region in more than one segment");
						}
					}
				}
			}
		}

		private void AddNewRegionsToNeighbouringSegments(List<Region> newRegions)
		{
			foreach (var region in newRegions)
			{
				if (region.Segment.Id != -1)
				{
					continue;
				}
				
				// Joins the first neighbour found that already has a segment; the segments of
				// later neighbours are joined by MergeConnectedSegments.
				foreach (var neighbour in region.Neighbours)
				{
					if (neighbour.Segment.Id != -1)
					{
						neighbour.Segment.AddRegionsWithoutSegments(region);
						break;
					}
				}
			}
		}

		private void CreateNewSegmentsForUnconnectedRegions(List<Region> newRegions)
		{
			foreach (var newRegion in newRegions)
			{
				if (newRegion.Segment.Id != -1)
				{
					continue;
				}

				// If the new region covers a location that closed in this update, the segment that
				// location had before is reported as fragmented.
				foreach (var location in newRegion.Locations
					.Intersect(closedLocations))
				{
					segmentChanges.FragmentedSegmentIds.Add(closedLocationSegments[location]);
				}

				// Not connected to any neighbours yet, so new segment!
				var newSegment = new Segment(generatingSegmentId, newRegion);
				newSegmentIds.Add(generatingSegmentId);
				generatingSegmentId++;
				segments.Add(newSegment);
			}
		}

		/// <summary>
		/// Merges the segment of every foreign neighbour of each region into one segment.
		/// </summary>
		private void MergeConnectedSegments(List<Region> newRegions)
		{
			foreach (var region in newRegions)
			{
				foreach (var neighbour in region.Neighbours)
				{
					if (neighbour.Segment.Id == region.Segment.Id)
					{
						continue;
					}

					// Ties keep the neighbour's segment, because MergeSmallerSegmentIntoLarger
					// merges the second argument into the first when the first has at least as
					// many regions.
					MergeSmallerSegmentIntoLarger(neighbour.Segment, region.Segment);
				}
			}
		}
		
		private void SplitSeparatedSegments(List<Region> newRegions)
		{
			var regenerateSegments = new HashSet<int>();
			foreach (var newRegion in newRegions)
			{
				if (regenerateSegments.Contains(newRegion.Segment.Id))
				{
					continue;
				}

				// Separate the regions out into new segments where connections have changed that split
				// this segment
				var unconnectedRegions = newRegion.Segment.UnconnectedRegions(newRegion);
				// Each processed segment id, including each newly split one, is recorded so that
				// new regions already in it are skipped.
				regenerateSegments.Add(newRegion.Segment.Id);
				// The loop ends only once CreateWithUnconnected has emptied unconnectedRegions;
				// each pass adds one segment and reports the original id as fragmented.
				while (unconnectedRegions.Count > 0)
				{
					var newerSegment =
						Segment.CreateWithUnconnected(generatingSegmentId, unconnectedRegions);
					regenerateSegments.Add(generatingSegmentId);
					segmentChanges.FragmentedSegmentIds.Add(newRegion.Segment.Id);
					newSegmentIds.Add(generatingSegmentId);
					generatingSegmentId++;
					segments.Add(newerSegment);
				}
			}
		}

		private void RecordReplacementSegments(List<Region> newRegions)
		{
			// There is nothing to report unless RemoveRegion dropped a single-region segment in
			// this update.
			if (removedSegmentLocations.Count == 0)
			{
				return;
			}

			foreach (var region in newRegions)
			{
				if (newSegmentIds.Contains(region.Segment.Id))
				{
					continue;
				}
				
				// A region that is not in a new segment but covers a location of a dropped segment
				// has its segment reported as merged.
				if (removedSegmentLocations
					.Any(location => region.Locations.Contains(location)))
				{
					segmentChanges.MergedSegmentIds.Add(region.Segment.Id);
				}
			}
		}

		private void MergeSmallerSegmentIntoLarger(Segment segmentA, Segment segmentB)
		{
			// Example: with segments of 5 and 3 regions, the 3-region segment is merged into the
			// 5-region one and removed from the list.
			if (segmentA.Regions.Count >= segmentB.Regions.Count)
			{
				MergeSegments(segmentB, segmentA);
			}
			else
			{
				MergeSegments(segmentA, segmentB);
			}
		}

		private void MergeSegments(Segment from, Segment to)
		{
			// Both ids are reported unless the segment was created in this update.
			if (!newSegmentIds.Contains(from.Id))
			{
				segmentChanges.MergedSegmentIds.Add(from.Id);
			}

			if (!newSegmentIds.Contains(to.Id))
			{
				segmentChanges.MergedSegmentIds.Add(to.Id);
			}

			segments.Remove(from);
			to.Merge(from);
		}
		
		private void RegenerateSegments()
		{
			segments.Clear();
			GenerateSegments();
		}

		internal bool IsWaterSource(Location location)
		{
			return network.IsWaterSource(location);
		}

		internal bool IsCovering(Location location)
		{
			return network.IsCovering(location);
		}

		internal Region RegionContaining(Location location)
		{
			// Example with regionSize 12: location (25, 3, 7) falls in block (2, 0, 0).
			var regionBlockLocation = new Location(
				location.X / regionSize,
				location.Y / regionSize,
				location.Z / regionSize);
			var i = regionBlockLocation.IndexIn(regionBlockSize);

			return regionBlocks[i].RegionContaining(location);
		}

		/// <summary>
		/// True when the two regions are the same, are neighbours or share a neighbour, since the
		/// region with its neighbours is intersected with the other region and its neighbours. A
		/// location outside the grid or in a region with segment id -1 gives false.
		/// </summary>
		internal bool IsWithinSensoryRange(Region region, Location location)
		{
			if (!location.IsWithin(size))
			{
				return false;
			}
			
			var otherRegion = RegionContaining(location);
			if (otherRegion.Segment.Id == -1)
			{
				return false;
			}

			var regionAllNeighbours = region.Neighbours;
			var otherRegionAllNeighbours = otherRegion.Neighbours;

			var regions = new HashSet<Region>(regionAllNeighbours)
				{
					region
				};
			regions.IntersectWith(otherRegionAllNeighbours.Concat(new[] {otherRegion}));
			
			return regions.Count > 0;
		}
	}
}
