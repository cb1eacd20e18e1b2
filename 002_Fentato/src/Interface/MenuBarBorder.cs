namespace Fentato.Interface;

/// <summary>
/// Which part of a menu bar gets a border.
/// </summary>
public enum MenuBarBorder : uint
{
    BorderFrame = 0,
    BorderContents = 1,
    BorderEachItem = 2
}
