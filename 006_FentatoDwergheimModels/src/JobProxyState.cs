/*
 * A protobuf record of one job proxy: two job group indices, a priority and a location.
 */
namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    [ProtoContract]
    public class JobProxyState
    {
        [ProtoMember(1)]
        public int JobGroupIndex { get; set; }
        [ProtoMember(2)]
        public int ChainedJobGroupIndex { get; set; }
        [ProtoMember(3)]
        public int Priority { get; set; }
        [ProtoMember(4)]
        public ProtoLocation Location { get; set; }
    }
}
