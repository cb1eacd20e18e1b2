/*
 * A protobuf record of a job group: the tribe and tool it belongs to, its provisions, and the
 * thing ids older saves held in place of provisions.
 */
namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;

    using ProtoBuf;

    [ProtoContract]
    public class JobGroupState
    {
        [ProtoMember(1)]
        public string TribeId { get; set; }
        [ProtoMember(2)]
        public UserToolId ToolId { get; set; }
        /// <summary>
        /// Starts empty and has no setter, so it is never null.
        /// </summary>
        [ProtoMember(3)]
        public List<Provision> Provisions { get; } = new List<Provision>();
        /// <summary>
        /// Saves before Provisions held materials here.
        /// </summary>
        [ProtoMember(4)]
        public List<ThingId> LegacyDetails { get; } = new List<ThingId>();
    }
}
