namespace Fentato.Interface;

/// <summary>
/// The appearance of a window's frame and tab.
/// </summary>
public enum WindowLook : uint
{
    TitledWindowLook = 1,
    ModalWindowLook = 3,
    FloatingWindowLook = 7,
    DocumentWindowLook = 11,
    NoBorderWindowLook = 19,
    BorderedWindowLook = 20
}
