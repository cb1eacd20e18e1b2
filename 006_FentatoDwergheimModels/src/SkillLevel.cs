using ProtoBuf;

namespace Fentato.Dwergheim.Models
{
	/// <summary>
	/// Numbers 0 to 10 for each skill level.
	/// </summary>
	[ProtoContract]
	public enum SkillLevel
	{
		/// <summary>
		/// The eleven levels are numbered 0 to 10, so Legendary is 10.
		/// </summary>
		Poor,
		Basic,
		Rudimentary,
		Essential,
		Practical,
		Average,
		Proficient,
		Skilled,
		Master,
		Grandmaster,
		Legendary,
		Terrible = Poor,
	}
}
