namespace fentato
{
    using System;

    /// <summary>
    /// The app's start: the application, its main window shown, and the application's message loop
    /// until it quits.
    /// </summary>
    public static class Program
    {
        public static int Main()
        {
            var application = new Application();
            var window = new MainWindow();
            window.Show();
            application.Run();
            // The window quits and deletes itself on its own thread; its wrapper stays reachable
            // until the loop has ended.
            GC.KeepAlive(window);
            application.Dispose();
            return 0;
        }
    }
}
