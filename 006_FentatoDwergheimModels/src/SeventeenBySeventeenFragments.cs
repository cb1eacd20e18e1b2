namespace Fentato.Dwergheim.Models
{
    /// <summary>
    /// Source sizes, in pixels, of the fragments of a tile-set cell that an information item can
    /// show. South is the lower half of a 32-pixel cell, where item tiles keep their small view.
    /// </summary>
    public static class SeventeenBySeventeenFragments
    {
        public const int South = InformationItem.DefaultTileSourceSize / 2;
    }
}
