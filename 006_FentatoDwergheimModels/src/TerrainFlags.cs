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
		Assignable           = 1ul << 10,
		Blocked              = 1ul << 11,
		Blocking             = 1ul << 12,
		Briar                = 1ul << 13,
		Cave                 = 1ul << 14,
		Cliff                = 1ul << 15,
		/// <summary>
		/// A ramp or the top flight of stairs standing on a cell: removing ramps and stairs takes
		/// it down with the floor or flight under it, a pit or trench digs no second ramp there.
		/// </summary>
		Construction         = 1ul << 16,
		Depression           = 1ul << 17,
		Diggable             = 1ul << 18,
		Digson               = 1ul << 19,
		Door                 = 1ul << 20,
		Earth                = 1ul << 21,
		Elevatable           = 1ul << 22,
		ElevationFilling     = 1ul << 23,
		Explored             = 1ul << 24,
		Fall                 = 1ul << 25,
		Farmed               = 1ul << 26,
		Flat                 = 1ul << 27,
		Floor                = 1ul << 28,
		FloorForIndex0       = 1ul << 29,
		FloorForIndex1       = 1ul << 30,
		FloorForIndex4       = 1ul << 31,
		Foreground           = 1ul << 32,
		Ground               = 1ul << 33,
		Impassable           = 1ul << 34,
		IsEvaporite          = 1ul << 35,
		IsFluidSource        = 1ul << 36,
		MiningHazard         = 1ul << 37,
		Mountain             = 1ul << 38,
		Natural              = GroundTraversable,
		Path                 = 1ul << 40,
		Ramp                 = 1ul << 41,
		Risky                = 1ul << 42,
		River                = 1ul << 43,
		Rock                 = 1ul << 44,
		SoftEarth            = 1ul << 45,
		Structure            = 1ul << 46,
		/// <summary>
		/// Ground to stand on: a plain floor cell reads exactly Air | Support.
		/// </summary>
		Support              = GroundTraversable,
		Top                  = 1ul << 48,
		TouchingSky          = 1ul << 49,
		Tunnel               = 1ul << 50,
		UnminedEarth         = 1ul << 51,
		Wall                 = 1ul << 52,
		Waterline            = 1ul << 53,
		Zone                 = 1ul << 54,
		Soil                 = 1ul << 55,
		Grass                = 1ul << 56,
		Irrigatable          = 1ul << 57,
		Veg                  = 1ul << 58,

		/// <summary>
		/// Other names the callers use for the flags above, and the sets they test together.
		/// </summary>
		Nothing              = None,
		Empty                = None,
		Zero                 = None,
		IsFluid              = None,
		/// <summary>
		/// What a cell of open air reads as, whole (land Air gives no flags): the network lets
		/// such a cell be flown through, and open air over deep water is a water source.
		/// </summary>
		IsOpenSpace          = None,
		/// <summary>
		/// What the top view scans down past to find the ground it draws: open air.
		/// </summary>
		Closed               = None,
		OpenSpace            = Occupiable,
		Open                 = Occupiable,
		Unoccupied           = Occupiable,
		Air                  = Occupiable,
		Terrain              = Occupiable,
		/// <summary>
		/// Natural solid ground under a cell: the mine tool digs a pit into flat ground over it.
		/// </summary>
		Hollow               = Mountain,
		IsHorizontallyNavigable = GroundTraversable,
		TraversableWalk      = GroundTraversable,
		Walkable             = GroundTraversable,
		Traversable          = GroundTraversable,
		Navigable            = GroundTraversable,
		Viable               = GroundTraversable,
		IsUpwardsNavigable   = TraversableUp,
		StairsUp             = TraversableUp,
		IsDownwardsNavigable = TraversableDown,
		StairsDown           = TraversableDown,
		IsUnderlying         = Solid,
		Cavity               = Solid,
		DEEP_WATER           = Solid,
		Building             = IsBuilding,
		Constructed          = IsBuilding,
		FilledWater          = IsDeepWater,
		Submerged            = IsDeepWater,
		Filled               = IsDeepWater,
		Liquid               = IsDeepWater,
		Water                = IsDeepWater,
		IsCovered            = IsWaterBlocking,
		IsUnrevealed         = HiddenCavern,
		Floating             = HiddenCavern,
		IsDiscovered         = HiddenCavern,
		Hue                  = HiddenCavern,
		/// <summary>
		/// The bits the navigation network reads from a cell: a building that changes any of them
		/// (a wall, stairs, a locked door) changes where one can go.
		/// </summary>
		MovementProhibited   = Occupiable | TraversableUp | TraversableDown | GroundTraversable | Solid | ConstructObstruction,
		Dirt                 = Earth,
		Ramps                = Ramp,
		/// <summary>
		/// An empty cell of air reads as Floored: the world scans down a column past such cells to
		/// find the ground, and takes the space above the top of the world as Floored.
		/// </summary>
		Floored              = None,
		AndCan               = Occupiable | GroundTraversable,
		Stairs               = TraversableUp | TraversableDown,
		NavigableNeighbouringMask = TraversableUp | TraversableDown | GroundTraversable,
	}
}
