namespace Fentato.Interface;

/// <summary>
/// Defines possible hash mark locations for slider controls.
/// </summary>
public enum HashMarkLocation : uint
{
    /// <summary>
    /// Don't draw hash marks.
    /// </summary>
    HashMarksNone = 0,
    /// <summary>
    /// Left aliases Top and Right aliases Bottom. Both is 3, which is Top | Bottom.
    /// </summary>
    HashMarksTop = 1,
    HashMarksLeft = HashMarksTop,
    HashMarksBottom = 2,
    HashMarksRight = HashMarksBottom,
    HashMarksBoth = 3
}
