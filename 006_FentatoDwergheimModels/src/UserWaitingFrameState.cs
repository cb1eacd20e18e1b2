/*
 * Protobuf record of a waiting frame: an instant flag and a list of string arguments that starts
 * empty.
 */
namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;

    using ProtoBuf;

    [ProtoContract]
    public class UserWaitingFrameState
    {
        [ProtoMember(1)]
        public bool IsInstant { get; set; }
        [ProtoMember(2)]
        public List<string> Arguments { get; } = new List<string>();
    }
}
