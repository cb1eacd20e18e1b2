using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Entities.Agents.Personalities
{
	/// <summary>
	/// Lets the generated Facet.Correlations table list its keys as the numbers of the facet
	/// ThingIds (Outgoing is 5000).
	/// </summary>
	internal static class FacetKeys
	{
		internal static void Add(this Dictionary<ThingId, FixedPoint[]> correlations, int facet, FixedPoint[] values)
		{
			correlations.Add((ThingId)facet, values);
		}
	}
}
