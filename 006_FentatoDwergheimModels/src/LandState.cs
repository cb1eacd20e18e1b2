/*
 * A protobuf snapshot of the land: its size, the terrain bytes, a checksum and a water table
 * height.
 */
namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    [ProtoContract]
    public class LandState
    {
        [ProtoMember(1)]
        public ProtoSize Size { get; set; }
        [ProtoMember(2)]
        public byte[] Terrain { get; set; }
        [ProtoMember(3)]
        public ulong Checksum { get; set; }
        [ProtoMember(4)]
        public int WaterTableHeight { get; set; }
    }
}
