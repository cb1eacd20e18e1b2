/*
 * Defines byte-sized drawing-axis and level enums that are marked for protobuf serialization.
 */
using ProtoBuf;

namespace Fentato.Dwergheim.Models
{
    [ProtoContract]
    public enum DrawAxis : byte
    {
        [ProtoEnum] Plan,
        [ProtoEnum] Elevation,
        /// <summary>
        /// Horizontal has the same underlying value as Plan, so it names the same axis.
        /// </summary>
        Horizontal = Plan,
        [ProtoEnum] Count
    }

    [ProtoContract]
    public enum DrawLevels : byte
    {
        [ProtoEnum] Single,
        [ProtoEnum] Depth,
        [ProtoEnum] Count
    }
}
