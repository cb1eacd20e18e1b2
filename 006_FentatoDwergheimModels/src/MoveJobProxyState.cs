/*
 * Serialized form of a move job proxy: its job group index, a location, the agent's unique id and
 * a priority.
 */
namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    [ProtoContract]
    public class MoveJobProxyState
    {
        [ProtoMember(1)]
        public int JobGroupIndex { get; set; }
        [ProtoMember(2)]
        public ProtoLocation Location { get; set; }
        [ProtoMember(3)]
        public string AgentUniqueId { get; set; }
        [ProtoMember(4)]
        public int Priority { get; set; }
    }
}
