/*
 * Pairs a DwergDateState with an integer Time, as protobuf fields 1 and 2.
 */
namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    [ProtoContract]
    public class DwergDateTimeState
    {
        [ProtoMember(1)]
        public DwergDateState Date { get; set; }
        [ProtoMember(2)]
        public int Time { get; set; }
    }
}
