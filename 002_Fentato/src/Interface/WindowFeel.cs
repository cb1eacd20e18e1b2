namespace Fentato.Interface;

/// <summary>
/// How a window behaves among the other windows: normal, modal or floating, and over whom.
/// </summary>
public enum WindowFeel : uint
{
    NormalWindowFeel = 0,
    ModalAppWindowFeel = 1,
    ModalSubsetWindowFeel = 2,
    ModalAllWindowFeel = 3,
    FloatingAppWindowFeel = 4,
    FloatingSubsetWindowFeel = 5,
    FloatingAllWindowFeel = 6
}
