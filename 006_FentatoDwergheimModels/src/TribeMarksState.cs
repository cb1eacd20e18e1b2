namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;

    using ProtoBuf;

    /// <summary>
    /// The places a tribe has marked with one tool, and the command they stand for.
    /// </summary>
    [ProtoContract]
    public class TribeMarksState
    {
        [ProtoMember(1)]
        public string TribeId { get; set; }
        [ProtoMember(2)]
        public ToolBuilding Tool { get; set; }
        [ProtoMember(3)]
        public string Name { get; set; }
        [ProtoMember(4)]
        public ProtoLocation EntryPoint { get; set; }
        [ProtoMember(5)]
        public JobCommandId JobCommandId { get; set; }
        [ProtoMember(6)]
        public List<ProtoLocation> Locations { get; } = new List<ProtoLocation>();
        [ProtoMember(7)]
        public List<Provision> CommandProvisions { get; } = new List<Provision>();
        /// <summary>
        /// Saves before CommandProvisions held materials here.
        /// </summary>
        [ProtoMember(8)]
        public List<ThingId> LegacyCommandDetails { get; } = new List<ThingId>();
        /// <summary>
        /// Saves before Tool held the tool id here.
        /// </summary>
        [ProtoMember(9)]
        public UserToolId LegacyToolId { get; set; }
    }
}
