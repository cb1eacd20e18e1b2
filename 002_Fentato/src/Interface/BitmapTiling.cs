namespace Fentato.Interface;

/// <summary>
/// TileBitmap is the OR of the X and Y bits, value 3. Testing for either bit alone also matches it.
/// </summary>
public enum BitmapTiling : uint
{
    /// <summary>
    /// Tiling for horizontal, overflow to vertical to fill area.
    /// </summary>
    TileBitmapX = 1 << 0,
    /// <summary>
    /// Tiling for vertical, overflow to horizontal to fill area.
    /// </summary>
    TileBitmapY = 1 << 1,
    /// <summary>
    /// Tiling on both sides, to fill the whole area.
    /// </summary>
    TileBitmap = TileBitmapX | TileBitmapY
}
