/*
 * Gives the five factor fields value equality, so two separate instances with the same numbers
 * count as the same key in a dictionary or set.
 */
namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    /// <summary>
    /// A point on the five personality factors; two states at the same point are equal.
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

        public override bool Equals(object obj)
        {
            // A null or any other type is unequal; otherwise each factor is compared in turn, so
            // (1,2,3,4,5) and (1,2,3,4,6) differ only on Openness.
            return obj is ArchetypeState other && Extraversion == other.Extraversion && Agreeableness == other.Agreeableness
                && Conscientiousness == other.Conscientiousness && Stability == other.Stability && Openness == other.Openness;
        }

        public override int GetHashCode() => System.HashCode.Combine(Extraversion, Agreeableness, Conscientiousness, Stability, Openness);

        /// <summary>
        /// Two nulls or the same instance are equal; a lone null on the left gives false without
        /// calling Equals, and a null on the right fails the type test inside Equals.
        /// </summary>
        public static bool operator ==(ArchetypeState a, ArchetypeState b) => ReferenceEquals(a, b) || (a is not null && a.Equals(b));

        public static bool operator !=(ArchetypeState a, ArchetypeState b) => !(a == b);
    }
}
