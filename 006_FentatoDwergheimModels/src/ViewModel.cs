namespace Fentato.Dwergheim.Models
{
    /// <summary>
    /// The layers drawn in one cell, bottom first: up to eight tiles and colours of a byte each,
    /// and two flag bits a layer. Darkness is a top layer of a transparent grey fill; the copies
    /// that add a layer take it off first.
    /// </summary>
    public readonly struct ViewModel
    {
        public const int MaxLayers = 8;
        private const ColorPalette LightestDarkness = ColorPalette.TransparentGrey1;
        private const ColorPalette DarkestDarkness = ColorPalette.TransparentGrey195;

        public ulong Tiles { get; }
        public ulong Colors { get; }
        public ushort Flags { get; }
        public byte Count { get; }

        public ViewModel(ulong tiles, ulong colors, ushort flags, byte count)
        {
            Tiles = tiles;
            Colors = colors;
            Flags = flags;
            Count = count;
        }

        public ViewModel(ulong tiles, ulong colors, int flags, byte count) : this(tiles, colors, (ushort)flags, count) { }

        /// <summary>
        /// A cell whose contents are not shown.
        /// </summary>
        public static ViewModel Hidden() => new ViewModel((ulong)Tile.Fill, (ulong)ColorPalette.Hidden, 0, 1);

        /// <summary>
        /// A cell of open air.
        /// </summary>
        public static ViewModel OpenSpace() => new ViewModel((ulong)Tile.Fill, (ulong)ColorPalette.OpenSpace, 0, 1);

        /// <summary>
        /// This model under a darkness layer; level runs from 1, lightest, to 15, darkest.
        /// </summary>
        public ViewModel Darkened(byte level)
        {
            var darkness = (ColorPalette)((byte)LightestDarkness + System.Math.Clamp(level, (byte)1, (byte)15) - 1);
            var model = WithoutDarkness();
            return model.Count < MaxLayers ? model.Adding(Tile.Fill, darkness) : model.ReplacingLast(Tile.Fill, darkness);
        }

        public ViewModel AddingRemovingDarkness(Tile tile, ColorPalette color)
        {
            var model = WithoutDarkness();
            return model.Count < MaxLayers ? model.Adding(tile, color) : model.ReplacingLast(tile, color);
        }

        public ViewModel ReplacingLastRemovingDarkness(Tile tile, ColorPalette color)
        {
            var model = WithoutDarkness();
            return model.Count < Count ? model.Adding(tile, color) : model.ReplacingLast(tile, color);
        }

        /// <summary>
        /// This model with the other's layers on top, as many as fit.
        /// </summary>
        public ViewModel Append(ViewModel other)
        {
            var model = this;
            for (int i = 0; i < other.Count && model.Count < MaxLayers; i++)
            {
                int from = 8 * i;
                int to = 8 * model.Count;
                ulong tiles = model.Tiles | (((other.Tiles >> from) & 0xFF) << to);
                ulong colors = model.Colors | (((other.Colors >> from) & 0xFF) << to);
                int flags = model.Flags | (((other.Flags >> (2 * i)) & 0b11) << (2 * model.Count));
                model = new ViewModel(tiles, colors, flags, (byte)(model.Count + 1));
            }
            return model;
        }

        private ViewModel Adding(Tile tile, ColorPalette color)
        {
            int shift = 8 * Count;
            return new ViewModel(Tiles | ((ulong)(byte)tile << shift), Colors | ((ulong)(byte)color << shift), Flags, (byte)(Count + 1));
        }

        private ViewModel ReplacingLast(Tile tile, ColorPalette color)
        {
            if (Count == 0)
            {
                return Adding(tile, color);
            }
            var model = RemovingLast();
            return model.Adding(tile, color);
        }

        private ViewModel RemovingLast()
        {
            int last = Count - 1;
            ulong byteMask = ~((ulong)byte.MaxValue << (8 * last));
            ushort flagMask = (ushort)~(0b11 << (2 * last));
            return new ViewModel(Tiles & byteMask, Colors & byteMask, (ushort)(Flags & flagMask), (byte)last);
        }

        private ViewModel WithoutDarkness()
        {
            if (Count == 0)
            {
                return this;
            }
            int shift = 8 * (Count - 1);
            var tile = (Tile)((Tiles >> shift) & 0xFF);
            var color = (ColorPalette)((Colors >> shift) & 0xFF);
            bool isDarkness = tile == Tile.Fill && color >= LightestDarkness && color <= DarkestDarkness;
            return isDarkness ? RemovingLast() : this;
        }
    }
}
