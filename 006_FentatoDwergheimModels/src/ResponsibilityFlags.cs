using System;

namespace Fentato.Dwergheim.Models
{
	[Flags]
	public enum ResponsibilityFlags : uint
	{
		None        = 0,
		Builder     = 1 << 0,
		Miner       = 1 << 1,
		Forester    = 1 << 2,
		Farmer      = 1 << 3,
		Hauler      = 1 << 4,
		Crafter     = 1 << 5,
		Stoker      = 1 << 6,
		/// <summary>
		/// There is no All member. Combine bits explicitly.
		/// </summary>
		Butcher     = 1 << 7,
		Nothing        = None,
		Construction   = Builder,
		Leading        = Builder,
		Mine           = Miner,
		Mining         = Miner,
		Dig            = Farmer,
		Woodcutting    = Forester,
		IsWoodworker   = Forester,
		GatherWood     = Forester,
		Agriculture    = Farmer,
		Cultivating    = Farmer,
		Vivifying      = Farmer,
		Gather         = Farmer,
		Stocks         = Hauler,
		GatherItem     = Builder,
		Prospecting    = Hauler,
		CraftMeal      = Crafter,
		CraftBag       = Stoker,
		CraftExoticItem = Butcher,
		Arming         = Crafter,
		Pyrotechnician = Stoker,
		Tailoring      = Butcher,
		Clear          = Hauler,
	}
}
