/*
 * Computes the bounding corners and average point of a set of locations, with the centroid raised
 * to the highest Z.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Client
{
  internal class RenderCentroid
  {
    internal Location Min { get; private set; }
    internal Location Max { get; private set; }
    internal Location Centroid { get; private set; }

    internal RenderCentroid(List<Location> locations)
    {
      // Min starts high and Max starts low, so Location.Min and Location.Max pull them toward the
      // data.
      Min = new Location(1024);
      Max = new Location(-1);
      Centroid = Location.Zero;
      foreach (var location in locations)
      {
        Min = Location.Min(Min, location);
        Max = Location.Max(Max, location);
        Centroid += location;
      }

      Centroid /= locations.Count;
      Centroid = new Location(Centroid.X, Centroid.Y, Max.Z);
    }
  }
}
