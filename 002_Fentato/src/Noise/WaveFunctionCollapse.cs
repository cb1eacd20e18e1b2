/*
 * Builds a new image from the patterns in a source image. GenerateTiles must run first: it cuts
 * every tileSize-square window out of the row-major source pixels and keeps each distinct one.
 * Collapse gives every output cell a list of all tiles as candidates, then calls Reduce on a
 * random start cell and afterwards on the cell with the fewest remaining candidates. Reduce stamps
 * one random candidate around its cell and drops neighbouring candidates that disagree with pixels
 * already written. The output, candidate lists and resolved flags are fields shared by these
 * methods.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Fentato.Noise
{
	public class WaveFunctionCollapse
	{
		private readonly (int width, int height) inputSize;
		private readonly int tileSize;
		private readonly Random random;

		/// <summary>
		/// Distinct patterns, each tileSize*tileSize pixels in row-major order; the arrays are
		/// shared by reference across all candidate lists.
		/// </summary>
		private List<uint[]> tiles = new List<uint[]>();
		/// <summary>
		/// Candidates for each output cell; a list becomes empty once its cell is stamped or every
		/// candidate has been ruled out.
		/// </summary>
		private List<uint[]>[] superpositions;
		private uint[] output;
		private (int width, int height) outputSize;

		private bool[] resolved;

		private List<((int x, int y), List<uint[]>)> affectedSuperpositions = new List<((int x, int y), List<uint[]>)>();

		public WaveFunctionCollapse((int width, int height) inputSize, int tileSize, Random random)
		{
			this.inputSize = inputSize;
			this.tileSize = tileSize;
			this.random = random;
		}

		public void GenerateTiles(uint[] source)
		{
			tiles.Clear();
			// Compares arrays by content, so identical windows are stored only once.
			var set = new HashSet<uint[]>(new SequenceEquality());

			// Windows are centred the way Reduce places tiles: size 3 takes x-1..x+1 for x from 1
			// to width-2, and size 4 takes x-2..x+1 for x from 2 to width-2.
			int border = tileSize % 2 == 0 ? (tileSize / 2) - 1 : tileSize / 2;
			int tfs = tileSize / 2;
			for (int y = tfs; y < inputSize.height - border; y++)
			{
				for (int x = tfs; x < inputSize.width - border; x++)
				{
					var tile = new List<uint>(tileSize);
					int xMin = x - tfs;
					int yMin = y - tfs;

					int xMax = xMin + tileSize;
					int yMax = yMin + tileSize;
					for (int yy = yMin; yy < yMax; yy++)
					{
						for (int xx = xMin; xx < xMax; xx++)
						{
							int index = xx + (yy * inputSize.width);
							tile.Add(source[index]);
						}
					}

					set.Add(tile.ToArray());
				}
			}

			tiles.AddRange(set);
		}

		public uint[] Collapse((int width, int height) outputSize)
		{
			this.outputSize = outputSize;
			output = new uint[outputSize.width * outputSize.height];
			superpositions = new List<uint[]>[outputSize.width * outputSize.height];
			resolved = new bool[outputSize.width * outputSize.height];
			int halfTileSize = tileSize / 2;

			for (int y = 0; y < outputSize.height; y++)
			{
				for (int x = 0; x < outputSize.width; x++)
				{
					int index = x + (y * outputSize.width);
					var list = new List<uint[]>(tiles);
					superpositions[index] = list;
					resolved[index] = false;
				}
			}

			// Keeps the start cell half a tile inside the edges; Random.Next throws if the output
			// is narrower than twice halfTileSize.
			int stackX = random.Next(halfTileSize, outputSize.width - halfTileSize);
			int stackY = random.Next(halfTileSize, outputSize.height - halfTileSize);
			int index000 = stackX + (stackY * outputSize.width);
			bool reducing = false;
			if (superpositions[index000].Count > 0)
			{
				reducing = Reduce(stackX, stackY);
			}

			while (reducing)
			{

				// Picks the non-empty list with the fewest candidates; ties go to the first cell
				// in row-major order.
				int lowestCount = int.MaxValue;
				int lowestX = -1;
				int lowestY = -1;

				for (int y = 0; y < outputSize.height; y++)
				{
					for (int x = 0; x < outputSize.width; x++)
					{
						int index = x + (y * outputSize.width);
						var superposition = superpositions[index];

						if (superposition.Count > 0)
						{
							if (superposition.Count < lowestCount)
							{
								lowestCount = superposition.Count;
								lowestX = x;
								lowestY = y;
							}
						}
					}
				}


				// The loop ends once every list is empty; cells emptied by eliminations without
				// ever being stamped keep the value 0.
				reducing = false;
				if (lowestX != -1)
				{
					reducing = Reduce(lowestX, lowestY);
				}
			}

			return output;
		}

		private bool Reduce(int stackX, int stackY)
		{
			int index = stackX + (stackY * outputSize.width);
			List<uint[]> universe = superpositions[index];

			int randomIndex = random.Next(universe.Count);
			var chosenCard = universe[randomIndex];
			// Emptying the list marks this cell as done for the search in Collapse.
			universe.Clear();

			int halfTileSize = tileSize / 2;
			// The tile spans from stackX - tileSize/2 onward, the same offset GenerateTiles uses,
			// so its centre pixel lands on this cell.
			int minX = stackX - halfTileSize;
			int maxX = minX + tileSize;
			int minY = stackY - halfTileSize;
			int maxY = minY + tileSize;
			for (int y = minY; y < maxY; y++)
			{
				for (int x = minX; x < maxX; x++)
				{
					if (x >= 0 && x < outputSize.width && y >= 0 && y < outputSize.height)
					{
						int outIndex = x + (y * outputSize.width);
						int localY = y - minY;
						int localX = x - minX;

						if (localX >= 0
							&& localX < tileSize
							&& localY >= 0
							&& localY < tileSize)
						{
							int tileIndex = localX + (localY * tileSize);
							uint cardValue = chosenCard[tileIndex];
							// The first tile to write a pixel keeps it; later overlapping tiles
							// leave that pixel unchanged.
							if (!resolved[outIndex])
							{
								output[outIndex] = cardValue;
								resolved[outIndex] = true;
							}
							else if (!output[outIndex].Equals(cardValue))
							{
								Log.Debug($"Wrong - this is not happening in my tests or images", 1);
							}
						}
					}

				}
			}

			// Scans offsets -tileSize..tileSize-1 around the cell, which includes every cell whose
			// tile could overlap the pixels just written.
			var xMin = stackX - tileSize;
			var xMax = stackX + tileSize;
			var neighbourY = stackY - tileSize;
			var yMax = stackY + tileSize;
			for (; neighbourY < yMax; neighbourY++)
			{
				for (var neighbourX = xMin; neighbourX < xMax; neighbourX++)
				{
					if (neighbourX >= 0
						&& neighbourX < outputSize.width
						&& neighbourY >= 0
						&& neighbourY < outputSize.height)
					{
						var neighbourIndex = neighbourX + (neighbourY * outputSize.width);
						var neighbourSuperPositions = superpositions[neighbourIndex];
						if (neighbourSuperPositions.Count > 0)
						{
							neighbourSuperPositions.RemoveAll((neighbourCard) =>
							{
								return !IsCardAcceptable(neighbourCard, (neighbourX, neighbourY));
							});

							if (neighbourSuperPositions.Count == 0 && !resolved[neighbourIndex])
							{
								Log.Debug($"Bad - This is happening with real-images", 1);
							}
						}
						else if (!resolved[neighbourIndex])
						{
							Log.Debug($"Nope", 1);
						}
					}
				}
			}

			// Always true, so Collapse stops only when no non-empty list remains.
			return true;
		}

		private bool IsCardAcceptable(uint[] neighbourCard, (int x, int y) location)
		{
			// Offsets match Reduce's placement: -1..1 for size 3 and -2..1 for size 4, since
			// -tileSize / 2 truncates toward zero.
			int tileMin = -tileSize / 2;

			int tileFurthest = tileSize % 2 == 0 ? tileSize / 2 : (tileSize / 2) + 1;
			for (int z = tileMin; z < tileFurthest; z++)
			{
				for (int zz = tileMin; zz < tileFurthest; zz++)
				{
					var checkX = location.x + zz;
					var checkY = location.y + z;
					if (checkX >= 0
						&& checkX < outputSize.width
						&& checkY >= 0
						&& checkY < outputSize.height)
					{
						int outIndex = checkX + (checkY * outputSize.width);
						if (resolved[outIndex])
						{
							var outputValue = output[outIndex];
							var xAdded = zz + (tileSize / 2);
							var yAdded = z + (tileSize / 2);
							var neighbourcardIndex = xAdded + (yAdded * tileSize);
							var neighbourValue = neighbourCard[neighbourcardIndex];

							if (!neighbourValue.Equals(outputValue))
							{
								return false;
							}
						}
					}
				}
			}


			return true;
		}

		private class SequenceEquality : IEqualityComparer<uint[]>
		{
			public bool Equals(uint[] x, uint[] y)
			{
				return x.SequenceEqual(y);
			}

			public int GetHashCode(uint[] array)
			{
				int result = array.Length;
				for (int i = 0; i < array.Length; i++)
				{
					// Equal sequences give equal hashes, as the comparer contract requires.
					result = (result * 31) + (int)array[i];
				}
				return result;
			}
		}
	}
}
