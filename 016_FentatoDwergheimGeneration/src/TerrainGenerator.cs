/*
 * Builds a whole world from a terrain seed. For each column it derives the tops of the lava,
 * igneous, sedimentary and soil layers from noise and lowers them near a planned river bed. It
 * cuts caverns, groups connected ore caverns into veins, and writes one combined byte per cell
 * into a flat array indexed x + y*Width + z*Width*Height. Generate(byte[]) must run first, because
 * the plant, ramp, item, water and animal passes read the terrain, river and downRamps fields it
 * sets. Generate(int) runs the passes in dependency order and copies the collected dictionaries
 * into a WorldState.
 */
using Fentato.Dwergheim.Fluids;
using Fentato.Dwergheim.Models;
using Fentato.MathExtensions;
using Fentato.Mathematics;
using Fentato.Noise;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Fentato.Dwergheim.Generation
{
	/// <summary>
	/// Generates terrain: layered rock and soil with caverns and ore veins, a river with tributaries, ramps, plants and copses, items and animals.
	/// </summary>
	public class TerrainGenerator : TerrainGenerating, FluidGenerating, TerrainFlagging
	{
		readonly Size size;
		readonly int terrainSeed;
		readonly TerrainNoise noise;
		readonly Random random;
		/// <summary>
		/// Ratio of the map depth to 200, which scales noise weights and the water table; a depth
		/// of 100 gives 0.5.
		/// </summary>
		readonly double depthScale;
		/// <summary>
		/// One entry per column, indexed x + y*Width. GenerateSolidHeights fills it, and
		/// CreateTerrainAt and the ore flood fill read it.
		/// </summary>
		readonly SolidHeights[] solidHeights;
		readonly RiverGenerator riverGenerator;
		/// <summary>
		/// Set only inside Generate(int); IsWaterlessAt reads it, so that predicate works only
		/// after the water has been generated there.
		/// </summary>
		Fluid water;

		/// <summary>
		/// Uses a zero universe offset, so noise is sampled from the origin.
		/// </summary>
		internal TerrainGenerator(Size size, int terrainSeed) : this(size, Location.Zero, terrainSeed) { }

		/// <summary>
		/// Seeds both the noise source and the random generator from the same terrain seed.
		/// </summary>
		public TerrainGenerator(Size size, Location universeOffset, int terrainSeed) : this(size, terrainSeed, new OpenSimplexNoise(terrainSeed), new Random(terrainSeed), universeOffset) { }

		/// <summary>
		/// The water table sits at 100 times depthScale plus 4: a depth of 200 gives 104, and a
		/// depth of 100 gives 54.
		/// </summary>
		internal TerrainGenerator(Size size, int terrainSeed, Noisy noise, Random random, Location universeOffset)
		{
			this.size = size;
			this.terrainSeed = terrainSeed;
			this.noise = new TerrainNoise(noise, universeOffset);
			this.random = random;
			solidHeights = new SolidHeights[size.Width * size.Height];
			depthScale = size.Depth / 200d;

            WaterTableHeight = (int)(100d * depthScale) + 4;

			// Must follow the water table assignment, since the river generator receives its
			// value.
			riverGenerator = new RiverGenerator(size, WaterTableHeight, this.noise);
		}

		/// <summary>
		/// Trees, palms and branched saplings chosen by GeneratePlantAt; the same objects are also
		/// stored in flora. Logs are placed beside them, and they block IsClearTraversableAt.
		/// </summary>
		readonly Dictionary<Location, PlantState> trees = new Dictionary<Location, PlantState>();
		/// <summary>
		/// Up ramps only, keyed by the cell one below each down ramp; the item pass places
		/// harvested material around them.
		/// </summary>
		readonly Dictionary<Location, BuildingState> upRamps = new Dictionary<Location, BuildingState>();
		readonly Dictionary<Location, PlantState> flora = new Dictionary<Location, PlantState>();
		readonly Dictionary<Location, BuildingState> buildings = new Dictionary<Location, BuildingState>();
		readonly Dictionary<Location, List<ItemState>> items = new Dictionary<Location, List<ItemState>>();
		/// <summary>
		/// Cells inside non-salt caverns, recorded by AddCavern while solid heights are built.
		/// </summary>
		readonly HashSet<Location> hiddenLocations = new HashSet<Location>();
		GeneratedTerrain terrain;
		/// <summary>
		/// Null until FindDownRampLocations runs, so the flora and building passes need
		/// Generate(byte[]) first.
		/// </summary>
		HashSet<Location> downRamps;
		/// <summary>
		/// Highest z holding a solid cell, raised by CreateTerrainAt; it bounds the ramp scan and
		/// is passed to the tributary generator.
		/// </summary>
		int highestTerrain;
		River river;

		public int WaterTableHeight { get; private set; }
		public Size Size { get { return size; } }

		/// <summary>
		/// Fills the caller's array in place. The river bed is planned before the blocks because
		/// layer heights and caverns bend around it. The river is filled from its beds only after
		/// the blocks exist, tributaries come next, and ramps are searched last so they can avoid
		/// every bed.
		/// </summary>
		public void Generate(byte[] terrain)
		{
			this.terrain = new GeneratedTerrain(size, terrain);

			river = riverGenerator.GenerateRiverBed();

			GenerateBlocks();
			riverGenerator.FillRiverFromBeds(river, this.terrain);
			riverGenerator.ExtendRiverSourceAlongEdge(river, this.terrain);
			riverGenerator.AddRiverExits(river);

			var tributaryGenerator = new TributaryGenerator(river, this.terrain, highestTerrain, WaterTableHeight);
			tributaryGenerator.AddTributariesToRiver();

			FindDownRampLocations();

			// Each down ramp cell takes the byte of the cell directly below it, so both halves of
			// the ramp pair share that material.
			foreach (var location in downRamps)
				terrain[location.IndexIn(size)] = terrain[location.Below().IndexIn(size)];
		}

		/// <summary>
		/// Generates a whole world in the order the simulation does: land, plants, ramps, items,
		/// water over this generator's own terrain flags, then animals on dry ground.
		/// </summary>
		public WorldState Generate(int worldSeed)
		{
			var terrain = new byte[size.Volume()];
			Generate(terrain);
			Generate(flora);
			Generate(buildings);
			Generate(items);

			// This object is handed to the fluid both as its water generator and as its source of
			// terrain flags, so flora and buildings must be complete here because TerrainFlagsAt
			// reads them.
			water = new Fluid(size, "Water", this);
			water.InitialiseSolids(this);
			water.Generate();

			// Built after the water so that water-covered cells count as the surface for naming
			// and animal spawning.
			var heightMap = new byte[size.Width * size.Height];
			GenerateHeightMap(heightMap, water);
			var fauna = new Dictionary<Location, List<AnimalState>>();
			// The predicate limits animals to cells holding no water at all.
			Generate(fauna, heightMap, IsWaterlessAt);

			var state = new WorldState
			{
				Name = new WorldNameGenerator(size, heightMap).Generate(),
				Seed = worldSeed,
				InitialSeed = worldSeed,
				TerrainSeed = terrainSeed,
				Land = new LandState { Size = new ProtoSize(size), Terrain = terrain, WaterTableHeight = WaterTableHeight },
				Flora = new FloraState(),
				Fauna = new FaunaState(),
				Buildings = new BuildingsState(),
				Items = new ItemsState(),
				Water = water.State(),
			};
			// Only values are copied out; location keys are dropped, and the per-location animal
			// and item lists are flattened into single lists.
			state.Flora.Plants.AddRange(flora.Values);
			state.Fauna.Animals.AddRange(fauna.Values.SelectMany(animals => animals));
			state.Buildings.Buildings.AddRange(buildings.Values);
			state.Items.Items.AddRange(items.Values.SelectMany(itemsAt => itemsAt));
			state.HiddenLocations.AddRange(hiddenLocations.Select(location => new ProtoLocation(location)));
			return state;
		}

		/// <summary>
		/// Puts one plant on the top ground of every column whose surface is fertile and is not a
		/// river or tributary bed. Where that cell is a down ramp, the cell below it, which becomes
		/// the up ramp, gets its own plant if fertile. Trees recorded along the way are then
		/// re-aged by MakeSaplingsAroundCopses, which must come after every column has been
		/// planted.
		/// </summary>
		public void Generate(Dictionary<Location, PlantState> flora)
		{
			for (var y = 0; y < size.Height; y++)
			{
				for (var x = 0; x < size.Width; x++)
				{
					var location = this.terrain.TopGround(y, x);
					if (!this.terrain.IsFertileTerrain(location))
						continue;
					if (river.Bed.Contains(location) || river.TributaryBeds.Contains(location))
						continue;

					flora[location] = GeneratePlantAt(location);
					if (downRamps.Contains(location) && this.terrain.IsFertileTerrain(location.Below()))
						flora[location.Below()] = GeneratePlantAt(location.Below());
				}
			}

			MakeSaplingsAroundCopses();
		}

		/// <summary>
		/// Each down ramp gets a matching up ramp one level below; requires downRamps from
		/// Generate(byte[]).
		/// </summary>
		public void Generate(Dictionary<Location, BuildingState> buildings)
		{
			foreach (var location in downRamps)
			{
				GenerateUpAndDownRamps(buildings, location);
			}
		}

		/// <summary>
		/// Scatters items in two passes, using 3D noise as a threshold so placement depends only on
		/// position. Each clear neighbour of an up ramp whose noise exceeds 55 receives material
		/// harvested from the block under the ramp. Each clear neighbour of a tree whose noise
		/// exceeds 65 receives a log of the tree's material. A list already at a location is
		/// extended rather than replaced, so this must run after buildings and flora.
		/// </summary>
		public void Generate(Dictionary<Location, List<ItemState>> items)
		{
			var ratio = 6f;
			foreach (var location in upRamps)
			{
				var belowLocation = location.Key.Below();
				var materialIndex = terrain[belowLocation.IndexIn(size)];

				foreach (var adjacent in ClearTraversableAdjacents(location.Key))
				{
					if (noise.Noise3D(adjacent.X, adjacent.Y, adjacent.Z, ratio, 100f, 1f) > 55)
					{
						var item = ItemState.HarvestedFrom(materialIndex, adjacent);
						if (items.ContainsKey(adjacent))
							items[adjacent].AddRange(item);
						else
							items[adjacent] = item;
					}
				}
			}

			// The tree pass uses a smaller value for the third noise argument than the ramp pass.
			ratio = 2.5f;
			foreach (var location in trees)
			{
				foreach (var adjacent in ClearTraversableAdjacents(location.Key))
				{
					if (noise.Noise3D(adjacent.X, adjacent.Y, adjacent.Z, ratio, 100f, 1f) > 65)
					{
						var item = ItemState.MakeItem(ThingId.Log, location.Value.Material, adjacent);
						if (items.ContainsKey(adjacent))
							items[adjacent].Add(item);
						else
							items[adjacent] = new List<ItemState> { item };
					}
				}
			}
		}

		/// <summary>
		/// Skips maps of nine or fewer columns. Otherwise it finds four spawn centres from the
		/// height map and places animals around them.
		/// </summary>
		public void Generate(Dictionary<Location, List<AnimalState>> fauna, byte[] heightMap, Func<Location, bool> isLocationOKForAnimals)
		{
			if (size.Width * size.Height <= 9)
				return;

			var animalSpawnCentres = FindAnimalSpawnLocations(heightMap);
			AddAnimals(animalSpawnCentres, fauna, isLocationOKForAnimals);
		}

		/// <summary>
		/// Each river source gets level 15 minus the number of tributary sources, and the main
		/// river and its exits get two less. For example, with 3 tributary sources, sources get 12
		/// and the river and exits get 10. Tributary cells at the river's level are merged into the
		/// main river before it is added, so they share its level. The rest of each tributary gets
		/// level 1, and each tributary source gets a source of 2.
		/// </summary>
		public void AddWater(Flowing fluid)
		{
			var sourceAmount = (byte)(15 - river.TributarySources.Count);
			foreach (var source in river.Sources)
			{
				fluid.AddSource(source, sourceAmount);
				fluid.AddEdgeBlockage(source, sourceAmount);
			}

			foreach (var exit in river.Exits)
				fluid.AddEdgeBlockage(exit, (byte)(sourceAmount - 2));

			// The z of the first cell the river water set yields is taken as the river's level.
			var riverBedZ = river.Water.FirstOrDefault().Z;
			foreach (var tributaryWater in river.TributaryWaters)
			{
				var exactlyAtRiverSeaLevel = new HashSet<Location>(tributaryWater.Where(l => l.Z == riverBedZ));
				// Mutates the river's own water set, so the merged tributary cells stay part of it
				// afterwards.
				river.Water.UnionWith(exactlyAtRiverSeaLevel);
			}

			fluid.AddContiguousFluid(river.Water, (byte)(sourceAmount - 2));

			foreach (var tributaryWater in river.TributaryWaters)
			{
				var notExactlyAtRiverSeaLevel = new HashSet<Location>(tributaryWater.Where(l => l.Z != riverBedZ));
				fluid.AddContiguousFluid(notExactlyAtRiverSeaLevel, 1);
			}

			foreach (var tributarySource in river.TributarySources)
				fluid.AddSource(tributarySource, 2);
		}

		/// <summary>
		/// Combines building, plant and terrain-template flags at a location by OR. A building
		/// whose flags are non-zero but lack Walkable clears Walkable from the result, even if the
		/// plant or the terrain would grant it. A building with zero flags overrides nothing.
		/// </summary>
		public TerrainFlags TerrainFlagsAt(Location location)
		{
			var flags = (TerrainFlags)0;
			var floraFlags = (TerrainFlags)0;

			if (buildings.TryGetValue(location, out var buildingState))
				flags = (TerrainFlags)buildingState.TerrainFlags;

			if (flora.TryGetValue(location, out var plantFlags))
				floraFlags = (TerrainFlags)plantFlags.TerrainFlags;

			var index = location.IndexIn(size);
			var id = LandConstants.IdFromLand(terrain[index]);
			var txtFlags = LandTerrain.Templates[(int)id].Flags;

			var overrideFlags = flags | floraFlags | txtFlags;
			if (flags != 0 && (flags & TerrainFlags.Walkable) != TerrainFlags.Walkable)
				overrideFlags &= ~TerrainFlags.Walkable;

			return overrideFlags;
		}

		/// <summary>
		/// Adds the cavern cells gathered while generating; the source set is empty until
		/// Generate(byte[]) has run.
		/// </summary>
		public void GenerateHiddenLocations(HashSet<Location> hiddenLocations)
		{
			hiddenLocations.UnionWith(this.hiddenLocations);
		}

		/// <summary>
		/// For each column, scans downward from the top layer and records the first z with
		/// non-empty terrain flags or any water. A column that is empty and dry all the way down
		/// keeps the array's existing value, which is zero for a new array.
		/// </summary>
		void GenerateHeightMap(byte[] heightMap, Fluid water)
		{
			for (var y = 0; y < size.Height; y++)
			{
				for (var x = 0; x < size.Width; x++)
				{
					for (var z = size.Depth - 1; z >= 0; z--)
					{
						var location = new Location(x, y, z);
						var flags = TerrainFlagsAt(location);
						var isEmpty = flags == TerrainFlags.Empty;
						var isWaterless = water.AmountAt(location) <= 0;
						if (isEmpty && isWaterless)
							continue;

						heightMap[x + y * size.Width] = (byte)z;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Returns the horizontal neighbours that are traversable and hold neither a tree nor an up
		/// ramp, in north, south, west, east order.
		/// </summary>
		List<Location> ClearTraversableAdjacents(Location location)
		{
			var result = new List<Location>();
			if (IsClearTraversableAt(location.North()))
				result.Add(location.North());
			if (IsClearTraversableAt(location.South()))
				result.Add(location.South());
			if (IsClearTraversableAt(location.West()))
				result.Add(location.West());
			if (IsClearTraversableAt(location.East()))
				result.Add(location.East());

			return result;
		}

		/// <summary>
		/// The up ramp is one cell below the down ramp. Both ramps take items harvested from the
		/// material two cells below the down ramp. Dictionary.Add on upRamps throws on a repeated
		/// key, while buildings entries are overwritten.
		/// </summary>
		void GenerateUpAndDownRamps(Dictionary<Location, BuildingState> buildings, Location downRampLocation)
		{
			var upRampLocation = downRampLocation.Below();
			var belowUpRampLocation = upRampLocation.Below();
			var materialIndex = terrain[belowUpRampLocation.IndexIn(size)];

			var downRampItems = ItemState.HarvestedFrom(materialIndex, downRampLocation);
			var upRampItems = ItemState.HarvestedFrom(materialIndex, upRampLocation);
			var upBuildingState = BuildingState.Construct("Nature", ThingId.UpRamp, upRampLocation, upRampItems);
			var downBuildingState = BuildingState.Construct("Nature", ThingId.DownRamp, downRampLocation, downRampItems);

			upRamps.Add(upRampLocation, upBuildingState);
			buildings[downRampLocation] = downBuildingState;
			buildings[upRampLocation] = upBuildingState;
		}

		/// <summary>
		/// Scans from one above the highest solid cell, capped at the top layer, down to z = 2. The
		/// rows of each layer are processed in parallel, so hits go into a thread-safe bag. A cell
		/// qualifies when the terrain marks it as a down ramp and the cell below is not a river or
		/// tributary bed; its east and west neighbours may then also become corner ramps. The bag
		/// becomes a set at the end, which merges a cell found both directly and as a corner.
		/// </summary>
		void FindDownRampLocations()
		{
			var concurrentBagOfRamps = new ConcurrentBag<Location>();
			var z = Math.Min(highestTerrain + 1, size.Depth - 1);
			while (z > 1)
			{
				Parallel.For(0, size.Height, y =>
				{
					for (var x = 0; x < size.Width; x++)
					{
						var location = new Location(x, y, z);
						var east = location.East();
						var west = location.West();

						if (!terrain.ShouldBeDownRampAt(location)
							|| river.Bed.Contains(location.Below())
							|| river.TributaryBeds.Contains(location.Below()))
							continue;

						concurrentBagOfRamps.Add(location);

						// The x checks keep corner neighbours inside the map.
						if (x < size.Width - 1 && terrain.ShouldBeCornerDownRampAt(east, location, y)
							&& !river.Bed.Contains(east.Below())
							&& !river.TributaryBeds.Contains(location.Below()))
							concurrentBagOfRamps.Add(east);

						if (x > 0 && terrain.ShouldBeCornerDownRampAt(west, location, y)
							&& !river.Bed.Contains(west.Below())
							&& !river.TributaryBeds.Contains(location.Below()))
							concurrentBagOfRamps.Add(west);
					}
				});
				z--;
			}
			downRamps = new HashSet<Location>(concurrentBagOfRamps);
		}

		/// <summary>
		/// Above one past the water table, a flammable material one or two cells below makes a
		/// branched sapling that is also recorded as a tree. Otherwise two 2D noise samples at
		/// width/4 and width/12 scales are each subtracted from 1 and averaged into an ocean value.
		/// Higher values lean toward seaweed and palms, and anything not chosen becomes grass. The
		/// random age is drawn first, so the number of random draws varies with the branch taken.
		/// </summary>
		PlantState GeneratePlantAt(Location location)
		{
			Tile tile;
			var age = (byte)random.Next(0, 255);

			if (location.Z > WaterTableHeight + 1)
			{
				if (terrain.MaterialAt(location.Below().Below()).IsAny(MaterialFlags.Flammable)
					|| terrain.MaterialAt(location.Below()).IsAny(MaterialFlags.Flammable))
				{
					var flora = PlantState.MakePlant(location, ThingId.BranchedSapling, age);
					trees.Add(location, flora);
					return flora;
				}
			}

			var displacementMagnitude = Math.Max(1, size.Width / 4);
			var ocean = 1d - noise.Noise2D(location.X, location.Y, displacementMagnitude, 1d, 1d);
			var variationMagnitude = Math.Max(1, size.Width / 12);
			var localCondition = 1d - noise.Noise2D(location.X, location.Y, variationMagnitude, 1d, 1d);
			ocean = (ocean + localCondition) / 2d;
			// Above 0.55 the coastal branch is always taken. Between 0.46 and 0.55 up to three
			// draws are tried, each only if the previous one failed. For example, at 0.50 the
			// chances are 40% and then 10%, giving 46% overall.
			var seaGrass = ocean > 0.55;
			var nonConstantDeepWaterWeed = !seaGrass && (ocean > 0.52 && random.NextDouble() > 0.3
					|| ocean > 0.49 && random.NextDouble() > 0.6
					|| ocean > 0.46 && random.NextDouble() > 0.9);
			if (seaGrass || nonConstantDeepWaterWeed)
			{
				if (ocean > 0.6)
				{
					tile = VaryTerrain(location.X, location.Y, Tile.SeaWeedLarge, new Tile[]
					{
						Tile.SeaWeedShort, Tile.SeaWeedShort
					}, 3, 13);
					if (tile == Tile.SeaWeedShort)
						return PlantState.MakePlant(location, ThingId.Seaweed, age);
				}

				// The SeaWeedLarge fallback is never made into a plant here; if neither palm tile
				// is picked, the code falls through to the checks below.
				tile = VaryTerrain(location.X, location.Y, Tile.SeaWeedLarge, new Tile[]
				{
						Tile.PalmTree1, Tile.PalmTree5
				}, 10f, 2.5f);
				if (tile == Tile.PalmTree1 || tile == Tile.PalmTree5)
				{
					var tree = PlantState.MakePlant(location, ThingId.Palm, age);
					trees.Add(location, tree);
					return tree;
				}
			}

			// Any ocean value above 0.1 gets one more seaweed roll before the grass fallback.
			if (ocean > 0.1)
			{
				tile = VaryTerrain(location.X, location.Y, Tile.SeaWeedLarge, new Tile[]
				{
						Tile.SeaWeedShort, Tile.SeaWeedShort
				}, 3, 13);
				if (tile == Tile.SeaWeedShort)
					return PlantState.MakePlant(location, ThingId.Seaweed, age);
			}

			return PlantState.MakePlant(location, ThingId.Grass, age);
		}

		/// <summary>
		/// Each tree with at least one clear neighbour has a 32% chance of being re-aged to between
		/// half and all of its template's maturation age, computed in fixed point. For example, a
		/// maturation age of 100 gives 50 plus a random share of 50. The raw fixed-point value goes
		/// into AgeInDays, and because the object is shared with flora, the new age shows there
		/// too.
		/// </summary>
		void MakeSaplingsAroundCopses()
		{
			foreach (var tree in trees)
			{
				if (ClearTraversableAdjacents(tree.Key).Count > 0
					&& random.NextDouble() > 0.68)
				{
					var maxAge = (FixedPoint.FromInt(PlantTemplate.Templates[tree.Value.Material].MaturationAge) / FixedPoint.FromInt(2));
					var age = maxAge + FixedPoint.FromFloat((float)random.NextDouble() * (maxAge).FloatValue);
					tree.Value.AgeInDays = age.RawValue;
				}
			}

		}

		/// <summary>
		/// Places the four centres at a quarter and three quarters of the width and height, then
		/// lifts each one to the height map's surface z. For example, a 64 by 48 map gives x of 16
		/// or 48 and y of 12 or 36.
		/// </summary>
		Location[] FindAnimalSpawnLocations(byte[] heightMap)
		{
			const int fraction = 4;
			const int quantisedFraction = fraction - 1;
			var animalSpawnCentres = new Location[] {
				new Location(size.Width/fraction, size.Height/fraction, 0),
				new Location(size.Width/fraction*quantisedFraction, size.Height/fraction, 0),
				new Location(size.Width/fraction, size.Height/fraction*quantisedFraction, 0),
				new Location(size.Width/fraction*quantisedFraction, size.Height/fraction*quantisedFraction, 0)
			};

			for (var i = 0; i < 4; i++)
			{
				var location = animalSpawnCentres[i];
				var x = location.X + location.Y * size.Width;
				var z = heightMap[x];
				animalSpawnCentres[i] = new Location(location.X, location.Y, z);
			}

			return animalSpawnCentres;
		}

		/// <summary>
		/// Repeats rounds over the four centres until at least one elf exists. At each centre a
		/// species is picked, along with a count from -3 to 5 (the upper bound of random.Next is
		/// exclusive); a count of zero or less adds nothing. Offsets range over half the count each
		/// way, so a count of 5 gives offsets from -2 to 2. Each success raises that species'
		/// tally, which also numbers the next animal.
		/// </summary>
		void AddAnimals(Location[] animalSpawnCentres, Dictionary<Location, List<AnimalState>> fauna, Func<Location, bool> isLocationOKForAnimals)
		{
			var animalIds = new List<ThingId> { ThingId.Dwarf, ThingId.Elf };

			var created = new Dictionary<ThingId, int>();
			foreach (var animalId in animalIds)
				created.Add(animalId, 0);

			while (created[ThingId.Elf] == 0)
			{
				foreach (var spawnLocation in animalSpawnCentres)
				{
					var max = random.Next(-3, 6);
					var animalId = animalIds[random.Next(0, animalIds.Count)];

					var quartMax = max / 2;
					for (var i = 0; i < max; i++)
					{
						var x = random.Next(-quartMax, quartMax + 1);
						var y = random.Next(-quartMax, quartMax + 1);
						var loc = spawnLocation + new Location(x, y, 0);
						if (AddAnimal(animalId, created[animalId] + 1, loc, fauna, isLocationOKForAnimals))
							created[animalId]++;
					}
				}
			}
		}

		/// <summary>
		/// Walks a clockwise spiral over a box a quarter of the map on each side, whose corner sits
		/// an eighth of the width and height before the start point. At each spot it tries the
		/// start z, then one above, then one below. The callback returns true for the first cell
		/// that is traversable, unoccupied and accepted by the predicate. The spiral helper's
		/// result is returned as the success flag.
		/// </summary>
		bool AddAnimal(ThingId animalId, int number, Location startPoint, Dictionary<Location, List<AnimalState>> fauna, Func<Location, bool> isLocationOKForAnimals)
		{
			var startX = startPoint.X - (size.Width / 8);
			var startY = startPoint.Y - (size.Height / 8);
			return Fentato.Mathematics.Spiral.LoopClockwiseFromCentre(size.Width / 4, size.Height / 4, (x, y) =>
			{
				var tmpX = startX + x;
				var tmpY = startY + y;

				foreach (var z in new[] { startPoint.Z, startPoint.Z + 1, startPoint.Z - 1 })
				{
					var location = new Location(tmpX, tmpY, z);
					if (terrain.IsTraversableAt(location) && !fauna.ContainsKey(location) && isLocationOKForAnimals(location))
					{
						var animalState = AnimalState.CreateAnimal(animalId, number, location);
						fauna.Add(location, new List<AnimalState> { animalState });
						return true;
					}
				}

				return false;
			});
		}

		/// <summary>
		/// Layer heights and caverns are computed per column first, and ore veins are resolved
		/// across columns next. Every cell is written only after that, because CreateTerrainAt
		/// reads each cavern's final ore.
		/// </summary>
		void GenerateBlocks()
		{
			GenerateSolidHeights();
			AddOreInCaverns();

			for (var z = 0; z < size.Depth; z++)
			{
				for (var y = 0; y < size.Height; y++)
				{
					for (var x = 0; x < size.Width; x++)
						terrain[x + y * size.Width + z * size.Width * size.Height] = CreateTerrainAt(x, y, z);
				}
			}
		}

		/// <summary>
		/// Trees and up ramps make a cell unclear even when the terrain there is traversable.
		/// </summary>
		bool IsClearTraversableAt(Location location)
		{
			return trees.ContainsKey(location)
				? false
				: upRamps.ContainsKey(location)
				? false
				: terrain.IsTraversableAt(location);
		}

		/// <summary>
		/// For each column, finds the nearest river bed cell by scanning the whole bed from the
		/// column at water-table height, then caps the layers by that distance. Igneous rises by
		/// twice the distance, sedimentary by the distance, and soil by a third of it, each from
		/// the water table minus one; lava is not capped. For example, with the water table at 54
		/// and the river 6 away, the caps are 65, 59 and 55.
		/// </summary>
		void GenerateSolidHeights()
		{
			for (var y = 0; y < size.Height; y++)
			{
				for (var x = 0; x < size.Width; x++)
				{
					var gameboardPoint = new Location(x, y, WaterTableHeight);
					var closestRiverPoint = river.Bed.Aggregate(new Location(int.MaxValue), (closest, current)
						=> closest == new Location(int.MaxValue) || Location.EuclidDistanceSquared(gameboardPoint, current) < Location.EuclidDistanceSquared(gameboardPoint, closest) ? current : closest);
					var distanceFromRiverSquared = Location.EuclidDistance(gameboardPoint, closestRiverPoint);
					var flowRiverHeight = WaterTableHeight + distanceFromRiverSquared * 2 - 1;
					var ledgeRiverHeight = WaterTableHeight + distanceFromRiverSquared - 1;
					var mostlyOnSoilRiverHeight = WaterTableHeight + distanceFromRiverSquared / 3 - 1;

					var flattenOut = x + y * size.Width;
					var lava = LavaHeightAt(x, y);
					var igneous = Math.Min(IgneousHeightAt(x, y), flowRiverHeight);
					var sedimentary = Math.Min(SedimentaryHeightAt(x, y), ledgeRiverHeight);
					var soil = Math.Min(SoilHeightAt(x, y), mostlyOnSoilRiverHeight);
					var solidHeight = new SolidHeights((byte)lava, (byte)igneous, (byte)sedimentary, (byte)soil);
					AddCavernAt(x, y, solidHeight);
					solidHeights[flattenOut] = solidHeight;
				}
			}
		}

		/// <summary>
		/// Groups ore caverns into veins by flood fill, using only each column's first cavern. Each
		/// vein then gets one material: salt stays salt, and any other vein becomes copper with 60%
		/// chance or tin with about 33%. The remaining veins keep their existing ore. The Cavern
		/// objects are shared, so setting Ore updates solidHeights directly.
		/// </summary>
		void AddOreInCaverns()
		{
			var visited = new bool[size.Width * size.Height * size.Depth];
			var oreVeins = new List<OreVein>();
			for (var y = 0; y < size.Height; y++)
			{
				for (var x = 0; x < size.Width; x++)
				{
					var flattenOut = x + y * size.Width;
					var solidHeight = solidHeights[flattenOut];
					var cavern = solidHeight.Caverns?.FirstOrDefault();
					if (cavern == null
						|| cavern.Ore == ThingId.Void)
						continue;

					var oreVein = new OreVein(cavern.Ore);
					RecurseFloodFillOreVein(x, y, cavern.Floor, oreVein, visited);
					if (oreVein.Count > 0)
						oreVeins.Add(oreVein);
				}
			}

			foreach (var vein in oreVeins)
			{
				var mag = random.NextDouble();
				var ore = ThingId.Void;

				if (vein.Caverns.FirstOrDefault()?.Ore == ThingId.SaltBlock)
					ore = ThingId.SaltBlock;
				else if (mag < 0.6)
					ore = ThingId.CopperBlock;
				else if (mag < 0.9333)
					ore = ThingId.TinBlock;
				else
					continue;

				foreach (var cavern in vein.Caverns)
					cavern.Ore = ore;
			}
		}

		/// <summary>
		/// Visits each (i, j, z) at most once, tracked by its full 3D index. The column joins the
		/// vein when its first cavern has the same ore and z lies in [Floor, Ceiling). Its four
		/// neighbours are then tried at every height of that cavern, so neighbouring caverns join
		/// when their vertical ranges overlap. Recursion depth grows with the size of the vein.
		/// </summary>
		void RecurseFloodFillOreVein(int i, int j, int z, OreVein oreVein, bool[] visited)
		{
			if (i < 0 || i >= size.Width || j < 0 || j >= size.Height)
				return;
			var flattenOut = i + j * size.Width;
			var flattenOutZ = flattenOut + z * size.Width * size.Height;
			if (visited[flattenOutZ])
				return;

			visited[flattenOutZ] = true;
			var cavern = solidHeights[flattenOut].Caverns?.FirstOrDefault();
			if (cavern == null
				|| cavern.Ore != oreVein.Ore
				|| z < cavern.Floor
				|| z >= cavern.Ceiling)
				return;

			oreVein.Add(cavern);

			for (var tall = cavern.Floor; tall < cavern.Ceiling; tall++)
			{
				RecurseFloodFillOreVein(i - 1, j, tall, oreVein, visited);
				RecurseFloodFillOreVein(i + 1, j, tall, oreVein, visited);
				RecurseFloodFillOreVein(i, j - 1, tall, oreVein, visited);
				RecurseFloodFillOreVein(i, j + 1, tall, oreVein, visited);
			}
		}

		/// <summary>
		/// A salt cavern rules out the others. Otherwise a shallow ore cavern is tried, then a deep
		/// one placed at least two below the first cavern already on the column.
		/// </summary>
		void AddCavernAt(int x, int y, SolidHeights solidHeight)
		{
			if (AddSaltCavernAt(x, y, solidHeight))
				return;

			AddTinOrCopperCavernAt(x, y, solidHeight);
			AddDeepTinOrCopperCavernAt(x, y, solidHeight);
		}

		/// <summary>
		/// Multiplies two noise samples at wide and narrow scales, offset by three map sizes, and
		/// proceeds only above 0.38. The excess is rescaled into a shift that lowers the floor six
		/// times as much as the ceiling, measured from one above the column's top layer. Under the
		/// river bed, that start is kept at most two below the water table. For example, a shape of
		/// 0.69 gives a shift of 0.5, so a top of 60 gives floor 58 and ceiling 60.
		/// </summary>
		bool AddSaltCavernAt(int x, int y, SolidHeights solidHeight)
		{
			var horizontal = (double)size.Width / 11.0;
			var vertical = (double)size.Width / 48.0;
			var offX = x + size.Width * 3;
			var offY = y + size.Height * 3;
			var saltCavernShape = noise.Noise2D(offX, offY, horizontal, 1, 1);
			saltCavernShape *= noise.Noise2D(offX, offY, vertical, 1, 1);
			var saltCavernWeighting = 0.38;
			if (saltCavernShape <= saltCavernWeighting)
				return false;

			var caveFloorZ = solidHeight.Max() + 1;
			var riverPoint = new Location(x, y, WaterTableHeight);
			if (caveFloorZ >= WaterTableHeight && river.Bed.Contains(riverPoint))
				caveFloorZ = Math.Min(caveFloorZ, WaterTableHeight - 2);

			var shift = (saltCavernShape - saltCavernWeighting) * 1 / (1 - saltCavernWeighting);
			var floor = (int)(caveFloorZ - 6 * shift);
			var ceiling = (int)(caveFloorZ - 1 * shift);
			if (ceiling >= floor)
			{
				AddCavern(x, y, floor, ceiling, solidHeight, ThingId.SaltBlock);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Uses the same scheme with threshold 0.18 and an offset of one map size. The floor drops
		/// five times as much as the ceiling below the column's top layer, which is capped at the
		/// water table under the river bed. For example, a shift of 0.5 with a top of 60 gives
		/// floor 57 and ceiling 59. The generic Ore value is settled into copper or tin by
		/// AddOreInCaverns.
		/// </summary>
		void AddTinOrCopperCavernAt(int x, int y, SolidHeights solidHeight)
		{
			var horizontal = (double)size.Width / 11.0;
			var vertical = (double)size.Width / 42.0;
			var offX = x + size.Width;
			var offY = y + size.Height;
			var cavernShape = noise.Noise2D(offX, offY, horizontal, 1, 1);
			cavernShape *= noise.Noise2D(offX, offY, vertical, 1, 1);
			var cavernWeighting = 0.18;
			if (cavernShape <= cavernWeighting)
				return;

			int caveFloorZ = solidHeight.Max();
			var riverPoint = new Location(x, y, WaterTableHeight);
			if (caveFloorZ > WaterTableHeight && river.Bed.Contains(riverPoint))
				caveFloorZ = Math.Min(caveFloorZ, WaterTableHeight);

			var shift = (cavernShape - cavernWeighting) * 1 / (1 - cavernWeighting);
			var floor = (int)(caveFloorZ - 5 * shift);
			var ceiling = (int)(caveFloorZ - 1 * shift);
			if (ceiling > floor)
				AddCavern(x, y, floor, ceiling, solidHeight, ThingId.Ore);
		}

		/// <summary>
		/// Limits the cavern to a window from eight below to two below the column's top layer. The
		/// window also stays two under any existing cavern's floor and two above lava, and the
		/// cavern is skipped if the window is empty. With a shape above 0.1, the cavern is cut down
		/// from the window's ceiling, and its floor is kept inside the window and no higher than
		/// Depth - 3.
		/// </summary>
		void AddDeepTinOrCopperCavernAt(int x, int y, SolidHeights solidHeight)
		{
			var ceiling = solidHeight.Max() - 2;
			var floor = ceiling - 8;
			if (solidHeight.Caverns != null)
				ceiling = Math.Min(ceiling, solidHeight.Caverns.First().Floor - 2);
			if (floor <= solidHeight.lava + 1)
				floor = solidHeight.lava + 2;
			if (floor >= ceiling)
				return;

			var horizontal = (double)size.Width / 9.0;
			var vertical = (double)size.Width / 44.0;
			var offX = x + size.Width * 3;
			var offY = y + size.Height * 3;
			var cavernShape = noise.Noise2D(offX, offY, horizontal, 1, 1.1);
			cavernShape *= noise.Noise2D(offX, offY, vertical, 1, 1.2);
			var cavernWeighting = 0.1;
			if (cavernShape <= cavernWeighting)
				return;

			var caveFloorZ = ceiling;
			var riverPoint = new Location(x, y, WaterTableHeight - 6);
			if (caveFloorZ > WaterTableHeight - 6 && river.Bed.Contains(riverPoint))
				caveFloorZ = Math.Min(caveFloorZ, WaterTableHeight - 6);

			var shift = (cavernShape - cavernWeighting) * 1 / (1 - cavernWeighting);
			var shiftedFloor = (int)(caveFloorZ - 5 * shift);
			var shiftedCeiling = (int)(caveFloorZ - 1 * shift);
			shiftedFloor = Math.Max(shiftedFloor, floor);
			shiftedFloor = Math.Min(size.Depth - 3, shiftedFloor);
			if (shiftedCeiling > shiftedFloor)
				AddCavern(x, y, shiftedFloor, shiftedCeiling, solidHeight, ThingId.Ore);
		}

		void AddDeepCavernAt(int x, int y, SolidHeights solidHeight)
		{
			var ceiling = solidHeight.Max() - 2;
			var floor = ceiling - 8;
			if (solidHeight.Caverns != null)
				ceiling = Math.Min(ceiling, solidHeight.Caverns.First().Floor - 2);
			if (floor <= solidHeight.lava + 1)
				floor = solidHeight.lava + 2;
			if (floor >= ceiling)
				return;

			var horizontalInit = (double)size.Width / 5.0;
			var verticalInit = (double)size.Width / 48.0;

			var offX = x + size.Width * 2;
			var offY = y + size.Height * 2;
			var dryness = 32d * depthScale;
			var ground = noise.Noise2D(offX, offY, horizontalInit, 1, 1.8);
			ground *= noise.Noise2D(offX, offY, horizontalInit, dryness, 1.65);
			ground += noise.Noise2D(offX, offY, verticalInit, 2, 2);
			ground += WaterTableHeight - 5;
			ground = Math.Min(size.Depth - 3, ground);
			var ceilingValue = (int)Math.Round(ground);
			if (ceilingValue < floor || ceilingValue >= ceiling)
				return;

			offX += size.Width;
			offY += size.Height;
			verticalInit = (double)size.Width / 54.0;
			dryness = 20d * depthScale;
			var floorGround = noise.Noise2D(offX, offY, horizontalInit, 1, 1.8);
			floorGround *= noise.Noise2D(offX, offY, horizontalInit, dryness, 1.65);
			floorGround += noise.Noise2D(offX, offY, verticalInit, 2, 2);
			floorGround += WaterTableHeight - 5;

			floorGround -= 2;
			floorGround = Math.Max(floorGround, floor);
			floorGround = Math.Min(size.Depth - 3, floorGround);
			var floorValue = (int)Math.Round(floorGround);
			if (ceilingValue <= floorValue)
				return;

			AddCavern(x, y, floorValue, ceilingValue, solidHeight, ThingId.Void);
		}

		/// <summary>
		/// For non-salt caverns, every cell from the floor up to the lower of the ceiling and the
		/// column's top layer is recorded as hidden, so salt caverns never add hidden cells.
		/// </summary>
		void AddCavern(int x, int y, int floor, int ceiling, SolidHeights solidHeight, ThingId oreOrNot)
		{
			var cavern = new Cavern((byte)floor, (byte)ceiling, oreOrNot);
			solidHeight.AddCavern(cavern);

			if (oreOrNot == ThingId.SaltBlock)
				return;

			var ammended = floor;
			var solidHeightMin = (int)solidHeight.Max();
			var hiddenCeiling = Math.Min(ceiling, solidHeightMin);
			for (var z = ammended; z < hiddenCeiling; z++)
			{
				var location = new Location(x, y, z);
				hiddenLocations.Add(location);
			}
		}

		/// <summary>
		/// Picks a solid flag (128) or open (0) and a material for one cell. Within the layers the
		/// cell is solid, taking the first layer, checked from lava upward, whose top is at or
		/// above z. A soil cell has an 18% chance to become rich soil if it lies within 4 of the
		/// river bed, which is found by scanning the whole bed.
		/// </summary>
		byte CreateTerrainAt(int x, int y, int z)
		{
			var typeId = (byte)0;
			var oreOrNot = ThingId.Void;
			var solidHeight = solidHeights[x + y * size.Width];
			if (z <= solidHeight.lava)
			{
				typeId = 128;
				oreOrNot = ThingId.LavaBlock;
			}
			else if (z <= solidHeight.igneous)
			{
				typeId = 128;
				oreOrNot = ThingId.IgneousBlock;
			}
			else if (z <= solidHeight.sedimentary)
			{
				typeId = 128;
				oreOrNot = ThingId.SedimentaryBlock;
			}
			else if (z <= solidHeight.soil)
			{
				typeId = 128;
				oreOrNot = ThingId.SoilBlock;

				if (random.NextDouble() < 0.18)
				{
					var location = new Location(x, y, z);
					var closestRiverPoint = river.Bed.Aggregate(new Location(int.MaxValue), (closest, current)
					=> closest == new Location(int.MaxValue) || Location.EuclidDistanceSquared(location, current) < Location.EuclidDistanceSquared(location, closest) ? current : closest);
					var distanceFromRiver = Location.EuclidDistance(location, closestRiverPoint);
					if (distanceFromRiver <= 4)
						oreOrNot = ThingId.RichSoilBlock;
				}
			}
			else if (z > 0)
			{
				var aboveZ = z - 1;
				if (aboveZ <= solidHeight.lava)
				{
					typeId = 0;
					oreOrNot = ThingId.LavaBlock;
				}
				else if (aboveZ <= solidHeight.igneous)
				{
					typeId = 0;
					oreOrNot = ThingId.IgneousBlock;
				}
				else if (aboveZ <= solidHeight.sedimentary)
				{
					typeId = 0;
					oreOrNot = ThingId.SedimentaryBlock;
				}
				else if (aboveZ <= solidHeight.soil)
				{
					typeId = 0;
					oreOrNot = ThingId.SoilBlock;
				}
			}

			// Measured before caverns are applied below, so a cell later opened by a cavern may
			// still raise this value.
			if (LandConstants.IsSolid(typeId) && z > highestTerrain)
				highestTerrain = z;

			// Salt caverns make every cell from Floor to Ceiling inclusive salt, keeping it solid
			// unless it was already open. Other caverns cover Floor - 1 up to below Ceiling, and
			// cells at Floor and above are opened. For Void and generic-ore caverns, only the
			// floor keeps its material and the loop stops there. For other ores, the cell under
			// the floor becomes solid ore and the floor is open and tagged with that ore.
			if (solidHeight.Caverns != null)
			{
				foreach (var cavern in solidHeight.Caverns)
				{
					if (cavern.Ore == ThingId.SaltBlock)
					{
						if (z >= cavern.Floor && z <= cavern.Ceiling)
						{
							oreOrNot = cavern.Ore;
							if (typeId != 0)
								typeId = 128;
						}
					}
					else if (z >= cavern.Floor - 1 && z < cavern.Ceiling)
					{
						if (z >= cavern.Floor)
						{
							typeId = z == cavern.Floor ? (byte)0 : (byte)0;
							oreOrNot = z == cavern.Floor ? oreOrNot : ThingId.Void;
						}

						if (cavern.Ore == ThingId.Void || cavern.Ore == ThingId.Ore)
							break;
						if (z == cavern.Floor - 1)
						{
							typeId = 128;
							oreOrNot = cavern.Ore;
							break;
						}
						else if (z != cavern.Floor)
						{
							break;
						}
						typeId = 0;
						oreOrNot = cavern.Ore;
						break;
					}
				}
			}

			// Merges the solid flag and the material into the single byte stored per cell.
			return LandConstants.Combine(typeId, oreOrNot);
		}

		/// <summary>
		/// The lowest layer: one noise sample lifted by 2, with depthScale in its fourth argument
		/// and a feature scale that does not depend on map width.
		/// </summary>
		double LavaHeightAt(int x, int y)
		{
			var dryness = 15d * depthScale;
			var ground = noise.Noise2D(x, y, 100d, dryness, 1) + 2;
			return ground;
		}

		/// <summary>
		/// The product of two broad samples, the second weighted by depth, plus a finer width/29
		/// sample. The result sits about six below the water table and is capped at Depth - 3.
		/// </summary>
		double IgneousHeightAt(int x, int y)
		{
			var horizontal = (double)size.Width / 4.0;
			var vertical = (double)size.Width / 29.0;
			var dryness = 34d * depthScale;
			var ground = noise.Noise2D(x, y, horizontal, 1, 1.8);
			ground *= noise.Noise2D(x, y, horizontal, dryness, 1.65);
			ground += noise.Noise2D(x, y, vertical, 2, 2);
			ground += WaterTableHeight - 6;
			ground = Math.Min(size.Depth - 3, ground);
			return ground;
		}

		/// <summary>
		/// Same pattern as igneous, but with a finer width/14 detail sample, about three below the
		/// water table, and capped at Depth - 5.
		/// </summary>
		double SedimentaryHeightAt(int x, int y)
		{
			var horizontal = (double)size.Width / 4.0;
			var vertical = (double)size.Width / 14.0;
			var dryness = 37d * depthScale;
			var ground = noise.Noise2D(x, y, horizontal, 1, 1.6);
			ground *= noise.Noise2D(x, y, horizontal, dryness, 1.325);
			ground += noise.Noise2D(x, y, vertical, 1.8, 1.2);
			ground += WaterTableHeight - 3;
			ground = Math.Min(size.Depth - 5, ground);
			return ground;
		}

		/// <summary>
		/// Two broad samples around the water table with no cap here; GenerateSolidHeights caps it
		/// near the river.
		/// </summary>
		double SoilHeightAt(int x, int y)
		{
			var horizontal = (double)size.Width / 4.0;
			var dryness = 40d * depthScale;
			var ground = noise.Noise2D(x, y, horizontal, 1, 1.4);
			ground *= noise.Noise2D(x, y, horizontal, dryness, 1);
			ground += WaterTableHeight;
			return ground;
		}

		/// <summary>
		/// Samples 2D noise and uses its integer part as an index into variations when it is below
		/// their count, otherwise returning the fallback. Repeating a tile means any noise in [0,
		/// 2) selects short seaweed in the two-entry seaweed calls.
		/// </summary>
		Tile VaryTerrain(int x, int y, Tile fallback, Tile[] variations, float variance = 6f, float mag = 20f)
		{
			var height = noise.Noise2D(x, y, variance, mag, 1);
			if (height < variations.Length)
				return variations[((int)height)];
			return fallback;
		}

		/// <summary>
		/// True only for exactly zero water; used to filter animal placement.
		/// </summary>
		bool IsWaterlessAt(Location location)
		{
			return water.AmountAt(location) == 0;
		}

		/// <summary>
		/// One vertical gap in a column, with Floor and Ceiling given as z values. Ore stays
		/// writable so AddOreInCaverns can settle a whole vein's material after the caverns exist.
		/// </summary>
		class Cavern
		{
			internal readonly byte Floor;
			internal readonly byte Ceiling;
			internal ThingId Ore;

			public Cavern(byte floor, byte ceiling) : this(floor, ceiling, ThingId.Void) { }

			public Cavern(byte floor, byte ceiling, ThingId ore)
			{
				Floor = floor;
				Ceiling = ceiling;
				Ore = ore;
			}
		}

		/// <summary>
		/// Caverns reached by one flood fill that started from a cavern with this ore.
		/// </summary>
		class OreVein
		{
			internal readonly ThingId Ore;

			internal int Count { get { return Caverns.Count; } }
			internal readonly List<Cavern> Caverns = new List<Cavern>();

			internal OreVein(ThingId ore)
			{
				Ore = ore;
			}

			internal void Add(Cavern cavern)
			{
				Caverns.Add(cavern);
			}
		}

		/// <summary>
		/// The top z of each layer in one column, plus the caverns cut into it. The caverns list
		/// stays null until the first AddCavern, which is why readers check for null.
		/// </summary>
		class SolidHeights
		{
			internal readonly byte lava;
			internal readonly byte igneous;
			internal readonly byte sedimentary;
			internal readonly byte soil;

			internal List<Cavern> caverns;

			internal IReadOnlyCollection<Cavern> Caverns { get { return caverns; } }

			/// <summary>
			/// Shares the source's caverns list rather than duplicating it, so caverns added
			/// through either object appear in both.
			/// </summary>
			public SolidHeights(SolidHeights copy)
			{

				var lava = copy.lava;
				var igneous = copy.igneous;
				var sedimentary = copy.sedimentary;
				var soil = copy.soil;
				var caverns = copy.caverns;

				this.lava = lava;
				this.igneous = igneous;
				this.sedimentary = sedimentary;
				this.soil = soil;
				this.caverns = caverns;
			}

			public SolidHeights(byte lava, byte igneous, byte sedimentary, byte soil)
			{
				var lavaInit = lava;
				var igneousInit = igneous;
				var sedimentaryInit = sedimentary;
				var soilInit = soil;

				this.lava = lavaInit;
				this.igneous = igneousInit;
				this.sedimentary = sedimentaryInit;
				this.soil = soilInit;
				caverns = null;
			}

			public void AddCavern(Cavern cavern)
			{
				if (caverns == null)
					caverns = new List<Cavern>();
				caverns.Add(cavern);
			}

			public byte Min() { return Math.Min(lava, Math.Min(igneous, Math.Min(sedimentary, soil))); }
			/// <summary>
			/// The column's highest layer top, used as the reference for cavern placement and
			/// hidden cells.
			/// </summary>
			public byte Max() { return Math.Max(lava, Math.Max(igneous, Math.Max(sedimentary, soil))); }
		}
	}
}
