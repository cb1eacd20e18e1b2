/*
 * Pairs a location with an integer lifetime, serialized as protobuf fields 1 and 2.
 */
namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    [ProtoContract]
    public class EvaporatingFluidState
    {
        [ProtoMember(1)]
        public ProtoLocation Location { get; set; }
        [ProtoMember(2)]
        public int Lifetime { get; set; }
    }
}
