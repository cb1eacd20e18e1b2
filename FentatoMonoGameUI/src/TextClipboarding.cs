namespace Fentato.MonoGameUI
{
    /// <summary>
    /// The text on the clipboard, read and replaced.
    /// </summary>
    public interface TextClipboarding
    {
        string GetText();
        void SetText(string text);
    }
}
