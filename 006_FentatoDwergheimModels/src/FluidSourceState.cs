/*
 * A protobuf record of one fluid source: its location and a byte rate.
 */
namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    [ProtoContract]
    public class FluidSourceState
    {
        [ProtoMember(1)]
        public ProtoLocation Location { get; set; }
        [ProtoMember(2)]
        public byte Rate { get; set; }
    }
}
