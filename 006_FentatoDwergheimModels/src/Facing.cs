/*
 * Four compass directions, numbered 0 to 3 clockwise from North.
 */
namespace Fentato.Dwergheim.Models
{
	public enum Facing
	{
		North,
		East,
		South,
		West
	}
}
