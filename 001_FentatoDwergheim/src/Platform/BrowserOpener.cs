using System;
using System.ComponentModel;
using System.Diagnostics;
using Fentato.MonoGameUI;

namespace Fentato.Dwergheim.Platform
{
    /// <summary>
    /// Hands a link to the system's opener: the shell on Windows, open on macOS, xdg-open
    /// elsewhere. Where there is no opener the link is logged, and the game goes on.
    /// </summary>
    public class BrowserOpener : BrowserOpening
    {
        public void Open(Uri uri)
        {
            var startInfo = OperatingSystem.IsWindows() ? new ProcessStartInfo(uri.AbsoluteUri) { UseShellExecute = true }
                : new ProcessStartInfo(OperatingSystem.IsMacOS() ? "open" : "xdg-open", uri.AbsoluteUri);
            try
            {
                using var process = Process.Start(startInfo);
            }
            catch (Win32Exception e)
            {
                Log.Trace("Unable to open " + uri.AbsoluteUri + ": " + e.Message);
            }
        }
    }
}
