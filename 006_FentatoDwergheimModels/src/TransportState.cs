/*
 * Protobuf record of a world's vehicles and a stored checksum; the vehicle list starts empty and
 * is filled in place.
 */
namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;

    using ProtoBuf;

    /// <summary>
    /// The vehicles in a world.
    /// </summary>
    [ProtoContract]
    public class TransportState
    {
        [ProtoMember(1)]
        public List<VehicleState> Vehicles { get; } = new List<VehicleState>();
        [ProtoMember(2)]
        public ulong Checksum { get; set; }
    }
}
