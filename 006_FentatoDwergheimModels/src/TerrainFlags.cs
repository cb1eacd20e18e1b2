using System;

namespace Fentato.Dwergheim.Models
{
	[Flags]
	public enum TerrainFlags : ulong
	{
		None               = 0,
		Occupiable         = 1ul << 0,
		TraversableUp      = 1ul << 1,
		TraversableDown    = 1ul << 2,
		GroundTraversable  = 1ul << 3,
		/// <summary>
		/// Occupiable, the traversal bits and Solid are separate bits, so the code here does not
		/// keep them mutually exclusive.
		/// </summary>
		Solid              = 1ul << 4,
		IsBuilding         = 1ul << 5,
		IsDeepWater        = 1ul << 6,
		IsWaterBlocking    = 1ul << 7,
		HiddenCavern       = 1ul << 8,
		ConstructObstruction = 1ul << 9,
	}
}
