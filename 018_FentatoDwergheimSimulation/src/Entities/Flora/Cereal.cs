/*
 * A plant that yields one grain item once it is mature. Harvesting it removes the plant, because
 * IsRemovedWhenHarvested returns true.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Items;

namespace Fentato.Dwergheim.Simulation.Entities.Flora
{
	internal class Cereal : Plant
	{
		internal override bool IsRemovedWhenHarvested()
		{
			return true;
		}

		internal Cereal(PlantState state) : base(state)
		{
		}

		internal override bool CanBeHarvested()
		{
			return IsMature();
		}

		internal override List<Item> Harvest()
		{
			// The base call returns an empty list, so its result can be dropped, and only the
			// grain item goes back to the caller.
			base.Harvest();
			return new List<Item> { Harvests.Grain(Location, BaseMaterial) };
		}
	}
}
