namespace Fentato.Interface;

/// <summary>
/// Defines how new drawing commands will be handled based on patterns and colors.
/// </summary>
public enum DrawingMode : uint
{
    /// <summary>
    /// Simply replace the colors with new colors
    /// </summary>
    OpCopy = 0,
    /// <summary>
    /// Transparent drawing
    /// </summary>
    OpOver = 1,
    /// <summary>
    /// The unnamed modes keep fixed numbers from 2 through 10, so do not reorder them.
    /// </summary>
    OpErase = 2,
    /// <summary>
    /// Invert colors
    /// </summary>
    OpInvert = 3,
    /// <summary>
    /// The remaining modes run 4 through 10 in sequence.
    /// </summary>
    OpAdd = 4,
    OpSubtract = 5,
    OpBlend = 6,
    OpMin = 7,
    OpMax = 8,
    OpSelect = 9,
    OpAlpha = 10
}
