/*
 * Traces a river over a noise field. Each map edge is scanned at water-table height for
 * neighbouring cells where the noise crosses the raised threshold, and a path is followed along
 * the border of the raised region from the raised cell of each crossing. Paths longer than half
 * the shorter side are kept, and GenerateRiverBed turns the longest one into a River.
 * ExtendRiverSourceAlongEdge, FillRiverFromBeds and AddRiverExits then complete it against the
 * terrain; AddRiverExits reads Water and Sources, so it comes after both.
 */
using Fentato.Dwergheim.Models;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Fentato.Dwergheim.Generation
{
	internal class RiverGenerator
	{
		private readonly Size size;
		private readonly int waterTableHeight;
		private readonly TerrainNoise noise;

		/// <summary>
		/// Lists the neighbours clockwise from north, with cardinals at even indices and diagonals
		/// at odd ones. RecurseFindRiverPath relies on this to find the cardinals on either side of
		/// a diagonal.
		/// </summary>
		private readonly Location[] horizontals = new Location[]
		{
			Directions.North,
			Directions.North + Directions.East,
			Directions.East,
			Directions.East + Directions.South,
			Directions.South,
			Directions.South + Directions.West,
			Directions.West,
			Directions.North + Directions.West,
		};

		/// <summary>
		/// This list is never cleared, so a second GenerateRiverBed call adds to the paths found by
		/// the first.
		/// </summary>
		private readonly List<List<Location>> riverPaths = new List<List<Location>>();

		private readonly int minimumRiverLength;

		internal RiverGenerator(Size size, int waterTableHeight, TerrainNoise noise)
		{
			this.size = size;
			this.waterTableHeight = waterTableHeight;
			this.noise = noise;
			// A path must be strictly longer than this: a 64 by 48 map gives 24, so a path needs
			// at least 25 points.
			minimumRiverLength = Math.Min(size.Width, size.Height) / 2;
		}

		internal River GenerateRiverBed()
		{
			FindRiverPathsAlongNorthEdge();
			FindRiverPathsAlongSouthEdge();
			FindRiverPathsAlongWestEdge();
			FindRiverPathsAlongEastEdge();

			// Seeding with an empty list means no paths yields Count 0. When two paths are the
			// same length, the later one wins.
			var longestRiver = riverPaths.Aggregate(new List<Location>(), (latest, current) => latest.Count > current.Count ? latest : current);

			return longestRiver.Count > 0
				? new River { Sources = new HashSet<Location> { longestRiver[0] }, Bed = new HashSet<Location>(longestRiver), Water = new HashSet<Location>(), Exits = new HashSet<Location>(), TributaryWaters = new List<HashSet<Location>>(), TributarySources = new HashSet<Location>() }
				: new River();
		}

		internal void FillRiverFromBeds(River river, GeneratedTerrain terrain)
		{
			// Water starts from the first bed cell, and only Floor cells join the fill after that.
			// The Contains test is what stops the fill from revisiting cells.
			if (river.Bed.Count > 0)
			{
				// Water spreads horizontally from one bed cell through every connected floor
				// cell on that level, not only along the bed.
				GeneratedTerrain.HorizontalFloodFill(
					river.Bed.First(),
					location => river.Water.Add(location),
					neighbour => terrain.IsValid(neighbour) && !river.Water.Contains(neighbour) && terrain.IdAt(neighbour) == TerrainId.Floor);
			}
		}

		internal void ExtendRiverSourceAlongEdge(River river, GeneratedTerrain terrain)
		{
			if (river.Sources.Count > 0)
			{
				// Grows Sources over the connected Floor cells that lie on the map border.
				GeneratedTerrain.HorizontalFloodFill(
					river.Sources.First(),
					location => river.Sources.Add(location),
					neighbour => terrain.IsValid(neighbour) && !river.Sources.Contains(neighbour) && terrain.IdAt(neighbour) == TerrainId.Floor && IsAtEdge(neighbour));
			}
		}

		internal void AddRiverExits(River river)
		{
			// Exits are the water cells on the map border that are not sources, so Water must
			// already be filled.
			var exits = new HashSet<Location>(river.Water);
			exits.ExceptWith(river.Sources);
			exits.RemoveWhere(location => !IsAtEdge(location));
			river.Exits = exits;
		}

		private void FindRiverPathsAlongNorthEdge()
		{
			FindRiverPathsAlongHorizontalEdge(0);
		}

		private void FindRiverPathsAlongSouthEdge()
		{
			FindRiverPathsAlongHorizontalEdge(size.Height - 1);
		}

		private void FindRiverPathsAlongEastEdge()
		{
			FindRiverPathsAlongVerticalEdge(size.Width - 1);
		}

		private void FindRiverPathsAlongWestEdge()
		{
			FindRiverPathsAlongVerticalEdge(0);
		}

		private void FindRiverPathsAlongHorizontalEdge(int y)
		{
			// Starts at 1 because each cell is compared with the one before it.
			for (var x = 1; x < size.Width; x++)
			{
				var current = new Location(x, y, waterTableHeight);
				var previous = new Location(x - 1, y, waterTableHeight);

				FindRiverPath(current, previous);
			}
		}

		private void FindRiverPathsAlongVerticalEdge(int x)
		{
			for (var y = 1; y < size.Height; y++)
			{
				var current = new Location(x, y, waterTableHeight);
				var previous = new Location(x, y - 1, waterTableHeight);

				FindRiverPath(current, previous);
			}
		}

		private void FindRiverPath(Location current, Location previous)
		{
			// If both the previous and current locations are raised or unraised then no river source
			var isCurrentRaised = IsRaised(current);
			var isPreviousRaised = IsRaised(previous);
			var isSource = !isPreviousRaised && isCurrentRaised;
			var isSink = isPreviousRaised && !isCurrentRaised;

			if (isSource || isSink)
			{
				var currentRiver = new List<Location>();
				// In both cases the anchor is the raised cell of the pair.
				var anchor = isSource ? current : previous;

				// Skips an anchor that is already the last point of a stored path.
				if (!riverPaths.Aggregate(new HashSet<Location>(), (ends, riverPath) => { ends.Add(riverPath.Last()); return ends; }).Contains(anchor))
				{
					currentRiver.Add(anchor);

					RecurseFindRiverPath(anchor, currentRiver);

					TrimToSingleEdgePoints(currentRiver);

					if (currentRiver.Count > minimumRiverLength)
					{
						riverPaths.Add(currentRiver);
					}
				}
			}
		}

		private void TrimToSingleEdgePoints(List<Location> path)
		{
			var leadingTrims = 0;

			// Counts the edge points at the start, always leaving at least the last point. Then
			// all but one of them are removed: three leading edge points remove two.
			while (leadingTrims < path.Count - 1 && IsAtEdge(path[leadingTrims]))
			{
				leadingTrims++;
			}

			if (leadingTrims > 1)
			{
				path.RemoveRange(0, leadingTrims - 1);
			}

			// Ends on the last non-edge index, or on -1. With 10 points and indices 7 to 9 on the
			// edge it stops at 6, so the two points from index 8 go and index 7 stays as the
			// single edge point.
			var trailingTrims = path.Count - 1;

			while (trailingTrims >= 0 && IsAtEdge(path[trailingTrims]))
			{
				trailingTrims--;
			}

			if (trailingTrims < path.Count - 2)
			{
				path.RemoveRange(trailingTrims + 2, path.Count - trailingTrims - 2);
			}
		}

		/// <summary>
		/// Walks greedily without backtracking. It takes the first neighbour that is in bounds,
		/// raised, not yet on the path and cardinally next to an in-bounds unraised cell, then
		/// recurses from there, using one call frame per step.
		/// </summary>
		private void RecurseFindRiverPath(Location start, List<Location> path)
		{
			for (var i = 0; i < horizontals.Length; i++)
			{
				var pathChoice = start + horizontals[i];

				if (!pathChoice.IsWithin(size) || !IsRaised(pathChoice) || path.Contains(pathChoice))
				{
					continue;
				}

				for (var j = 0; j < Directions.Cardinals.Length; j++)
				{
					var edgeChoice = pathChoice + Directions.Cardinals[j];

					if (edgeChoice.IsWithin(size) && !IsRaised(edgeChoice))
					{
						// Make sure a turn is not just made along a run of raised terrain
						if (i % 2 == 1)
						{
							// Picks the first of the two cardinals beside the diagonal if it is
							// raised, otherwise the second, so consecutive path points stay
							// cardinally adjacent.
							var options = new[] { start + horizontals[i - 1], start + horizontals[(i + 1) % horizontals.Length] };
							var which = options.Select(IsRaised).ToArray()[0] ? 0 : 1;
							path.Add(options[which]);
						}

						path.Add(pathChoice);

						RecurseFindRiverPath(pathChoice, path);

						// Break out - only required for corners that are raised.
						return;
					}
				}
			}
		}

		private bool IsRaised(Location location)
		{
			// The scale comes from integer division of Width by 4 and is at least 1. Because Z is
			// ignored, a cell is raised or not on every level alike.
			double scale = Math.Max(1, size.Width / 4);
			var value = noise.Noise2D(location.X, location.Y, scale, 1d, 1d);
			const double threshold = .5;
			return value >= threshold;
		}

		private bool IsAtEdge(Location location) =>
			location.X == 0 || location.X == size.Width - 1 || location.Y == 0 || location.Y == size.Height - 1;
	}
}
