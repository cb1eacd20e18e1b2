using System;

namespace Fentato.Interface;

/// <summary>
/// These options may be combined with the resizing flags.
/// </summary>
[Flags]
public enum BitmapDrawingOptions : uint
{
    /// <summary>
    /// When scaling down a bitmap, apply filter to smoothen it.
    /// </summary>
    FilterBitmapBilinear = 1 << 8,
    /// <summary>
    /// Whether the drawing operation shall wait for vertical blank. This option is only useful when drawing into the frame buffer.
    /// </summary>
    WaitForRetrace = 1 << 11
}
