namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;

    using ProtoBuf;

    [ProtoContract]
    public class AgentState
    {
        [ProtoMember(1)]
        public EntityState EntityState { get; set; }
        [ProtoMember(2)]
        public string UniqueId { get; set; }
        [ProtoMember(3)]
        public string TribeId { get; set; }
        [ProtoMember(4)]
        public Gender Gender { get; set; }
        /// <summary>
        /// From version 1 the equip flags of the items are valid as saved.
        /// </summary>
        [ProtoMember(5)]
        public int Version { get; set; }
        /// <summary>
        /// The raw value of a FixedPoint; zero is read as full health.
        /// </summary>
        [ProtoMember(6)]
        public int Health { get; set; }
        [ProtoMember(7)]
        public MoodState Mood { get; set; }
        /// <summary>
        /// Saves before Mood kept only the raw mood value here.
        /// </summary>
        [ProtoMember(8)]
        public int LegacyMood { get; set; }
        [ProtoMember(9)]
        public SkeletonState Skeleton { get; set; }
        [ProtoMember(10)]
        public float VoicePitch { get; set; }
        [ProtoMember(11)]
        public float VoiceVolume { get; set; }
        [ProtoMember(12)]
        public DwergDateTimeState LastConversationTime { get; set; }
        [ProtoMember(13)]
        public bool WasSleeping { get; set; }
        [ProtoMember(14)]
        public uint Responsibilities { get; set; }
        [ProtoMember(15)]
        public PersonalityState Personality { get; set; }
        [ProtoMember(16)]
        public List<CharacteristicState> Characteristics { get; } = new List<CharacteristicState>();
        [ProtoMember(17)]
        public List<SkillState> Skills { get; } = new List<SkillState>();
        [ProtoMember(18)]
        public List<PreferenceState> Preferences { get; } = new List<PreferenceState>();
        [ProtoMember(19)]
        public List<NeedState> Needs { get; } = new List<NeedState>();
        [ProtoMember(20)]
        public List<ItemState> Items { get; } = new List<ItemState>();
        [ProtoMember(21)]
        public List<KnowledgeState> Knowledges { get; } = new List<KnowledgeState>();
        [ProtoMember(22)]
        public List<RelationshipState> Relationships { get; } = new List<RelationshipState>();
        /// <summary>
        /// The bonds in which this agent is the bonder.
        /// </summary>
        [ProtoMember(23)]
        public List<BondState> BonderBonds { get; } = new List<BondState>();
    }
}
