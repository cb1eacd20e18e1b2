/*
 * Holds the plant states and a checksum value in one protobuf message; the plant list starts
 * empty.
 */
namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;

    using ProtoBuf;

    [ProtoContract]
    public class FloraState
    {
        [ProtoMember(1)]
        public List<PlantState> Plants { get; } = new List<PlantState>();
        [ProtoMember(2)]
        public ulong Checksum { get; set; }
    }
}
