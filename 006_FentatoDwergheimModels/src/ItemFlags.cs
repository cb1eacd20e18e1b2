/*
 * Per-item state and category bits packed into one ulong, so a single value carries many facts and
 * is tested with bitwise and. Most members claim one bit, StockpilePriorities reserves a three-bit
 * field at bits 18 to 20, and the block after it gives other names to existing bits. Because an
 * alias is the same bit, setting or testing any name acts on its target: an item flagged Axe also
 * tests true for ChoppingTool and CanChopTrees.
 */
using System;

namespace Fentato.Dwergheim.Models
{
	[Flags]
	public enum ItemFlags : ulong
	{
		/// <summary>
		/// HasFlag(None) is true for every value, so test for no flags by comparing with None
		/// instead.
		/// </summary>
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

		MadeOfOneMaterial           = 1ul << 29,
		Fuel                        = 1ul << 30,
		/// <summary>
		/// From here the literal must stay 1ul: with an int, 1 &lt;&lt; 32 wraps the shift count
		/// and yields 1.
		/// </summary>
		GoalItem                    = 1ul << 32,
		Inside                      = 1ul << 33,
		NeedsFalling                = 1ul << 34,
		Placed                      = 1ul << 35,
		Plougheable                 = 1ul << 36,
		SmelterInput                = 1ul << 37,
		ProcessTool                 = 1ul << 38,
		HeartwoodTreatment          = 1ul << 39,
		DoesNotBreak                = 1ul << 40,
		AutoWeld                    = 1ul << 41,
		Ancient                     = 1ul << 42,
		Archaic                     = 1ul << 43,
		Deadly                      = 1ul << 44,
		BuiltFromHarvestable        = 1ul << 45,
		Dropped                     = 1ul << 46,
		BeingEquipped               = 1ul << 47,
		IsConsumed                  = 1ul << 48,
		IsDiscarded                 = 1ul << 49,
		IsAutoJob                   = 1ul << 50,
		Keepsake                    = 1ul << 51,
		Injury                      = 1ul << 52,
		Files                       = 1ul << 53,
		Stolen                      = 1ul << 54,
		Unconsolidated              = 1ul << 55,
		STOCK                       = 1ul << 56,
		CONTAINED_SMALL             = 1ul << 57,
		AMMUNITION                  = 1ul << 58,
		PROJECTILE                  = 1ul << 59,
		/// <summary>
		/// Set while an item is being built into something; unlike ReservedForJob (set on the
		/// materials a builder delivers), it keeps the item out of the build that holds it.
		/// </summary>
		CurrentlyRestrictedToTransition = 1ul << 60,

		// The three bits of StockpilePriorities, named one by one.
		StockpilePriorityLow        = 1ul << 18,
		/// <summary>
		/// Each priority is one bit of the field, read as (flags &amp; StockpilePriorities)
		/// &gt;&gt; 18: Low gives 1, Normal 2, High 4, and Low | High gives 5.
		/// </summary>
		StockpilePriorityNormal     = 2ul << 18,
		StockpilePriorityHigh       = 4ul << 18,

		/// <summary>
		/// Other names the callers use for the flags above.
		/// </summary>
		Equipped                    = IsEquipped,
		/// <summary>
		/// IsHeld and OwnEquipped are the IsEquipped bit, so code that sets one has set all three.
		/// </summary>
		IsHeld                      = IsEquipped,
		OwnEquipped                 = IsEquipped,
		Stockpiled                  = IsStockpiled,
		/// <summary>
		/// Put down for use: an ingredient a crafter delivers to a workshop is flagged so, and
		/// the craft takes only such items.
		/// </summary>
		Made                        = IsStockpiled,
		/// <summary>
		/// Fresh and FRESH, like Rotten and ROTTEN, are the same bits; IsFresh and IsRotten are
		/// separate bits, so nothing here stops an item carrying both.
		/// </summary>
		Fresh                       = IsFresh,
		FRESH                       = IsFresh,
		Rotten                      = IsRotten,
		ROTTEN                      = IsRotten,
		Tool                        = IsTool,
		Potable                     = Drink,
		Edible                      = Food,
		IsEdible                    = Food,
		Axe                         = ChoppingTool,
		CanChopTrees                = ChoppingTool,
		Pick                        = MiningTool,
		CanMineEarth                = MiningTool,
		Mining                      = MiningTool,
		Hammer                      = BuildingTool,
		CanBuild                    = BuildingTool,
		Sickle                      = HarvestTool,
		/// <summary>
		/// Container is HarvestTool's bit, so a test for either matches items carrying the other.
		/// </summary>
		Container                   = HarvestTool,
		Planter                     = SowingTool,
		Agricultural                = SowingTool,
		Skinner                     = ButcheringTool,
		Raw                         = RawMaterial,
		IsMaterialForBuilding       = RawMaterial,
		Material                    = RawMaterial,
		/// <summary>
		/// Earth, Rock, BULK and Blueprint, like Raw and Material, are all RawMaterial, so no flag
		/// test can tell them apart.
		/// </summary>
		Earth                       = RawMaterial,
		Rock                        = RawMaterial,
		BULK                        = RawMaterial,
		Blueprint                   = RawMaterial,
		Carried                     = IsBeingCarriedToStockpile,
		Built                       = PartOfBuilding,
		IsOwnedByAnActor            = ReservedForJob,
		IsUnderAnActorControl       = BuildingTool,
		IsDesignated                = ChoppingTool,
		Forbidden                   = ReservedForJob,
		WEAPON_MELEE                = Weapon,
		Ash                         = Fuel,

		/// <summary>
		/// All sets every bit, including bits no member names, so (flags &amp; All) == flags for
		/// any value.
		/// </summary>
		All = ulong.MaxValue
	}
}
