/*
 * Interface for fluid kept per Location: sources, edge blockages and contiguous bodies go in with
 * byte rates or depths, solids are read from a TerrainFlagging world, and Update takes a
 * FixedPoint step plus a tickRandom byte; other members report checksum, state and view models.
 */
namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;

    using Fentato.MathExtensions;

    public interface Flowing
    {
        ulong Checksum { get; }
        void AddSource(Location terrainLocation, byte rate);
        void AddEdgeBlockage(Location terrainLocation, byte rate);
        void AddContiguousFluid(HashSet<Location> terrainLocations, byte fluidDepth);
        byte AmountAt(Location location);
        FluidChanges EndUpdate();
        void UpdateSolids(IEnumerable<Location> changes, TerrainFlagging world);
        ulong CalculateChecksum();
        InformationItem CollateInformation(Location from);
        ViewModelPart CreateViewModelForDepth(byte waterDepth);
        void InitialiseSolids(TerrainFlagging world);
        void Generate();
        FluidState State();
        void Update(FixedPoint deltaSeconds, byte tickRandom);
    }
}
