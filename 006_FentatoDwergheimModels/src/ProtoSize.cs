/*
 * The protobuf form of a Size's three dimensions. It is copied from a Size and has value equality
 * over Width, Height and Depth.
 */
namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    /// <summary>
    /// The serialisable form of a Size.
    /// </summary>
    [ProtoContract]
    public class ProtoSize
    {
        [ProtoMember(1)]
        public int Width { get; set; }
        [ProtoMember(2)]
        public int Height { get; set; }
        [ProtoMember(3)]
        public int Depth { get; set; }

        /// <summary>
        /// Parameterless constructor that protobuf-net needs to create instances when reading.
        /// </summary>
        public ProtoSize() { }

        public ProtoSize(Size size)
        {
            Width = size.Width;
            Height = size.Height;
            Depth = size.Depth;
        }

        public override bool Equals(object obj) => obj is ProtoSize other && Width == other.Width && Height == other.Height && Depth == other.Depth;

        /// <summary>
        /// new Size(this) goes through Size's ProtoSize constructor, so the hash equals that of the
        /// Size with the same dimensions.
        /// </summary>
        public override int GetHashCode() => new Size(this).GetHashCode();
    }
}
