/*
 * Byte-sized terrain kinds; Air aliases Empty (0) and Solid aliases Rock (2).
 */
namespace Fentato.Dwergheim.Models
{
	public enum TerrainId : byte
	{
		Empty,
		Floor,
		Rock,
		Earth,
		Powdery,
		Air = Empty,
		Solid = Rock,
	}
}
