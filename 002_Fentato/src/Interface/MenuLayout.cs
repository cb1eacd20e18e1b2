namespace Fentato.Interface;

/// <summary>
/// How a menu arranges its items.
/// </summary>
public enum MenuLayout : uint
{
    ItemsInRow = 0,
    ItemsInColumn = 1,
    /// <summary>
    /// Each item is placed at the frame given when it is added.
    /// </summary>
    ItemsInMatrix = 2
}
