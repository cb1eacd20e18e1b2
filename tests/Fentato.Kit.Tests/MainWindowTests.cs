namespace Fentato.Kit.Tests
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using Xunit;

    public class MainWindowTests
    {
        // The 007 app's start on the kit's stand-in: closing standard input closes the shown window,
        // whose quit request reaches MainWindow.QuitRequested through the vtable slot the bindings
        // patched; it quits the application, and the loop ends.
        [Fact]
        public void ClosingTheMainWindowQuitsTheApplication()
        {
            var start = new ProcessStartInfo("dotnet", "fentato.app.dll")
            {
                WorkingDirectory = AppContext.BaseDirectory,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            using var app = Process.Start(start);
            app.StandardInput.Close();
            var output = app.StandardOutput.ReadToEndAsync();
            var quit = app.WaitForExit(30000);
            if (!quit)
                app.Kill(true);
            Assert.True(quit, "the app did not quit");
            Assert.Equal(0, app.ExitCode);
            var lines = output.Result.Split('\n');
            Assert.Contains("FentatoGlue: window (untitled) shown", lines);
            Assert.Contains("FentatoGlue: application application/x-vnd.fentato: Quit()", lines);
            Assert.Contains("FentatoGlue: window (untitled): QuitRequested() returned true", lines);
            Assert.Contains("FentatoGlue: application application/x-vnd.fentato: message loop ended", lines);
        }
    }
}
