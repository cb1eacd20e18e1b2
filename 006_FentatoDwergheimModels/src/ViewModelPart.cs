namespace Fentato.Dwergheim.Models
{
    /// <summary>
    /// One layer of what is drawn in a cell: a tile, its colour and how it is flipped.
    /// </summary>
    public class ViewModelPart
    {
        public Tile Tile { get; }
        public ColorPalette Color { get; }
        public ViewModelFlags Flags { get; }

        public ViewModelPart() : this(Tile.Fill, ColorPalette.Hidden, ViewModelFlags.None) { }

        public ViewModelPart(Tile tile) : this(tile, ColorPalette.Clear, ViewModelFlags.None) { }

        public ViewModelPart(Tile tile, ColorPalette color) : this(tile, color, ViewModelFlags.None) { }

        public ViewModelPart(Tile tile, ColorPalette color, ViewModelFlags flags)
        {
            Tile = tile;
            Color = color;
            Flags = flags;
        }

        /// <summary>
        /// A tile given as a number, such as a drawn tile kept in a bit mask.
        /// </summary>
        public ViewModelPart(ulong tile, ColorPalette color, ViewModelFlags flags) : this((Tile)tile, color, flags) { }

        /// <summary>
        /// A part that shows nothing of what is there.
        /// </summary>
        public static ViewModelPart Hidden() => new ViewModelPart();

        public override bool Equals(object obj) => obj is ViewModelPart other && Tile == other.Tile && Color == other.Color && Flags == other.Flags;

        public override int GetHashCode() => ((int)Tile << 16) ^ ((int)Color << 8) ^ (int)Flags;

        public static bool operator ==(ViewModelPart a, ViewModelPart b) => ReferenceEquals(a, b) || (a is not null && a.Equals(b));

        public static bool operator !=(ViewModelPart a, ViewModelPart b) => !(a == b);

        public override string ToString() => $"{Tile} {Color} {Flags}";
    }
}
