/*
 * Parses the command-line options into a Program instance and checks that the platform has a
 * high-resolution timer. It installs a console or file logger before anything is logged. It then
 * builds a factory with null audio and null analytics and passes it, together with the world file
 * and timeout, to a Dedicated server. The server is initialised and then run with the cancellation
 * token, and the process exits once Run returns.
 */
using Fentato.Dwergheim.Main;
using McMaster.Extensions.CommandLineUtils;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace Fentato.Dwergheim.DedicatedServer.Main
{
    internal class Program
    {
        /// <summary>
        /// CommandLineUtils sets this when it binds the arguments; it is null when --world is
        /// omitted and is passed to Dedicated unchanged.
        /// </summary>
        [Option(Description = "A base-64 encoded world file without an extension or a binary world with a .drg extension", LongName = "world", ShortName = "w")]
        public string WorldFilename { get; }

        /// <summary>
        /// Stays 0 when the option is omitted, and Dedicated receives that 0 unchanged.
        /// </summary>
        [Option(Description = "How long to wait, in seconds, with no clients before saving and exiting. If not specified does not save and exit. Saves to the provided world file, binary if it ends in .drg, else base-64 encoded. If no world file is specified, saves to a game-loadable file called 'LatestWorld.drg'", 
            LongName = "timeout-with-no-clients", ShortName = "t")]
        public int NoClientTimeout { get; }

        [Option(Description = "File to output log to. Outputs to standard output if not specified.",
            LongName = "log", ShortName = "l")]
        public string LogFile { get; }


        public static Task<int> Main(string[] args)
            => CommandLineApplication.ExecuteAsync<Program>(args);

        /// <summary>
        /// CommandLineUtils calls this after binding the options, and the int it returns becomes
        /// the exit code: -1 when there is no high-resolution timer, otherwise 0 after Run returns.
        /// </summary>
        private Task<int> OnExecuteAsync(IConsole console, CancellationToken token)
        {
            if (!Stopwatch.IsHighResolution)
            {
                Console.Error.WriteLine("Dedicated server requires a high-resolution timer. This platform does not have one.");
                Console.Error.WriteLine("Exiting.");
                return Task.FromResult(-1);
            }

            // A null or empty --log value selects console logging.
            if (string.IsNullOrEmpty(LogFile))
            {
                Log.Logger = new NonBlockingLogger(true);
            }
            else
            {
                Log.Logger = new NonBlockingFileLogger(LogFile);
            }

            var executingAssemblyVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            // Installs a plain SynchronizationContext on this thread before the server is built,
            // so code that reads SynchronizationContext.Current during Initialise or Run sees a
            // non-null context.
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());

            var appName = $"Fentato.DwergSaga.V{executingAssemblyVersion}";

            Log.Trace("Dwerg Saga Dedicated Server");
            Log.Trace($"AppName: {appName}");

            var factory = new DwergheimFactory(appName, new Shared.NullDwergheimAudioPlayer(), new Shared.NullAnalytics());
            var server = new Dedicated(factory, WorldFilename, NoClientTimeout);

            server.Initialise();
            // Ctrl+C only cancels the token: the process stays up until Run has saved the world.
            console.CancelKeyPress += (sender, e) => e.Cancel = true;
            // Blocks this thread, so the already-completed task below is returned only after the
            // server loop ends.
            server.Run(token);

            return Task.FromResult(0);
        }
    }
}
