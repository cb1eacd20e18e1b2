/*
 * A protobuf snapshot of one named fluid: its size and checksum, then lists of sources, edge
 * blockages, evaporations, pools and per-cell states.
 */
namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;

    using ProtoBuf;

    [ProtoContract]
    public class FluidState
    {
        [ProtoMember(1)]
        public string Name { get; set; }
        [ProtoMember(2)]
        public ProtoSize Size { get; set; }
        [ProtoMember(3)]
        public ulong Checksum { get; set; }
        /// <summary>
        /// Each list is made when the state is built and has no setter, so it is never null, only
        /// empty.
        /// </summary>
        [ProtoMember(4)]
        public List<FluidSourceState> Sources { get; } = new List<FluidSourceState>();
        /// <summary>
        /// Edge blockages reuse the source record: a location with a byte.
        /// </summary>
        [ProtoMember(5)]
        public List<FluidSourceState> EdgeBlockages { get; } = new List<FluidSourceState>();
        [ProtoMember(6)]
        public List<EvaporatingFluidState> Evaporations { get; } = new List<EvaporatingFluidState>();
        [ProtoMember(7)]
        public List<ProtoLocation> Pools { get; } = new List<ProtoLocation>();
        [ProtoMember(8)]
        public List<FluidCellState> CellStates { get; } = new List<FluidCellState>();
    }
}
