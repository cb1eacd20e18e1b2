namespace Fentato.MonoGameUI.Layouts
{
    /// <summary>
    /// How an image meets its frame: Fit and ScaleToFit scale it to fit whole, ScaleDown only
    /// shrinks a larger one, Stretch fills the frame and CenteredOriginal keeps its own size.
    /// </summary>
    public enum ContentFit
    {
        Fit,
        ScaleToFit,
        ScaleDown,
        Stretch,
        CenteredOriginal
    }
}
