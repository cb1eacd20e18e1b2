/*
 * Integer box dimensions with value equality, per-axis Min and Max, and arithmetic that applies to
 * each axis on its own. It converts to and from ProtoSize for storage.
 */
namespace Fentato.Dwergheim.Models
{
    using System;
    using System.Globalization;

    /// <summary>
    /// The dimensions of a box of tiles: Width along X, Height along Y and Depth along Z.
    /// </summary>
    public readonly struct Size : IEquatable<Size>
    {
        public static readonly Size Zero = new Size(0, 0, 0);

        public int Width { get; }
        public int Height { get; }
        public int Depth { get; }

        public Size(int width, int height, int depth)
        {
            Width = width;
            Height = height;
            Depth = depth;
        }

        /// <summary>
        /// A single layer.
        /// </summary>
        public Size(int width, int height) : this(width, height, 1) { }

        /// <summary>
        /// A cube.
        /// </summary>
        public Size(int all) : this(all, all, all) { }

        /// <summary>
        /// The size spanned by a difference of two locations, one per axis.
        /// </summary>
        public Size(Location delta) : this(delta.X, delta.Y, delta.Z) { }

        public Size(ProtoSize size) : this(size.Width, size.Height, size.Depth) { }

        /// <summary>
        /// Plain product of the sides, for example 2x3x4 gives 24. A zero side gives 0, and one
        /// negative side gives a negative volume.
        /// </summary>
        public int Volume() => Width * Height * Depth;

        /// <summary>
        /// Integer division truncates each half, for example 5x4x3 gives (2, 2, 1).
        /// </summary>
        public Location Center() => new Location(Width / 2, Height / 2, Depth / 2);

        /// <summary>
        /// Works per axis, not by volume: Min(4x1x1, 1x4x1) is 1x1x1, and Max of the same two is
        /// 4x4x1.
        /// </summary>
        public static Size Min(Size a, Size b) => new Size(Math.Min(a.Width, b.Width), Math.Min(a.Height, b.Height), Math.Min(a.Depth, b.Depth));

        public static Size Max(Size a, Size b) => new Size(Math.Max(a.Width, b.Width), Math.Max(a.Height, b.Height), Math.Max(a.Depth, b.Depth));

        public bool Equals(Size other) => Width == other.Width && Height == other.Height && Depth == other.Depth;

        public override bool Equals(object obj) => obj is Size other && Equals(other);

        public override int GetHashCode() => HashCode.Combine(Width, Height, Depth);

        /// <summary>
        /// The invariant culture keeps the form "2x3x4" the same whatever the machine's locale.
        /// </summary>
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{0}x{1}x{2}", Width, Height, Depth);

        public static bool operator ==(Size a, Size b) => a.Equals(b);
        public static bool operator !=(Size a, Size b) => !a.Equals(b);
        public static Size operator +(Size a, Size b) => new Size(a.Width + b.Width, a.Height + b.Height, a.Depth + b.Depth);
        public static Size operator -(Size a, Size b) => new Size(a.Width - b.Width, a.Height - b.Height, a.Depth - b.Depth);
        public static Size operator *(Size a, int b) => new Size(a.Width * b, a.Height * b, a.Depth * b);
        /// <summary>
        /// Each axis is divided separately, truncating toward zero, so 5x4x3 / 2 gives 2x2x1. A
        /// divisor of 0 throws DivideByZeroException.
        /// </summary>
        public static Size operator /(Size a, int b) => new Size(a.Width / b, a.Height / b, a.Depth / b);
    }
}
