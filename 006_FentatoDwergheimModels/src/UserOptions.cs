/*
 * Collects the player's audio, video, analytics and continue settings, key mappings, personality
 * scores, persistent script flags and the location acknowledgement into one protobuf message.
 */
namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;

    using ProtoBuf;

    /// <summary>
    /// Everything the game keeps for the player between runs, saved as one file.
    /// </summary>
    [ProtoContract]
    public class UserOptions
    {
        [ProtoMember(1)]
        public AudioOptions Audio { get; set; }
        [ProtoMember(2)]
        public VideoOptions Video { get; set; }
        [ProtoMember(3)]
        public AnalyticOptions Analytics { get; set; }
        [ProtoMember(4)]
        public ContinueOptions Continue { get; set; }
        /// <summary>
        /// Get-only lists start empty; ProtoBuf adds the entries it reads to them rather than
        /// replacing them.
        /// </summary>
        [ProtoMember(5)]
        public List<KeyCommandMap> KeyboardCommandMappings { get; } = new List<KeyCommandMap>();
        [ProtoMember(6)]
        public PersonalityDimensions PersonalityTestScores { get; set; }
        [ProtoMember(7)]
        public List<string> UserPersistentScriptFlags { get; } = new List<string>();
        /// <summary>
        /// False until set, and also when read from a file that lacks field 8.
        /// </summary>
        [ProtoMember(8)]
        public bool HasUserAcknowledgedUseOfLocation { get; set; }
    }
}
