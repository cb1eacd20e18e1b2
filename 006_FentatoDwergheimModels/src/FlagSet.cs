/*
 * Named combinations of TerrainFlags bits for tests that need several flags at once.
 */
namespace Fentato.Dwergheim.Models
{
	public static class FlagSet
	{		
		public const TerrainFlags OpenGround = TerrainFlags.Occupiable | TerrainFlags.GroundTraversable;
		public const TerrainFlags All = (TerrainFlags)ulong.MaxValue;
		/// <summary>
		/// Includes the up and down bits, unlike the TerrainFlags member Traversable, which is
		/// GroundTraversable alone.
		/// </summary>
		public const TerrainFlags Traversable = TerrainFlags.TraversableUp | TerrainFlags.TraversableDown | TerrainFlags.GroundTraversable;
		public const TerrainFlags NavigationChanging = TerrainFlags.TraversableUp | TerrainFlags.TraversableDown | TerrainFlags.GroundTraversable | TerrainFlags.IsWaterBlocking;
		public const TerrainFlags UpDown = TerrainFlags.TraversableUp | TerrainFlags.TraversableDown;
	}
}
