namespace Fentato.Interface;

/// <summary>
/// Where alpha blending takes the alpha value from.
/// </summary>
public enum SourceAlpha : uint
{
    /// <summary>
    /// The alpha of each source pixel.
    /// </summary>
    PixelAlpha = 0,
    /// <summary>
    /// The alpha of the high colour.
    /// </summary>
    ConstantAlpha = 1
}
