namespace Fentato.MonoGameUI.Layouts
{
    /// <summary>
    /// Where content sits in a larger frame. Left and Right hold to that side and Center, Middle
    /// and MiddleCenter to the centre, all centred vertically; TopCenter is centred at the top.
    /// </summary>
    public enum ContentAlignment
    {
        Left,
        Right,
        Center,
        Middle,
        MiddleCenter,
        MiddleLeft,
        MiddleRight,
        TopCenter
    }
}
