namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    /// <summary>
    /// A point on the five personality factors.
    /// </summary>
    [ProtoContract]
    public class ArchetypeState
    {
        [ProtoMember(1)]
        public int Extraversion { get; set; }
        [ProtoMember(2)]
        public int Agreeableness { get; set; }
        [ProtoMember(3)]
        public int Conscientiousness { get; set; }
        [ProtoMember(4)]
        public int Stability { get; set; }
        [ProtoMember(5)]
        public int Openness { get; set; }
    }
}
