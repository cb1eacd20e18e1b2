/*
 * Ids of merged and fragmented segments, kept in two sets that Clear empties together; a repeated
 * id is stored once.
 */
using System.Collections.Generic;

namespace Fentato.Dwergheim.Simulation.AI
{
  internal class SegmentChanges
  {
    internal readonly HashSet<int> MergedSegmentIds = new HashSet<int>();
    internal readonly HashSet<int> FragmentedSegmentIds = new HashSet<int>();

    internal void Clear()
    {
      MergedSegmentIds.Clear();
      FragmentedSegmentIds.Clear();
    }
  }
}
