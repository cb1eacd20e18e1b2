namespace Fentato.Interface;

/// <summary>
/// The underlying type is int because the unset and full-height markers are negative.
/// </summary>
public enum VerticalAlignment : int
{
    AlignTop = 0x10,
    AlignMiddle = 0x20,
    AlignBottom = 0x30,
    /// <summary>
    /// Same as AlignMiddle.
    /// </summary>
    AlignVerticalCenter = AlignMiddle,
    /// <summary>
    /// No vertical alignment is set.
    /// </summary>
    AlignVerticalUnset = -1,
    AlignUseFullHeight = -2
}
