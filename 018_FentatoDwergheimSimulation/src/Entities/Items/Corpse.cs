/*
 * The item for a dead creature. It is created with Bone material, Great quality and no flags, and
 * the creature type is kept as the SubType.
 */
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation.Entities.Items
{
	internal class Corpse : Item
	{
		internal Corpse(ThingId id, string name, Location location, Tile tile, ThingId creatureType)
			: base(id, name, location, tile, ItemFlags.None, ItemQuality.Great, ThingId.Bone, creatureType)
		{
		}

		internal Corpse(ItemState state) : base(state)
		{
		}

		/// <summary>
		/// Returns the name alone, without the subtype or material prefix that Item.Description
		/// adds.
		/// </summary>
		internal override string Description()
		{
			return Name;
		}
	}
}
