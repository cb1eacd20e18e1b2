using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Items;

namespace Fentato.Dwergheim.Simulation.Entities.Flora
{
	/// <summary>
	/// A root crop: like a cereal it is harvested once mature and is removed by the harvest, which
	/// yields one tuber of its material.
	/// </summary>
	internal class Vegetable : Plant
	{
		internal Vegetable(PlantState state) : base(state)
		{
		}

		internal override bool IsRemovedWhenHarvested()
		{
			return true;
		}

		internal override bool CanBeHarvested()
		{
			return IsMature();
		}

		internal override List<Item> Harvest()
		{
			return new List<Item> { Harvests.Tuber(Location, BaseMaterial) };
		}
	}
}
