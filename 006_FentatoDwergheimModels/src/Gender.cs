/*
 * Serialized gender values; Nonbinary and Boy alias NonBinary and Male.
 */
using ProtoBuf;

namespace Fentato.Dwergheim.Models
{
	[ProtoContract]
	public enum Gender
	{
		Male,
        Female, 
        NonBinary,
        Nonbinary = NonBinary,
        Boy = Male,
	}
}
