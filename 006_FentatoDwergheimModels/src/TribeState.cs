namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;
    using System.Linq;

    using ProtoBuf;

    /// <summary>
    /// A tribe: its members, pets, flags and the state of its scripts.
    /// </summary>
    [ProtoContract]
    public class TribeState
    {
        [ProtoMember(1)]
        public string Name { get; set; }
        [ProtoMember(2)]
        public string LeaderName { get; set; }
        [ProtoMember(3)]
        public string OwnerIdentity { get; set; }
        [ProtoMember(4)]
        public List<AgentState> Members { get; } = new List<AgentState>();
        [ProtoMember(5)]
        public List<AnimalState> Pets { get; } = new List<AnimalState>();
        [ProtoMember(6)]
        public List<string> Flags { get; } = new List<string>();
        [ProtoMember(7)]
        public List<ScriptState> ScriptStates { get; } = new List<ScriptState>();
        [ProtoMember(8)]
        public int LastWorldInitialSeed { get; set; }
        [ProtoMember(9)]
        public ulong LastWorldChecksumWithoutAgents { get; set; }

        /// <summary>
        /// True while one of the tribe's scripts has not finished.
        /// </summary>
        public bool HasStoryInProgress() => ScriptStates.Any(script => !script.IsComplete);
    }
}
