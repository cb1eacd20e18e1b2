/*
 * Gathers the saved parts of a world into one protobuf-net message: its name, three seeds, its
 * clock, and one state object for each subsystem, from land and water to agents and warfare. Saved
 * data is keyed on the ProtoMember numbers, so members may be renamed or reordered, but a number
 * must never be changed or reused.
 */
namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;

    using ProtoBuf;

    /// <summary>
    /// Everything in a world apart from its tribes.
    /// </summary>
    [ProtoContract]
    public class WorldState
    {
        [ProtoMember(1)]
        public string Name { get; set; }
        [ProtoMember(2)]
        public int Seed { get; set; }
        [ProtoMember(3)]
        public int InitialSeed { get; set; }
        [ProtoMember(4)]
        public int TerrainSeed { get; set; }
        [ProtoMember(5)]
        public DwergDateTimeState Time { get; set; }
        [ProtoMember(6)]
        public LandState Land { get; set; }
        [ProtoMember(7)]
        public FloraState Flora { get; set; }
        [ProtoMember(8)]
        public FaunaState Fauna { get; set; }
        [ProtoMember(9)]
        public BuildingsState Buildings { get; set; }
        [ProtoMember(10)]
        public ItemsState Items { get; set; }
        /// <summary>
        /// This list is get-only and created empty, so loading adds to it. A world saved with no
        /// stockpiles comes back with an empty list, not null.
        /// </summary>
        [ProtoMember(11)]
        public List<StockpileState> Stockpiles { get; } = new List<StockpileState>();
        [ProtoMember(12)]
        public AgentsState Agents { get; set; }
        [ProtoMember(13)]
        public FluidState Water { get; set; }
        [ProtoMember(14)]
        public TransportState Transport { get; set; }
        [ProtoMember(15)]
        public SpawnerState Spawner { get; set; }
        [ProtoMember(16)]
        public List<ProtoLocation> HiddenLocations { get; } = new List<ProtoLocation>();
        [ProtoMember(17)]
        public JobProviderState JobProvider { get; set; }
        [ProtoMember(18)]
        public MarkedState Marks { get; set; }
        [ProtoMember(19)]
        public WarfareState Warfare { get; set; }
    }
}
