using ProtoBuf;
using System.Diagnostics.CodeAnalysis;

namespace Fentato.Dwergheim.Models;

/// <summary>
/// Identifies a viewport mode.
/// </summary>
[ProtoContract]
public enum UserToolId {
	/// <summary>
	/// Members take implicit values by position and are serialized as numbers, so appending is safe
	/// but reordering or deleting shifts every later tool.
	/// </summary>
	View,
	Mine,
	ChopTrees,
	Build,
	LegacyBuildFloor,
	RemoveJobs,
	LegacyMineStairsDown,
	LegacyMineStairsUp,
	LegacyBuildDoor,
	LegacyBuildStairsDown,
	LegacyBuildStairsUp,
	Stairs,
	LegacyMineStairsUpDown,
	LegacyBuildStairsUpDown,
	Harvest,
	MoveToAdjacent,
	MinePits,
	LegacyMineRampUp,
	LegacyMineRampDown,
	RemoveFloor,
	RemoveCompletely,
	RemoveRampsAndStairs,
	RemoveBuildings,
	Stockpile,
	Farm,
	MoveTo,
	Attack,
	Lock,
	Unlock,
	Sow,
	Workshop,
	Craft,
	Fetch,
	Stoke,
	Smelt,
	DropItem,
	PickupItem,
	EquipItem,
	Butcher,
	Flee,
	MoveAway
}
