/*
 * Serialized quality grades, Terrible 0 up to Legendary 6; Great aliases Excellent.
 */
using ProtoBuf;

namespace Fentato.Dwergheim.Models
{
	[ProtoContract]
	public enum ItemQuality
	{
		Terrible,
		Shoddy,
		Poor,
		Average,
		Good,
		Excellent,
		Legendary,
		Great = Excellent,
	}
}
