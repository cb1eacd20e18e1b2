/*
 * Interface that answers the TerrainFlags for a single Location.
 */
namespace Fentato.Dwergheim.Models
{
	public interface TerrainFlagging
	{
		TerrainFlags TerrainFlagsAt(Location location);
	}
}
