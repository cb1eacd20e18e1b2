namespace Fentato.MonoGameUI.Layouts
{
    /// <summary>
    /// Active is the pointer over a control, Pressed a press held on it, Selected chosen (a
    /// toggled or grouped button) and Highlighted a control with the keyboard focus.
    /// </summary>
    public enum ControlState
    {
        Normal,
        Active,
        Selected,
        Highlighted,
        Pressed
    }
}
