using System;
using System.Diagnostics;
using Fentato.MonoGameUI;

namespace Fentato.Dwergheim.Platform
{
    /// <summary>
    /// Hands a link to the system's opener: the shell on Windows, open on macOS, xdg-open
    /// elsewhere.
    /// </summary>
    public class BrowserOpener : BrowserOpening
    {
        public void Open(Uri uri)
        {
            var startInfo = OperatingSystem.IsWindows() ? new ProcessStartInfo(uri.AbsoluteUri) { UseShellExecute = true }
                : new ProcessStartInfo(OperatingSystem.IsMacOS() ? "open" : "xdg-open", uri.AbsoluteUri);
            using var process = Process.Start(startInfo);
        }
    }
}
