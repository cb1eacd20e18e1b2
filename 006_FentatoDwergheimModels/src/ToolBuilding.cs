/*
 * Pairs a tool id with the building id it places, ThingId.Nothing for none; two pairs are equal
 * only when both ids match.
 */
namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    /// <summary>
    /// A player tool together with the building it places, for tools that place one.
    /// </summary>
    [ProtoContract]
    public class ToolBuilding
    {
        [ProtoMember(1)]
        public UserToolId Tool { get; set; }
        [ProtoMember(2)]
        public ThingId Building { get; set; }

        /// <summary>
        /// Parameterless, so ProtoBuf can create the object before setting its members.
        /// </summary>
        public ToolBuilding() { }

        public ToolBuilding(UserToolId tool) : this(tool, ThingId.Nothing) { }

        public ToolBuilding(UserToolId tool, ThingId building)
        {
            Tool = tool;
            Building = building;
        }

        public override bool Equals(object obj) => obj is ToolBuilding other && Tool == other.Tool && Building == other.Building;

        /// <summary>
        /// Example: tool 2 and building 5 hash to 794 ^ 5 = 799.
        /// </summary>
        public override int GetHashCode() => ((int)Tool * 397) ^ (int)Building;

        public override string ToString() => Building == ThingId.Nothing ? Tool.ToString() : $"{Tool} {Building}";
    }
}
