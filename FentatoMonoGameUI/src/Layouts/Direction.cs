namespace Fentato.MonoGameUI.Layouts
{
    /// <summary>
    /// Where a linear layout starts placing children: Forward, After and Left from the start
    /// (left or top), Backward and Right from the end, so the first child sits last.
    /// </summary>
    public enum Direction
    {
        Forward,
        Backward,
        After,
        Left,
        Right
    }
}
