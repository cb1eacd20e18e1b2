namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// A line of what is at a place, for the information panel: its text and the tiles that show it.
    /// </summary>
    public class InformationItem
    {
        /// <summary>
        /// The side in pixels of a tile in the tile set.
        /// </summary>
        public const int DefaultTileSourceSize = 32;

        public static readonly InformationItem Null = new InformationItem("", new List<ViewModelPart>(), DefaultTileSourceSize);

        public string Info { get; }
        public List<ViewModelPart> Tiles { get; }
        public int TileSourceSize { get; }
        public ulong Flags { get; }

        public InformationItem(string info, ViewModelPart tile) : this(info, new List<ViewModelPart> { tile }, DefaultTileSourceSize) { }

        public InformationItem(string info, List<ViewModelPart> tiles, int tileSourceSize)
        {
            Info = info;
            Tiles = tiles;
            TileSourceSize = tileSourceSize;
        }

        public InformationItem(string info, List<ViewModelPart> tiles, ulong flags) : this(info, tiles, DefaultTileSourceSize)
        {
            Flags = flags;
        }

        public bool Equals(InformationItem other)
        {
            return other != null && Info == other.Info && TileSourceSize == other.TileSourceSize && Flags == other.Flags
                && Tiles.SequenceEqual(other.Tiles);
        }

        public override bool Equals(object obj) => Equals(obj as InformationItem);

        public override int GetHashCode() => (Info ?? "").GetHashCode() ^ Tiles.Count;
    }
}
