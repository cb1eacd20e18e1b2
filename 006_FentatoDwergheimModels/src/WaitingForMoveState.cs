/*
 * Protobuf record of a script waiting on a move: the script id, a type string, a location and a
 * destination script identifier.
 */
namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    [ProtoContract]
    public class WaitingForMoveState
    {
        [ProtoMember(1)]
        public string ScriptId { get; set; }
        [ProtoMember(2)]
        public string Type { get; set; }
        [ProtoMember(3)]
        public ProtoLocation Location { get; set; }
        [ProtoMember(4)]
        public string DestinationScriptIdentifier { get; set; }
    }
}
