/*
 * Protobuf record pairing a ThingId with an integer Attitude, in fields 1 and 2.
 */
namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    [ProtoContract]
    public class PreferenceState
    {
        [ProtoMember(1)]
        public ThingId Id { get; set; }
        [ProtoMember(2)]
        public int Attitude { get; set; }
    }
}
