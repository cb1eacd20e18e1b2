using System;

namespace Fentato.Dwergheim.Shared.UI
{
	/// <summary>
	/// Clock state for the UI: the current part of the day, how far through it, and its label.
	/// </summary>
	public class TimeDisplay
	{
		public TimeOfDay TimeOfDay;
		public float Progress;
		public string Text;
	}
}
