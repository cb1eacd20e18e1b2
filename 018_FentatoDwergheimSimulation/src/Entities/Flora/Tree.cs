/*
 * A plant that can be chopped once mature. Chopping sends its age back to zero through the base
 * Chop. The location and material then decide whether timber, seeds or both are returned.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Items;

namespace Fentato.Dwergheim.Simulation.Entities.Flora
{
	internal class Tree : Plant
	{
		public Tree(PlantState state) : base(state)
		{
		}

		internal override bool CanBeChopped()
		{
			return IsMature();
		}

		internal override List<Item> Chop()
		{
			base.Chop();
			// rand values 2 and 3 give both items. Values below 2 give only seeds, and values
			// above 3 give only timber.
			int rand = Location.ThreeBitPseudoRandom((byte)BaseMaterial);
			List<Item> items = new List<Item>();
			if (rand >= 2)
				items.Add(Harvests.Timber(Location, BaseMaterial));
			if (rand <= 3)
				items.Add(Harvests.Seeds(Location, BaseMaterial));
			return items;
		}
	}
}
