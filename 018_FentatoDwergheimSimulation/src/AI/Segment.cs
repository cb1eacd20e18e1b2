/*
 * Each region points back to its Segment, and Segment equality and hashing use Id alone, with Null
 * (Id -1) marking regions that have no segment. A segment is built by flood fill from one region
 * and can grow with AddRegionsWithoutSegments or take in another segment through Merge.
 * UnconnectedRegions splits a segment: it keeps the regions reachable from a given region and
 * returns the rest, and CreateWithUnconnected turns that rest into new segments one connected
 * group per call.
 */
using System.Collections.Generic;
using System.Linq;

namespace Fentato.Dwergheim.Simulation.AI
{
  /**
   * A Segment represents the entire set of regions that make up a large connected
   * set of areas in which all locations in all the regions can travel to one
   * another. Every region will belong to one and only one segment.
   */
  internal class Segment
  {
    internal static Segment CreateWithUnconnected(int id, HashSet<Region> unconnectedRegions)
    {
      Segment segment = new Segment(id, new HashSet<Region>());
      segment.FloodFillRecurseWithUnconnected(unconnectedRegions.First(), unconnectedRegions);
      return segment;
    }

    internal readonly HashSet<Region> Regions;
    internal readonly int Id;

    internal static readonly Segment Null = new Segment(-1, new HashSet<Region>());

    internal Segment(int id, Region region)
      : this(id, new HashSet<Region>())
    {
      // Set of regions is entirely interconnected, so we can populate it with a flood fill
      FloodFillRecurse(region);
    }

    private Segment(int id, HashSet<Region> regions)
    {
      Id = id;
      Regions = regions;
    }

    public override string ToString()
    {
      return Id.ToString();
    }

    public override bool Equals(object obj)
    {
      Segment segment = obj as Segment;
      if (segment == null)
      {
        return false;
      }

      return Id == segment.Id;
    }

    public override int GetHashCode()
    {
      return Id.GetHashCode();
    }

    internal void AddRegionsWithoutSegments(Region region)
    {
      Regions.Add(region);
      region.Segment = this;

      foreach (Region neighbour in region.Neighbours)
      {
        // Only regions still on the Null segment are added, so recursion stops at any region that
        // already has a segment.
        if (neighbour.Segment.Id == -1)
        {
          AddRegionsWithoutSegments(neighbour);
        }
      }
    }

    internal void Remove(Region region)
    {
      Regions.Remove(region);
      region.Segment = Null;
    }

    internal void Merge(Segment segment)
    {
      // The other segment's Regions set is not emptied, but its regions now point to this segment.
      foreach (Region region in segment.Regions)
      {
        region.Segment = this;
        Regions.Add(region);
      }
    }

    internal HashSet<Region> UnconnectedRegions(Region region)
    {
      // Example: regions {A,B,C,D} linked A-B and C-D, called with A, return {C,D} and keep {A,B}.
      // The returned regions still have this as their Segment.
      HashSet<Region> unvisitedRegions = new HashSet<Region>(Regions);

      FindUnconnected(region, unvisitedRegions);

      // Return those unconnected regions
      Regions.ExceptWith(unvisitedRegions);
      return unvisitedRegions;
    }

    private void FindUnconnected(Region region, HashSet<Region> unvisitedRegions)
    {
      unvisitedRegions.Remove(region);

      foreach (Region node in region.Neighbours)
      {
        if (unvisitedRegions.Contains(node))
        {
          FindUnconnected(node, unvisitedRegions);
        }
      }
    }

    /// <summary>
    /// Recursion depth grows with the size of the connected group of regions.
    /// </summary>
    private void FloodFillRecurse(Region region)
    {
      Regions.Add(region);
      region.Segment = this;

      foreach (Region neighbour in region.Neighbours)
      {
        if (!Regions.Contains(neighbour))
        {
          FloodFillRecurse(neighbour);
        }
      }
    }

    private void FloodFillRecurseWithUnconnected(Region region, HashSet<Region> unconnectedRegions)
    {
      Regions.Add(region);
      region.Segment = this;
      unconnectedRegions.Remove(region);

      foreach (Region neighbour in region.Neighbours)
      {
        if (!Regions.Contains(neighbour))
        {
          FloodFillRecurseWithUnconnected(neighbour, unconnectedRegions);
        }
      }
    }
  }
}
