namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;

    using ProtoBuf;

    /// <summary>
    /// The story of one agent: what happened to it between StartOfStory and Now.
    /// </summary>
    [ProtoContract]
    public class StoryState
    {
        [ProtoMember(1)]
        public ThingId AgentId { get; set; }
        [ProtoMember(2)]
        public DwergDateTimeState StartOfStory { get; set; }
        [ProtoMember(3)]
        public DwergDateTimeState Now { get; set; }
        [ProtoMember(4)]
        public List<StoryEventState> Events { get; } = new List<StoryEventState>();

        /// <summary>
        /// A story with no events yet, starting and ending at the first moment.
        /// </summary>
        public static StoryState Empty(ThingId agentId)
        {
            return new StoryState
            {
                AgentId = agentId,
                StartOfStory = new DwergDateTimeState { Date = DwergDateState.Zero },
                Now = new DwergDateTimeState { Date = DwergDateState.Zero }
            };
        }
    }
}
