namespace Fentato.Interface;

/// <summary>
/// Zero is EvenSpacing, the default for an uninitialized value.
/// </summary>
public enum ButtonSpacing : uint
{
    /// <summary>
    /// The space is evenly distributed across all buttons.
    /// </summary>
    EvenSpacing = 0,
    /// <summary>
    /// Start the whole things off the left some, placing extra space at the right of the last button.
    /// </summary>
    OffsetSpacing = 1
}
