namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    /// <summary>
    /// The scores the player gave in the personality test, as typed.
    /// </summary>
    [ProtoContract]
    public class PersonalityDimensions
    {
        [ProtoMember(1)]
        public string Extraversion { get; set; }
        [ProtoMember(2)]
        public string Agreeableness { get; set; }
        [ProtoMember(3)]
        public string Conscientiousness { get; set; }
        [ProtoMember(4)]
        public string Neuroticism { get; set; }
        [ProtoMember(5)]
        public string Openness { get; set; }
    }
}
