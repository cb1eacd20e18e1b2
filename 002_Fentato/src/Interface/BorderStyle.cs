namespace Fentato.Interface;

/// <summary>
/// Zero is PlainBorder, so a default-initialized value draws a plain line.
/// </summary>
public enum BorderStyle : uint
{
    /// <summary>
    /// One pixel wide black line.
    /// </summary>
    PlainBorder = 0,
    /// <summary>
    /// Beveled line.
    /// </summary>
    FancyBorder = 1,
    /// <summary>
    /// Don't need to draw, border already exists.
    /// </summary>
    NoBorder = 2
}
