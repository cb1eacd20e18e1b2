/*
 * Factory for barley-based food items. Unlike Equipment, it adds no flags.
 */
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation.Entities.Items
{
	internal static class Foods
	{
		internal static Item Bread()
		{
			return new Item(ItemState.MakeItem(ThingId.Bread, ThingId.Barley));
		}

		internal static Item Beer()
		{
			return new Item(ItemState.MakeItem(ThingId.Beer, ThingId.Barley));
		}
	}
}
