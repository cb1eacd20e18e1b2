/*
 * Interface for world generation that, by extending FluidGenerating, also adds water. Generate
 * from a seed returns a WorldState; the other overloads take a terrain array or per-Location
 * dictionaries and return nothing, the fauna one also getting a height map and a location test.
 */
namespace Fentato.Dwergheim.Models
{
    using System;
    using System.Collections.Generic;

    public interface TerrainGenerating : FluidGenerating
    {
        int WaterTableHeight { get; }
        Size Size { get; }
        WorldState Generate(int worldSeed);
        void Generate(byte[] terrain);
        void Generate(Dictionary<Location, PlantState> flora);
        void Generate(Dictionary<Location, List<AnimalState>> fauna, byte[] heightMap, Func<Location, bool> isLocationOKForAnimals);
        void Generate(Dictionary<Location, BuildingState> buildings);
        void Generate(Dictionary<Location, List<ItemState>> items);
        void GenerateHiddenLocations(HashSet<Location> hiddenLocations);
    }
}
