/*
 * Protobuf record of one script's progress. It holds the script's name and peer, whether it is
 * complete, its own state as a JSON string, and the conditions it waits on, such as jobs done with
 * a tool, a move, a duration, a mark, a death or a command. It also keeps the agents and fauna the
 * script spawned, tribeless agents, and its finder and user-waiting-frame states. Members 10, 26
 * and 27 stay in the contract beside the fields that replaced them.
 */
namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;

    using ProtoBuf;

    /// <summary>
    /// A running or finished script of a tribe.
    /// </summary>
    [ProtoContract]
    public class ScriptState
    {
        /// <summary>
        /// The ProtoMember numbers identify each field in stored data. Changing or reusing one
        /// makes existing saves read into the wrong member.
        /// </summary>
        [ProtoMember(1)]
        public string Name { get; set; }
        [ProtoMember(2)]
        public string PeerId { get; set; }
        [ProtoMember(3)]
        public bool IsComplete { get; set; }
        /// <summary>
        /// Held as a JSON string, so the protobuf contract does not need to know the shape of the
        /// script's own state.
        /// </summary>
        [ProtoMember(4)]
        public string StateJson { get; set; }
        [ProtoMember(5)]
        public string PresentedText { get; set; }
        [ProtoMember(6)]
        public ToolBuilding WaitingForJobCompletedTool { get; set; }
        [ProtoMember(7)]
        public int WaitingForJobCompletedCount { get; set; }
        [ProtoMember(8)]
        public ToolBuilding WaitingForJobProxyTool { get; set; }
        [ProtoMember(9)]
        public int WaitingForJobProxyCount { get; set; }
        /// <summary>
        /// Saves before WaitingForMove held only its place here.
        /// </summary>
        [ProtoMember(10)]
        public ProtoLocation WaitingForMoveLocation { get; set; }
        /// <summary>
        /// Member 10 stays next to this one, so data written with only a location can still be
        /// read.
        /// </summary>
        [ProtoMember(11)]
        public WaitingForMoveState WaitingForMove { get; set; }
        [ProtoMember(12)]
        public int WaitingForDuration { get; set; }
        [ProtoMember(13)]
        public string ReplacementMusic { get; set; }
        [ProtoMember(14)]
        public bool IsWaitingForMarkCompleted { get; set; }
        [ProtoMember(15)]
        public string TaskMark { get; set; }
        [ProtoMember(16)]
        public string TaskDescription { get; set; }
        [ProtoMember(17)]
        public string WaitingForDeathId { get; set; }
        [ProtoMember(18)]
        public JobCommand WaitingForCommand { get; set; }
        [ProtoMember(19)]
        public int MaxDurationForNextCommand { get; set; }
        [ProtoMember(20)]
        public ProtoLocation LastAwaitedLocation { get; set; }
        /// <summary>
        /// These lists are get-only with initializers, so protobuf-net adds the read entries to the
        /// existing list. They are not null after construction.
        /// </summary>
        [ProtoMember(21)]
        public List<ScriptedSpawnState> AgentSpawns { get; } = new List<ScriptedSpawnState>();
        [ProtoMember(22)]
        public List<string> FaunaSpawns { get; } = new List<string>();
        [ProtoMember(23)]
        public List<AgentState> TribelessSpawnedAgents { get; } = new List<AgentState>();
        [ProtoMember(24)]
        public FinderState FinderState { get; set; }
        [ProtoMember(25)]
        public UserWaitingFrameState UserWaitingFrameState { get; set; }
        /// <summary>
        /// Saves before WaitingForJobCompletedTool held the tool id here.
        /// </summary>
        [ProtoMember(26)]
        public UserToolId LegacyWaitingForJobCompletedToolId { get; set; }
        /// <summary>
        /// Saves before WaitingForJobProxyTool held the tool id here.
        /// </summary>
        [ProtoMember(27)]
        public UserToolId LegacyWaitingForJobProxyToolId { get; set; }
    }
}
