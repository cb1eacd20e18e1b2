using ProtoBuf;

namespace Fentato.Dwergheim.Models
{
	[ProtoContract]
	public enum StockpilePriority
	{
		/// <summary>
		/// Ordered from lowest to highest, so a larger number means higher priority.
		/// </summary>
		Low,
		BelowNormal,
		Normal,
		AboveNormal,
		High,
		Critical,
		/// <summary>
		/// Below Low: the workshop or stockpile takes no work. Negative so that Low keeps 0.
		/// </summary>
		Ignore = -1
	}
}
