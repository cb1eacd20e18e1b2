using System;
using System.ComponentModel;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Fentato.Dwergheim.Audio;
using Fentato.Analytics.Google;
using Fentato.Audio.Fmod;
using Fentato.Dwergheim.GameComponents;
using Fentato.Dwergheim.Main;
using Fentato.Dwergheim.Platform;
using Fentato.Dwergheim.Storage;

namespace Fentato.Dwergheim.SinglePlayer.Main
{
    public static class Program
    {
        /// <summary>
        /// One client is shared for the whole process and passed to the analytics tracker.
        /// </summary>
        static readonly HttpClient httpClient = new HttpClient();

        /// <summary>
        /// SetLastError lets LoadLib read the failure code through Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary", SetLastError = true)]
        public static extern IntPtr LoadLibrary(string dllToLoad);

        [STAThread]
        static void Main(String[] args)
        {
            var version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // Installs a default context on the main thread, so code that reads
            // SynchronizationContext.Current finds a non-null one.
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());

            // The FMOD libraries are loaded by full path before any audio object is created, so
            // later lookups by module name find them already in the process.
            LoadLib("FMOD/fmod.dll");
            LoadLib("FMOD/fmodstudio.dll");

            var appName = "Fentato.DwergSaga.V" + version;
            var audio = DwergheimAudioPlayer.CreateInstance(FmodAudio.CreateInstance(), new OptionsStorage());
            var tracker = new GoogleAnalytics("GOOGLE_ANALYTICS_TRACKING_ID", httpClient);
            var factory = new DwergheimFactory(appName, audio, tracker);

            // The using declaration disposes the game when Main returns after Run.
            using var game = new DwergheimGame(args, factory,
                                                new MousePressEventProvider(),
                                                new BrowserOpener(),
                                                new TextClipboard());
            game.Run();
        }

        static void LoadLib(string pathFromOutput)
        {
            // The path is resolved against the executable's folder, not the current working
            // directory.
            var fullPath = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, pathFromOutput));
            if (LoadLibrary(fullPath) == IntPtr.Zero)
            {
                // The code is read right after the failed call, before other calls can overwrite
                // it.
                var error = Marshal.GetLastWin32Error();
                var exception = new Win32Exception(error);
                // The numeric code is kept in Data alongside the system message that
                // Win32Exception derives from it.
                exception.Data.Add("LastWin32Error", error);
                throw new Exception($"can't load DLL {fullPath}", exception);
            }
        }
    }
}
