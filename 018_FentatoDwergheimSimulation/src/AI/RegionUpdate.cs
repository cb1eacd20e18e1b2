/*
 * Holds the data for one RegionBlock: the set of its regions and the locations that lie outside
 * any region, as plain mutable fields.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation.AI
{
  internal class RegionUpdate
  {
    internal RegionBlock Block;
    internal HashSet<Region> Regions = new HashSet<Region>();
    internal List<Location> LocationsNotInRegions = new List<Location>();
  }
}
