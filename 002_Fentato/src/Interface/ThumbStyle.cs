namespace Fentato.Interface;

/// <summary>
/// The shape of a slider's thumb.
/// </summary>
public enum ThumbStyle : uint
{
    BlockThumb = 0,
    TriangleThumb = 1
}
