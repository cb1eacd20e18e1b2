/*
 * Factory for items produced by plants. Each item is created at the given location and in the
 * plant's material, so it appears where the plant stood.
 */
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation.Entities.Items
{
	internal static class Harvests
	{
		/// <summary>
		/// Each method differs only in the item id it passes to ItemState.MakeItem.
		/// </summary>
		internal static Item Tuber(Location location, ThingId material)
		{
			return new Item(ItemState.MakeItem(ThingId.Tuber, material, location));
		}

		internal static Item Grain(Location location, ThingId material)
		{
			return new Item(ItemState.MakeItem(ThingId.Grain, material, location));
		}

		internal static Item Fruit(Location location, ThingId material)
		{
			return new Item(ItemState.MakeItem(ThingId.Fruit, material, location));
		}

		internal static Item Seeds(Location location, ThingId material)
		{
			return new Item(ItemState.MakeItem(ThingId.Seeds, material, location));
		}

		internal static Item Timber(Location location, ThingId material)
		{
			return new Item(ItemState.MakeItem(ThingId.Timber, material, location));
		}
	}
}
