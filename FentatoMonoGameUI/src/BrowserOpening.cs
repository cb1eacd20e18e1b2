using System;

namespace Fentato.MonoGameUI
{
    /// <summary>
    /// Opens a link in the system's web browser.
    /// </summary>
    public interface BrowserOpening
    {
        void Open(Uri uri);
    }
}
