namespace Fentato.Interface;

/// <summary>
/// How this font draws glyphs.
/// </summary>
public enum FontDirection : uint
{
    /// <summary>
    /// Zero is left-to-right, the default.
    /// </summary>
    FontLeftToRight = 0,
    FontRightToLeft = 1
}
