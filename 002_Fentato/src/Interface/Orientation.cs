namespace Fentato.Interface;

/// <summary>
/// The direction of a scroll bar, slider or layout.
/// </summary>
public enum Orientation : uint
{
    Horizontal = 0,
    Vertical = 1
}
