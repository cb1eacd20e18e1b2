namespace Fentato.Dwergheim.Scripted
{
	/// <summary>
	/// Names of the flags a tribe can carry. Each must match an item of the TribeFlags list that
	/// scripts define, as getTribeFlags and SET_TRIBE_FLAG use the same names.
	/// </summary>
	internal static class TribeFlags
	{
		internal const string SkipAllTutorials = "SkipAllTutorials";
	}
}
