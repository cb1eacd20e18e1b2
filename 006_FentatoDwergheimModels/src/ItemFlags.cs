using System;

namespace Fentato.Dwergheim.Models
{
	[Flags]
	public enum ItemFlags : ulong
	{
		None                        = 0,
		Food                        = 1ul << 0,
		ChoppingTool                = 1ul << 1,
		MiningTool                  = 1ul << 2,
		BuildingTool                = 1ul << 3,
		RawMaterial                 = 1ul << 4,
		ReservedForJob              = 1ul << 5,
		PartOfBuilding              = 1ul << 6,
		HarvestTool                 = 1ul << 7,
		Drink                       = 1ul << 8,
		IsFodder                    = 1ul << 9,
		IsBeingCarriedToStockpile   = 1ul << 10,
		IsStockpiled                = 1ul << 11,
		IsEquipped                  = 1ul << 12,
		/// <summary>
		/// These retired bits stay reserved so that saved values keep their meaning. Do not reuse
		/// them.
		/// </summary>
		Unused_Old_IsSoil           = 1ul << 13,
		Unused_Old_IsWood           = 1ul << 14,
		Unused_Old_IsStone          = 1ul << 15,
		IsFresh                     = 1ul << 16,
		IsRotten                    = 1ul << 17,

		// Three bits that allow us to categorise and prioritise which items go into which stockpiles.		
		StockpilePriorities = 7ul << 18,
		
		SowingTool                  = 1ul << 21,
		StokingTool                 = 1ul << 22,
		IsTool                      = 1ul << 23,
		Weapon                      = 1ul << 24,
		Shield                      = 1ul << 25,
		Armour                      = 1ul << 26,
		ButcheringTool 				= 1ul << 27,
		Remains                     = 1ul << 28,

		/// <summary>
		/// Sets all 64 bits, including the priority field and unnamed bits.
		/// </summary>
		All = ulong.MaxValue
	}
}
