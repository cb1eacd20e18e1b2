/*
 * Factory for tool and armour items. All named helpers make iron items. Every item from Make gets
 * the AutoWeld flag added on top of whatever ItemState.MakeItem sets.
 */
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation.Entities.Items
{
	internal static class Equipment
	{
		internal static Item Axe()
		{
			return Make(ThingId.Axe, ThingId.Iron);
		}

		internal static Item Pick()
		{
			return Make(ThingId.Pick, ThingId.Iron);
		}

		internal static Item Hammer()
		{
			return Make(ThingId.Hammer, ThingId.Iron);
		}

		internal static Item Shears()
		{
			return Make(ThingId.Shears, ThingId.Iron);
		}

		internal static Item Spade()
		{
			return Make(ThingId.Spade, ThingId.Iron);
		}

		internal static Item Shovel()
		{
			return Make(ThingId.Shovel, ThingId.Iron);
		}

		internal static Item Helmet()
		{
			return Make(ThingId.Helmet, ThingId.Iron);
		}

		internal static Item Cleaver()
		{
			return Make(ThingId.Cleaver, ThingId.Iron);
		}

		internal static Item Knife()
		{
			return Make(ThingId.Knife, ThingId.Iron);
		}

		internal static Item Make(ThingId itemId, ThingId material = ThingId.Iron)
		{
			// No location is passed, so the item has whatever location ItemState.MakeItem gives it
			// by default.
			Item item = new Item(ItemState.MakeItem(itemId, material));
			item.AddFlag(ItemFlags.AutoWeld);
			return item;
		}
	}
}
