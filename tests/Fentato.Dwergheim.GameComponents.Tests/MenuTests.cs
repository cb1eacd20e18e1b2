/*
 * Exercises the title menu through a real DwergheimGame built by MenuFactory, which wraps
 * TestFactory and lets a test swap in its own audio player and analytics tracker. Each test runs
 * inside a UserFolder scope and drives the screens with PlayerMouse clicks, whose frames go
 * through UserInterface.Update and PostUpdate. Buttons are found by their position in the window's
 * layout tree, so reordering the options screens shifts the indexes these tests use. The doubles
 * at the bottom record what reaches the edges: the tracker's HTTP forms, log lines and FMOD-level
 * looped sounds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Fentato.Analytics.Google;
using Fentato.Audio;
using Fentato.Dwergheim.Audio;
using Fentato.Dwergheim.Client;
using Fentato.Dwergheim.GameComponents.Launch;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Platform;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.GameNetwork;
using Fentato.Dwergheim.Shared.Geolocation;
using Fentato.Dwergheim.Shared.Network;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Dwergheim.Storage;
using Fentato.Dwergheim.UI.Screens.Options;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using TexturePackerLoader;
using Xunit;
using Keys = Fentato.UI.Keys;

namespace Fentato.Dwergheim.GameComponents.Tests
{
    /// <summary>
    /// The title menu's jobs as the player reaches them: the start, the options, the credits'
    /// links, the menu music and the analytics opt-in.
    /// </summary>
    [Collection("user folder")]
    public class MenuTests
    {
        /// <summary>
        /// Static, so one recorder serves every test of the class and its Looping map carries over
        /// from test to test; only the music test wires it into a game.
        /// </summary>
        private static readonly RecordingAudio Fmod = new RecordingAudio();
        private readonly PlayerMouse mouse = new PlayerMouse();

        public MenuTests()
        {
            // Runs before each test, since xUnit builds a new instance per test. It gives every
            // screen fonts that measure text without any texture.
            PlayerMouse.UseBlankFonts();
        }

        /// <summary>
        /// The start makes the player's folders and a logger whose lines reach the trace output.
        /// </summary>
        [Fact]
        public void StartMakesTheUserFoldersAndLogsToTheTraceOutput()
        {
            using (new UserFolder())
            {
                var trace = new StringWriter();
                var listener = new TextWriterTraceListener(trace);
                // Removes the save folder so that the later check can only pass if the start makes
                // it again.
                Directory.Delete(Files.SaveDirectory());
                // Added before the game exists so that the logger made at the start already has
                // this listener to reach.
                Trace.Listeners.Add(listener);
                try
                {
                    new MenuFactory().Game(mouse);

                    Log.Trace("started");
                    // Flushed at both levels so the line has reached the StringWriter before it is
                    // read.
                    Log.Logger.Flush();
                    listener.Flush();
                    Assert.True(Directory.Exists(Files.SaveDirectory()));
                    // The leading space matches the message after whatever prefix the logger
                    // writes ahead of it.
                    Assert.Contains(" started", trace.ToString());
                }
                finally
                {
                    // Trace.Listeners is process-wide, so the listener comes off even when an
                    // assertion fails, and later tests' trace stays out of this writer.
                    Trace.Listeners.Remove(listener);
                }
            }
        }

        /// <summary>
        /// Options → Keyboard lists each command once; a key pressed in a field and saved there
        /// drives the key bindings of the next start.
        /// </summary>
        [Fact]
        public void KeyboardOptionsListEachCommandOnceAndTheirKeyHoldsAfterARestart()
        {
            using (new UserFolder())
            {
                var factory = new MenuFactory();
                using var game = factory.Game(mouse);
                var ui = Options(game, factory);

                // The first plain button of the options screen opens the keyboard screen.
                mouse.Click(ui, Buttons(ui.TopWindow())[0]);
                var fields = PlayerMouse.Descendants(ui.TopWindow()).OfType<KeyField>().ToList();
                // Distinct drops enum names that share a value, and obsolete commands get no
                // field. For example, 12 live commands give 24 fields, two per command.
                var commands = Enum.GetValues<KeyboardCommand>().Distinct().Count(command => !command.IsObsolete());
                Assert.Equal(2 * commands, fields.Count);
                // Focuses the first key field and then presses K; the Update and PostUpdate that
                // follow let the field take the key.
                mouse.Click(ui, fields[0]);
                ui.OnKeyDown(Keys.K);
                ui.Update(new GameTime());
                ui.PostUpdate();
                // The first button on the keyboard screen saves and goes back, as the next
                // assertion on OptionsScreen shows.
                mouse.Click(ui, Buttons(ui.TopWindow())[0]);

                Assert.IsType<OptionsScreen>(ui.TopWindow());
                // A fresh KeyboardMapper over a fresh OptionsStorage sees only what was saved, as
                // the next start would. K now maps to ViewTool, the command of the first field.
                Assert.Equal(KeyboardCommand.ViewTool, new KeyboardMapper(new OptionsStorage()).KeyBindings()[(ushort)Keys.K]);
            }
        }

        /// <summary>
        /// Credits' links go to the game's browser opener; with no opener on the machine the link
        /// is logged and the game goes on.
        /// </summary>
        [Fact]
        public void CreditsLinkWithNoOpenerOnTheMachineIsLoggedAndTheGameGoesOn()
        {
            // PATH is process-wide, so it is kept here and put back in finally; the emptied value
            // must not leak into other tests.
            var path = Environment.GetEnvironmentVariable("PATH");
            // An empty temporary folder becomes the only PATH entry, so no program that opens
            // links can be found.
            var empty = Directory.CreateTempSubdirectory().FullName;
            var log = new RecordingLog();
            using (new UserFolder())
            {
                using var game = new MenuFactory().Game(mouse, new BrowserOpener());
                // Set after the game is made, so the recording log is the one in place when the
                // link is opened.
                Log.Logger = log;
                Environment.SetEnvironmentVariable("PATH", empty);
                try
                {
                    // Must return without throwing; the assertion after the scope then looks for
                    // the logged failure.
                    game.Components.OfType<UserInterface>().Single().OpenUrl(new Uri("https://monogame.net/"));
                }
                finally
                {
                    Environment.SetEnvironmentVariable("PATH", path);
                    // The folder is still empty here, which Directory.Delete without recursion
                    // requires.
                    Directory.Delete(empty);
                }
            }

            Assert.Contains(log.Lines, line => line.Contains("Unable to open https://monogame.net/"));
        }

        /// <summary>
        /// The menu music loops through the audio player at FMOD level until play starts; a world
        /// made in play ends the old world's loops; quitting to the title stops the game's sounds
        /// and brings the menu music back.
        /// </summary>
        [Fact]
        public void MenuMusicStopsWhenPlayStartsAndComesBackOnQuit()
        {
            using (new UserFolder())
            {
                // The real audio player sits over the static recorder, so the loops it starts and
                // stops show up in Fmod.Looping.
                var factory = new MenuFactory { Audio = DwergheimAudioPlayer.CreateInstance(Fmod, new OptionsStorage()) };
                using var game = factory.Game(mouse);
                game.StartGameplay(new JoinedNetwork(), new TribeStorage("peer"));
                var gameplay = game.Components.OfType<Gameplay>().Single();
                gameplay.Update(new GameTime());
                // Plants a loop entry so that the new world's start can be seen ending it.
                Fmod.Looping["Music/springTheme"] = 99;

                gameplay.OnNewWorldContinue(new SimState { Version = 1, World = new WorldState { Name = "Next" } });
                Assert.Empty(Fmod.Looping);
                // Planted the same way, to show that quitting clears the game's sounds before the
                // menu music starts again.
                Fmod.Looping["InGame/AMB/waterStream"] = 99;
                gameplay.OnQuit();
                // Only the menu theme is left, so quitting both stopped every other loop and
                // restarted the menu music.
                Assert.Equal(new[] { "Music/openGame" }, Fmod.Looping.Keys);
                game.StartGameplay(new JoinedNetwork(), new TribeStorage("peer"));
                // Starting play again stops the menu theme as well.
                Assert.Empty(Fmod.Looping);
            }
        }

        /// <summary>
        /// Analytics say nothing until the player opts in under Options; then the session's start
        /// goes to the tracker's host, and with no network there the game goes on.
        /// </summary>
        [Fact]
        public void OptingInUnderOptionsSendsTheSessionStartAndNoNetworkIsQuiet()
        {
            using (new UserFolder())
            {
                // Every request to this host is recorded and then fails as if there were no
                // network.
                var host = new OfflineHost();
                var factory = new MenuFactory { Analytics = new GoogleAnalytics("tracker", new HttpClient(host)) };
                using var game = factory.Game(mouse);
                game.StartGameplay(new JoinedNetwork(), new TribeStorage("peer"));
                // A full start and quit before opting in; the next line checks that no form went
                // out.
                game.QuitGameplay();
                Assert.Empty(host.Forms);

                var ui = Options(game, factory);
                // The fourth plain button opens the analytics screen, whose only checkbox is the
                // opt-in.
                mouse.Click(ui, Buttons(ui.TopWindow())[3]);
                mouse.Click(ui, PlayerMouse.Descendants(ui.TopWindow()).OfType<CheckBox>().Single());
                // The first button saves the choice and returns.
                mouse.Click(ui, Buttons(ui.TopWindow())[0]);
                // The start after opting in sends one event. The host throws, and the game has to
                // carry on for the assertions below to run at all.
                game.StartGameplay(new JoinedNetwork(), new TribeStorage("peer"));

                Assert.True(new OptionsStorage().LoadAnalyticOptions().IsPermitted);
                var form = Assert.Single(host.Forms);
                Assert.Contains("ea=StartGameplay", form);
                // The form carries the event action as ea and, as cid, the anonymous id saved with
                // the opt-in.
                Assert.Contains("cid=" + new OptionsStorage().LoadAnalyticOptions().AnonymousId, form);
            }
        }

        /// <summary>
        /// The options menu the title opens, as LaunchComponent.OnOptions builds it.
        /// </summary>
        private static UserInterface Options(DwergheimGame game, MenuFactory factory)
        {
            var ui = game.Components.OfType<UserInterface>().Single();
            // This LaunchComponent is only handed to OptionsScreen; it is not added to the game's
            // components.
            var launch = new LaunchComponent(factory, game, new GameStorage(), ui);
            // Builds the screen for a 1280 by 720 view with the blank sprite sheet. The factory's
            // options storage is asked for twice, once for the key mapper and once for the screen.
            ui.PushWindow(new OptionsScreen(launch, new KeyboardMapper(factory.CreateOptionsStorage()), new Point(1280, 720), ui, PlayerMouse.BlankSheet(), factory.GetAudioPlayer(), game.graphicsManager, factory.GetAnalytics(), factory.CreateOptionsStorage()));
            return ui;
        }

        /// <summary>
        /// CheckBox counts as a Button, so it is filtered out. The indexes the tests use count
        /// plain buttons only, in tree order with each parent before its children.
        /// </summary>
        private static List<Button> Buttons(Layout layout) =>
            PlayerMouse.Descendants(layout).OfType<Button>().Where(button => button is not CheckBox).ToList();

        /// <summary>
        /// The game's factory of the other tests, with the audio player and tracker a test gives.
        /// </summary>
        private class MenuFactory : DwergheimCreating
        {
            /// <summary>
            /// Every member not about audio, analytics or the cloud forwards to a TestFactory, so
            /// the server is its RecordingServer and storage is real.
            /// </summary>
            private readonly TestFactory game = new TestFactory();
            /// <summary>
            /// The defaults keep the game quiet; init lets a test give its own player or tracker
            /// while building the factory.
            /// </summary>
            public DwergheimAudioPlaying Audio { get; init; } = new NullDwergheimAudioPlayer();
            public Analysing Analytics { get; init; } = new GoogleAnalytics("tracker", null);

            public string AppName => game.AppName;
            public NetworkCreating CreateNetworkFactory() => game.CreateNetworkFactory();
            public GameNetworkCreating CreateGameNetworkFactory(NetworkCreating networkFactory, int lobbyPort, int gamePort) => game.CreateGameNetworkFactory(networkFactory, lobbyPort, gamePort);
            public SimCreating CreateSimFactory() => game.CreateSimFactory();
            public DwergheimServing CreateDwergheimServer(SimUpdating simulation, SimCreating simFactory, ScriptRunning scriptRunner, PeerToPeerNetworking network, UIEventHandling uiHandler, DwergheimAudioPlaying audio, bool isHost) => game.CreateDwergheimServer(simulation, simFactory, scriptRunner, network, uiHandler, audio, isHost);
            public DwergheimServing CreateDwergheimServerWithLocalTribe(SimUpdating simulation, SimCreating simFactory, ScriptRunning scriptRunner, StoriedTribeState localTribe, PeerToPeerNetworking network, UIEventHandling uiHandler, DwergheimAudioPlaying audio, bool isHost) => game.CreateDwergheimServerWithLocalTribe(simulation, simFactory, scriptRunner, localTribe, network, uiHandler, audio, isHost);
            public GameStoring CreateGameStorage() => game.CreateGameStorage();
            public OptionsStoring CreateOptionsStorage() => game.CreateOptionsStorage();
            public ScriptRunning CreateScriptRunner(string scriptRootFolder) => game.CreateScriptRunner(scriptRootFolder);
            public DwergheimAudioPlaying GetAudioPlayer() => Audio;
            public Analysing GetAnalytics() => Analytics;
            public Geolocating CreateGeolocator() => null;
            public Authenticating CreateAuthenticator() => null;
            public Tribelike CreateCloudTribe(Authenticating authenticator) => null;
            public CloudPlayable CreateCloudGame(Authenticating authenticator) => null;

            /// <summary>
            /// The opener defaults to null; the credits test passes a real BrowserOpener. The
            /// clipboard is a plain text one.
            /// </summary>
            internal DwergheimGame Game(MousePressEventProviding mouse, BrowserOpening opener = null) =>
                new DwergheimGame(new string[0], this, mouse, opener, new TextClipboard());
        }

        /// <summary>
        /// The tracker's host as this machine has it: no network. It keeps the forms it was sent.
        /// </summary>
        private class OfflineHost : HttpMessageHandler
        {
            public readonly List<string> Forms = new List<string>();

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                // Reads the body synchronously so the form is kept before the throw ends the call.
                Forms.Add(request.Content.ReadAsStringAsync().Result);
                // Acts as no network: the send fails, and the analytics test needs the game to
                // handle that failure and go on.
                throw new HttpRequestException("No network");
            }
        }

        private class RecordingLog : Logging
        {
            public readonly List<string> Lines = new List<string>();

            public void WriteLine(string line) => Lines.Add(line);

            public void Flush() { }
        }

        /// <summary>
        /// The FMOD level under the game's audio player: it keeps the looped events playing.
        /// </summary>
        private class RecordingAudio : AudioPlaying
        {
            /// <summary>
            /// Maps a looped event name to its handle. There is one entry per name, so starting the
            /// same name again replaces its handle.
            /// </summary>
            public readonly Dictionary<string, nint> Looping = new Dictionary<string, nint>();
            private nint handle;

            public void LoadSoundBank(string name) { }
            public void UnloadSoundBank(string name) { }
            public void SetListenerAttributes(float x, float y, float z, float speedX, float speedY, float speedZ, float unitForwardX, float unitForwardY, float unitForwardZ, float unitUpX, float unitUpY, float unitUpZ) { }
            public void Update() { }
            public void PlaySound(string name) { }
            public void Play3DSound(string name, float x, float y, float z, float speedX, float speedY, float speedZ, float unitForwardX, float unitForwardY, float unitForwardZ, float unitUpX, float unitUpY, float unitUpZ, float volume = 1f, float pitch = 1f) { }
            public nint PlayLooped3DSound(string name, float x, float y, float z, float speedX, float speedY, float speedZ, float unitForwardX, float unitForwardY, float unitForwardZ, float unitUpX, float unitUpY, float unitUpZ) => PlayLoopedSound(name);
            /// <summary>
            /// Pre-increment makes the first handle 1, so no loop is ever given 0.
            /// </summary>
            public nint PlayLoopedSound(string name) => Looping[name] = ++handle;
            /// <summary>
            /// Finds the name by handle. With no match, FirstOrDefault gives a null key and ??
            /// turns it into an empty string, since Dictionary.Remove throws on null. For example,
            /// stopping handle 7 when only springTheme is held under 99 removes nothing.
            /// </summary>
            public void StopLoopedSound(nint handle) => Looping.Remove(Looping.FirstOrDefault(loop => loop.Value == handle).Key ?? "");
            /// <summary>
            /// Clears every entry, which is how the music test sees all loops end.
            /// </summary>
            public void StopAllSounds() => Looping.Clear();
            public void OnExit() { }
            public void SetBusVolume(string name, float portion) { }
            public void SetBusPitch(string name, float factor) { }
            public void SetInstanceVolume(nint handle, float portion) { }
            public void SetGlobalParameter(string name, float value) { }
            public int GetSoundLength(string name) => 0;
        }
    }
}
