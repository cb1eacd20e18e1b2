/*
 * Wraps a flat byte grid of land codes with the queries that world generation needs. Each byte
 * maps to a terrain id and then to a template, whose flags or material answer the traversal,
 * solidity, fertility and ramp-placement questions. Cells sit at x + y·Width + z·Width·Height, so
 * in a Width 4, Height 3 grid the cell (1,2,1) is at index 21. IsTraversableAt checks bounds
 * before reading, while ExistingTerrainFlagsAt and IsSolidAt index the array directly.
 * HorizontalFloodFill is a static helper that moves only along cardinal directions.
 */
using Fentato.Dwergheim.Models;

using System;
using System.Collections.Generic;

namespace Fentato.Dwergheim.Generation
{
	internal class GeneratedTerrain : TerrainFlagging
	{
		internal readonly Size Size;

		private readonly byte[] terrain;

		public GeneratedTerrain(Size size, byte[] terrain)
		{
			Size = size;

			this.terrain = terrain;
		}

		public TerrainFlags TerrainFlagsAt(Location location) =>
			ExistingTerrainFlagsAt(location.X, location.Y, location.Z);

		internal byte this[int i]
		{
			get => terrain[i];
			set => terrain[i] = value;
		}

		internal TerrainFlags ExistingTerrainFlagsAt(int i, int j, int k)
		{
			// The index is not checked against Size, so callers must pass in-range coordinates.
			var index = (int)LandConstants.IdFromLand(terrain[i + j * Size.Width + k * Size.Width * Size.Height]);
			return LandTerrain.Templates[index].Flags;
		}

		internal bool IsTraversableAt(Location location) =>
			IsTraversableAt(location.X, location.Y, location.Z);

		/// <summary>
		/// Out-of-range cells count as not traversable, which lets IsAccessible probe the
		/// neighbours of edge cells without reading outside the array.
		/// </summary>
		internal bool IsTraversableAt(int i, int j, int k) =>
			new Location(i, j, k).IsWithin(Size) && (ExistingTerrainFlagsAt(i, j, k) & TerrainFlags.Traversable) == TerrainFlags.Traversable;

		internal bool IsSolidAt(Location location) => IsSolidAt(location.X, location.Y, location.Z);

		/// <summary>
		/// There is no bounds check here, and ShouldBeDownRampAt calls this at k - 2, so k must be
		/// at least 2.
		/// </summary>
		internal bool IsSolidAt(int i, int j, int k) =>
			(ExistingTerrainFlagsAt(i, j, k) & TerrainFlags.Solid) == TerrainFlags.Solid;

		internal bool IsAccessible(Location location) => IsAccessible(location.X, location.Y, location.Z);

		/// <summary>
		/// Only the four same-level cardinal neighbours are consulted, not diagonals or other
		/// levels.
		/// </summary>
		internal bool IsAccessible(int i, int j, int k) =>
			IsTraversableAt(i - 1, j, k) || IsTraversableAt(i + 1, j, k) || IsTraversableAt(i, j - 1, k) || IsTraversableAt(i, j + 1, k);

		/// <summary>
		/// Needs an empty cell with solid ground two levels down and no traversable cardinal
		/// neighbour, whose north or south neighbour qualifies as a plain down ramp. j guards the
		/// north and south rows, and reference supplies the cells whose lower neighbours must be
		/// solid.
		/// </summary>
		internal bool ShouldBeCornerDownRampAt(Location at, Location reference, int j)
		{
			if (TerrainFlagsAt(at) != TerrainFlags.None)
			{
				return false;
			}

			return IsSolidAt(at.Below().Below())
				&& !IsAccessible(at)
				&& ((j > 0 && ShouldBeDownRampAt(at.North())) || (j < Size.Height - 1 && ShouldBeDownRampAt(at.South())))
				&& ((j == 0 || IsSolidAt(reference.North().Below())) || (j == Size.Height - 1 || IsSolidAt(reference.South().Below())));
		}

		internal bool ShouldBeDownRampAt(Location location) =>
			ShouldBeDownRampAt(location.X, location.Y, location.Z);

		internal bool ShouldBeDownRampAt(int i, int j, int k) =>
			(ExistingTerrainFlagsAt(i, j, k) == TerrainFlags.None && IsSolidAt(i, j, k - 2) && IsAccessible(i, j, k));

		internal bool IsFertileTerrain(Location location)
		{
			var land = TerrainAt(location);
			var material = MaterialAt(location);

			return land.IsGroundTraversable && material.Is(MaterialFlags.Soil);
		}

		internal bool IsValid(Location location) => location.IsWithin(Size);

		/// <summary>
		/// Takes the row j before the column i and scans down from the top level to the first cell
		/// whose flags are not None.
		/// </summary>
		internal Location TopGround(int j, int i)
		{
			int k = Size.Depth - 1;
			var location = new Location(i, j, k);

			var flags = TerrainAt(location).Flags;

			// If every cell in the column is empty, the loop stops at the bottom level.
			while (flags == TerrainFlags.None && k > 0)
			{
				k--;
				location = new Location(i, j, k);
				flags = TerrainAt(location).Flags;
			}

			return location;
		}

		internal Material MaterialAt(Location location)
		{
			var materialId = MaterialIdAt(location);
			return Material.Materials[(int)materialId];
		}

		internal ThingId MaterialIdAt(Location location) =>
			Material.IdFromLand(LandAt(location));

		internal LandTerrain TerrainAt(Location location)
		{
			var id = IdAt(location);
			return LandTerrain.Templates[(int)id];
		}

		internal TerrainId IdAt(Location location) =>
			LandConstants.IdFromLand(LandAt(location));

		internal byte LandAt(Location location) =>
			terrain[location.IndexIn(Size)];

		/// <summary>
		/// The X tests come first, so a corner such as (0, 0) gives East. Any point not on the
		/// west, east or north edge gives North.
		/// </summary>
		internal Location TangentForPointOnEdge(Location point)
		{
			if (point.X == 0)
			{
				return Directions.East;
			}
			if (point.X == Size.Width - 1)
			{
				return Directions.West;
			}
			if (point.Y == 0)
			{
				return Directions.South;
			}
			return Directions.North;
		}

		/// <summary>
		/// Does a depth-first fill with a stack and no visited set, so neighbourCondition must
		/// reject locations already handled or the loop never ends. A cell can be pushed twice
		/// before it is popped, which runs action twice; the river callers add to a HashSet, which
		/// absorbs this.
		/// </summary>
		internal static void HorizontalFloodFill(Location initial, Action<Location> action, Func<Location, bool> neighbourCondition)
		{
			var stack = new Stack<Location>();

			stack.Push(initial);

			while (stack.Count > 0)
			{
				var current = stack.Pop();

				action(current);

				foreach (var cardinal in Directions.Cardinals)
				{
					var neighbour = current + cardinal;

					if (neighbourCondition(neighbour))
					{
						stack.Push(neighbour);
					}
				}
			}
		}
	}
}
