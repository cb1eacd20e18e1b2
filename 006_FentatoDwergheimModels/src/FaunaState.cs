/*
 * Holds the animal states and a checksum value in one protobuf message; the animal list starts
 * empty.
 */
namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;

    using ProtoBuf;

    [ProtoContract]
    public class FaunaState
    {
        [ProtoMember(1)]
        public List<AnimalState> Animals { get; } = new List<AnimalState>();
        [ProtoMember(2)]
        public ulong Checksum { get; set; }
    }
}
