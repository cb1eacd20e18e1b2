/*
 * The protobuf form of a Location's three coordinates. It is built from a Location or from raw
 * coordinates, and it has value equality, so two instances with the same X, Y and Z compare equal
 * and hash alike.
 */
namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    /// <summary>
    /// The serialisable form of a Location.
    /// </summary>
    [ProtoContract]
    public class ProtoLocation
    {
        [ProtoMember(1)]
        public int X { get; set; }
        [ProtoMember(2)]
        public int Y { get; set; }
        [ProtoMember(3)]
        public int Z { get; set; }

        /// <summary>
        /// Parameterless constructor that protobuf-net uses to create the instance before it fills
        /// the members.
        /// </summary>
        public ProtoLocation() { }

        public ProtoLocation(Location location)
        {
            X = location.X;
            Y = location.Y;
            Z = location.Z;
        }

        public ProtoLocation(int x, int y, int z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public override bool Equals(object obj) => obj is ProtoLocation other && X == other.X && Y == other.Y && Z == other.Z;

        /// <summary>
        /// Hashes through Location, so it shares its hash code with the Location of the same
        /// coordinates.
        /// </summary>
        public override int GetHashCode() => new Location(X, Y, Z).GetHashCode();
    }
}
