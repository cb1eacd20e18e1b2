namespace Fentato.Dwergheim.Models;

/// <summary>
/// A viewport rendering mode (axis). "Plan" is akin to top-down orthogonal, while "elevation" is akin to looking through a vertical cutaway in the world.
/// </summary>
public enum ViewAxis : byte {
	Plan,
	Elevation,
	Z = Plan,
	XY = Plan,
	HONS = Plan,
	X = Elevation,
	XZ = Elevation,
	Side = Elevation,
	YPlusDown = Elevation,

	/// <summary>
	/// Count is not a mode; it equals the number of real axes, two here.
	/// </summary>
	Count
}
