namespace Fentato.Interface;

/// <summary>
/// The underlying type is int because the unset and full-width markers are negative.
/// </summary>
public enum Alignment : int
{
    /// <summary>
    /// Alignment is horizontal.Keep the left edges straight.
    /// </summary>
    AlignLeft,
    /// <summary>
    /// Alignment is horizontal.Keep the right edges straight.
    /// </summary>
    AlignRight,
    /// <summary>
    /// Alignment is horizontal.Keep the centers aligned horizontally.
    /// </summary>
    AlignCenter,
    /// <summary>
    /// Same as AlignCenter.
    /// </summary>
    AlignHorizontalCenter = AlignCenter,
    /// <summary>
    /// No horizontal alignment is set.
    /// </summary>
    AlignHorizontalUnset = -1,
    /// <summary>
    /// Alignment is horizontal.Keep the left and right edges of the paragraph straight, except for the last line, which will just be left aligned.
    /// </summary>
    AlignUseFullWidth = -2
}
