/*
 * Bit flags over uint describing a material, one bit per property from Liquid at bit 0 to Category
 * at bit 16, with aliases sharing those bits.
 */
using System;

namespace Fentato.Dwergheim.Models
{
	[Flags]
	public enum MaterialFlags : uint
	{
		None            = 0,
		Liquid          = 1 << 0,
		Gas             = 1 << 1,
		Stone           = 1 << 2,
		Wood            = 1 << 3,
		Fertile         = 1 << 4,
		Ore             = 1 << 5,
		RefinedMaterial = 1 << 6,
		ToolStone       = 1 << 7,
		Metal           = 1 << 8,
		Consumable      = 1 << 9,
		Plant           = 1 << 10,
		Fuel            = 1 << 11,
		GEM             = 1 << 12,
		LEATHER         = 1 << 13,
		FEATHER         = 1 << 14,
		VERY_COMMON     = 1 << 15,
		Category        = 1 << 16,
		/// <summary>
		/// Ignore is zero, so masking with it never matches and HasFlag(Ignore) is always true.
		/// </summary>
		Ignore          = None,
		STONE           = Stone,
		EDIBLE          = Consumable,
		Soil            = Fertile,
		FUEL            = Fuel,
		Flammable       = Fuel,
		All             = uint.MaxValue
	}
}
