namespace Fentato.Dwergheim.Models
{
    using System;
    using System.Globalization;

    using Fentato.AI;

    /// <summary>
    /// An integer tile coordinate. X runs west to east, Y north to south and Z upward; a world
    /// array is laid out x + y * Width + z * Width * Height.
    /// </summary>
    public readonly struct Location : IEquatable<Location>, IComparable<Location>, Estimating<Location>
    {
        /// <summary>
        /// The cost of one step along an axis, in the units of HeuristicScaledDistanceToNeighbour.
        /// </summary>
        public const int StepCost = 10000;
        private const int DiagonalStepCost = 14142;
        private const int CornerStepCost = 17321;

        public static readonly Location Zero = new Location(0, 0, 0);
        /// <summary>
        /// Stands for a place outside the world, such as an agent that has left it.
        /// </summary>
        public static readonly Location OffMap = new Location(-1);
        /// <summary>
        /// Stands for no particular place.
        /// </summary>
        public static readonly Location Anywhere = new Location(int.MaxValue);

        public int X { get; }
        public int Y { get; }
        public int Z { get; }

        public Location(int x, int y, int z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Location(int x, int y) : this(x, y, 0) { }

        public Location(int all) : this(all, all, all) { }

        public Location(ProtoLocation location) : this(location.X, location.Y, location.Z) { }

        public Location North() => new Location(X, Y - 1, Z);
        public Location South() => new Location(X, Y + 1, Z);
        public Location East() => new Location(X + 1, Y, Z);
        public Location West() => new Location(X - 1, Y, Z);
        public Location Above() => new Location(X, Y, Z + 1);
        public Location Below() => new Location(X, Y, Z - 1);

        public int IndexIn(Size size) => IndexIn(X, Y, Z, size);

        public static int IndexIn(int x, int y, int z, Size size) => x + (y * size.Width) + (z * size.Width * size.Height);

        public static Location FromIndexInSize(int index, Size size)
        {
            int layer = size.Width * size.Height;
            return new Location(index % size.Width, (index % layer) / size.Width, index / layer);
        }

        public bool IsWithin(Size size) => X >= 0 && Y >= 0 && Z >= 0 && X < size.Width && Y < size.Height && Z < size.Depth;

        public bool IsWithin(Location from, Size size) => (this - from).IsWithin(size);

        /// <summary>
        /// False for the sentinels OffMap and Anywhere, or any place with a negative coordinate.
        /// </summary>
        public bool IsValid => X >= 0 && Y >= 0 && Z >= 0 && X != int.MaxValue && Y != int.MaxValue && Z != int.MaxValue;

        /// <summary>
        /// Keeps this corner of a box that starts at from no more than maxSize cells long on each
        /// axis, in either direction.
        /// </summary>
        public Location ConstrainDimensions(Location from, int maxSize)
        {
            int reach = Math.Max(maxSize - 1, 0);
            return new Location(
                Math.Clamp(X, from.X - reach, from.X + reach),
                Math.Clamp(Y, from.Y - reach, from.Y + reach),
                Math.Clamp(Z, from.Z - reach, from.Z + reach));
        }

        /// <summary>
        /// The nearest place inside a box of the given size at the origin.
        /// </summary>
        public Location ConstrainedWithin(Size size)
        {
            return new Location(
                Math.Clamp(X, 0, Math.Max(size.Width - 1, 0)),
                Math.Clamp(Y, 0, Math.Max(size.Height - 1, 0)),
                Math.Clamp(Z, 0, Math.Max(size.Depth - 1, 0)));
        }

        public Size ToAbsoluteSize() => new Size(Math.Abs(X), Math.Abs(Y), Math.Abs(Z));

        /// <summary>
        /// A deterministic hash of this location and a seed; the same on every machine and run,
        /// so peers in lockstep draw the same numbers. It may be negative.
        /// </summary>
        public int PseudoRandom(int seed)
        {
            unchecked
            {
                uint hash = (uint)X * 73856093u ^ (uint)Y * 19349669u ^ (uint)Z * 83492791u ^ (uint)seed * 2654435761u;
                hash ^= hash >> 16;
                hash *= 0x7feb352du;
                hash ^= hash >> 15;
                hash *= 0x846ca68bu;
                hash ^= hash >> 16;
                return (int)hash;
            }
        }

        /// <summary>
        /// A deterministic value from 0 to 15.
        /// </summary>
        public int FourBitPseudoRandom(int seed) => PseudoRandom(seed) & 0x0F;

        /// <summary>
        /// A deterministic value from 0 to 7.
        /// </summary>
        public int ThreeBitPseudoRandom(int seed) => PseudoRandom(seed) & 0x07;

        public static int BlockDistance(Location a, Location b) => Math.Abs(a.X - b.X) + Math.Abs(a.Y - b.Y) + Math.Abs(a.Z - b.Z);

        public static int EuclidDistanceSquared(Location a, Location b)
        {
            int x = a.X - b.X;
            int y = a.Y - b.Y;
            int z = a.Z - b.Z;
            return (x * x) + (y * y) + (z * z);
        }

        public static int EuclidDistance(Location a, Location b) => (int)Math.Sqrt(EuclidDistanceSquared(a, b));

        /// <summary>
        /// The number of cells in the box with these two corners, both included.
        /// </summary>
        public static int VolumeBetween(Location a, Location b) => (Math.Abs(a.X - b.X) + 1) * (Math.Abs(a.Y - b.Y) + 1) * (Math.Abs(a.Z - b.Z) + 1);

        public static Location Min(Location a, Location b) => new Location(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Min(a.Z, b.Z));

        public static Location Max(Location a, Location b) => new Location(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y), Math.Max(a.Z, b.Z));

        /// <summary>
        /// Reads the form ToString writes, "x,y,z", with optional brackets and spaces.
        /// </summary>
        public static bool TryParse(string text, out Location location)
        {
            location = Zero;
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }
            var parts = text.Trim().Trim('(', ')', '[', ']').Split(',');
            if (parts.Length != 3
                || !int.TryParse(parts[0].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int x)
                || !int.TryParse(parts[1].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int y)
                || !int.TryParse(parts[2].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int z))
            {
                return false;
            }
            location = new Location(x, y, z);
            return true;
        }

        public int HeuristicScaledDistanceToNeighbour(Location neighbour)
        {
            int axes = (X != neighbour.X ? 1 : 0) + (Y != neighbour.Y ? 1 : 0) + (Z != neighbour.Z ? 1 : 0);
            return axes <= 1 ? StepCost : axes == 2 ? DiagonalStepCost : CornerStepCost;
        }

        public int DistanceEstimateTo(Location goal) => EuclidDistance(this, goal);

        public int CompareTo(Location other)
        {
            int compare = Z.CompareTo(other.Z);
            if (compare != 0)
            {
                return compare;
            }
            compare = Y.CompareTo(other.Y);
            return compare != 0 ? compare : X.CompareTo(other.X);
        }

        public bool Equals(Location other) => X == other.X && Y == other.Y && Z == other.Z;

        public override bool Equals(object obj) => obj is Location other && Equals(other);

        public override int GetHashCode()
        {
            unchecked
            {
                return X + (Y * 7919) + (Z * 7919 * 7919);
            }
        }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", X, Y, Z);

        public static bool operator ==(Location a, Location b) => a.Equals(b);
        public static bool operator !=(Location a, Location b) => !a.Equals(b);
        public static Location operator +(Location a, Location b) => new Location(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Location operator -(Location a, Location b) => new Location(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Location operator -(Location a) => new Location(-a.X, -a.Y, -a.Z);
        public static Location operator +(Location a, Size b) => new Location(a.X + b.Width, a.Y + b.Height, a.Z + b.Depth);
        public static Location operator -(Location a, Size b) => new Location(a.X - b.Width, a.Y - b.Height, a.Z - b.Depth);
        public static Location operator *(Location a, int b) => new Location(a.X * b, a.Y * b, a.Z * b);
        public static Location operator /(Location a, int b) => new Location(a.X / b, a.Y / b, a.Z / b);
        /// <summary>
        /// True when every coordinate is at most the other's: a is inside the box from the origin to b.
        /// </summary>
        public static bool operator <=(Location a, Location b) => a.X <= b.X && a.Y <= b.Y && a.Z <= b.Z;
        public static bool operator >=(Location a, Location b) => a.X >= b.X && a.Y >= b.Y && a.Z >= b.Z;
    }
}
