/*
 * Immutable pair of X and Y coordinates that drops a Location's Z, so points that differ only in Z
 * compare, hash and add as the same planar point.
 */
using System;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation.Jobs
{
    /// <summary>
    /// A <see cref="Location"/> without the Z component. Used for planar calculations.
    /// </summary>
    internal readonly struct PlanarLocation : IEquatable<PlanarLocation>
    {
        public readonly int X;
        public readonly int Y;

        /// <summary>
        /// Only X and Y are copied, so two Locations that differ only in Z give equal values.
        /// </summary>
        public PlanarLocation(Location location) : this(location.X, location.Y) { }
        
        public PlanarLocation(int x, int y)
        {
            this.X = x;
            this.Y = y;
        }

        public override bool Equals(object obj)
        {
            if (obj is not PlanarLocation other)
            {
                return false;
            }

            return this.X == other.X && 
                   this.Y == other.Y;
        }

        public bool Equals(PlanarLocation other)
        {
            return other.X == this.X && 
                   other.Y == this.Y;
        }

        public static bool operator ==(PlanarLocation a, PlanarLocation b)
        {
            return a.X == b.X && 
                   a.Y == b.Y;
        }
        
        public static bool operator !=(PlanarLocation a, PlanarLocation b)
        {
            // Defined through == so the two operators can never disagree.
            return !(a == b);
        }

        public override int GetHashCode()
        {
            // Computes X * 33 XOR Y, which keeps hashes consistent with Equals; for example (1, 2)
            // gives 33 ^ 2 = 35.
            return ((this.X << 5) + this.X) ^ this.Y;
        }

        public override string ToString()
        {
            return $"({this.X}, {this.Y})";
        }
        
        /// <summary>
        /// Componentwise sum, for example (2, 3) + (1, -1) = (3, 2).
        /// </summary>
        public static PlanarLocation operator +(PlanarLocation a, PlanarLocation b)
        {
            return new PlanarLocation(
                a.X + b.X, 
                a.Y + b.Y
            );
        }
    }
}
