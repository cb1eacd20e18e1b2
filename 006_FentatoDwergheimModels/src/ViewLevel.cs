namespace Fentato.Dwergheim.Models;

/// <summary>
/// Determines whether a viewport will span one level or many.
/// </summary>
public enum ViewLevel : byte {
	Single,
	Depth,
	Top = Depth,
	FirstLevelBelow = Single,
	Current = Single,
	Floor = Single,

	/// <summary>
	/// Count is a sentinel equal to the number of levels, two here.
	/// </summary>
	Count
}
