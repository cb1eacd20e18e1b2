namespace Fentato.Interface;

/// <summary>
/// Zero is WidthAsUsual, so no width adjustment is the default.
/// </summary>
public enum ButtonWidth : uint
{
    /// <summary>
    /// Don't adjust the widths.
    /// </summary>
    WidthAsUsual = 0,
    /// <summary>
    /// Adjust button widths by giving all buttons the width of the button that thinks it deserves to be the widest.
    /// </summary>
    WidthFromWidest = 1,
    /// <summary>
    /// Adjust button widths by giving all buttons just the width they believe they need.
    /// </summary>
    WidthFromLabel = 2
}
