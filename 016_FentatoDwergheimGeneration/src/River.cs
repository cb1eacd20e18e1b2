/*
 * Holds the location sets of one river, which RiverGenerator fills in stages: first bed and
 * source, then sources along the edge, water and exits.
 */
using Fentato.Dwergheim.Models;

using System.Collections.Generic;

namespace Fentato.Dwergheim.Generation
{
	internal class River
	{
		/// <summary>
		/// Starts as the first path point and is later widened along the map edge.
		/// </summary>
		internal HashSet<Location> Sources = new HashSet<Location>();
		internal HashSet<Location> Water = new HashSet<Location>();
		internal HashSet<Location> Bed = new HashSet<Location>();
		internal HashSet<Location> Exits = new HashSet<Location>();
		internal List<HashSet<Location>> TributaryWaters = new List<HashSet<Location>>();
		internal HashSet<Location> TributarySources = new HashSet<Location>();
		internal HashSet<Location> TributaryBeds = new HashSet<Location>();
	}
}
