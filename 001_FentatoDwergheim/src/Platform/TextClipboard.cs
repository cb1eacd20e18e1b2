using Fentato.MonoGameUI;

namespace Fentato.Dwergheim.Platform
{
    /// <summary>
    /// A clipboard within the game: text copied in one field can be pasted in another.
    /// </summary>
    public class TextClipboard : TextClipboarding
    {
        private string text = "";

        public string GetText()
        {
            return this.text;
        }

        public void SetText(string text)
        {
            this.text = text ?? "";
        }
    }
}
