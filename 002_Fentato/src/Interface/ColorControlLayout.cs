using System;

namespace Fentato.Interface;

/// <summary>
/// Changes the arrangement of colors in a BColorControl.
/// </summary>
[Flags]
public enum ColorControlLayout : uint
{
    /// <summary>
    /// 4 cells tall and 64 cells wide
    /// </summary>
    Cells4x64 = 4,
    /// <summary>
    /// 8 cells tall and 32 cells wide
    /// </summary>
    Cells8x32 = 8,
    /// <summary>
    /// 16 cells tall and 16 cells wide
    /// </summary>
    Cells16x16 = 16,
    /// <summary>
    /// 32 cells tall and 8 cells wide
    /// </summary>
    Cells32x8 = 32,
    /// <summary>
    /// 64 cells tall and 4 cells wide
    /// </summary>
    Cells64x4 = 64
}
