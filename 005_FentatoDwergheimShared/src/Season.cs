/*
 * Lists four byte-backed seasons, followed by Count, whose value is four.
 */
namespace Fentato.Dwergheim.Shared
{
	public enum Season: byte
	{
		Spring,
		Summer,
		Autumn,
		Winter,
		Count
	}
}
