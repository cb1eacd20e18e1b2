/*
 * Pairs an integer Index with a byte Volume, so Volume ranges from 0 to 255.
 */
namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    [ProtoContract]
    public class FluidCellState
    {
        [ProtoMember(1)]
        public int Index { get; set; }
        [ProtoMember(2)]
        public byte Volume { get; set; }
    }
}
