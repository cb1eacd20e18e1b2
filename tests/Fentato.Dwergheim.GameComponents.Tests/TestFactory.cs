/*
 * Builds the game's factory for component tests: real storage and game networking, a recording
 * server, a silent audio player and analytics that write into a shared list. Every server it is
 * asked for is the same RecordingServer, so a test reads the commands gameplay sent from
 * factory.Server. Analytics events land in Events as action then label, and tests compare them
 * with the expected order of starts and ends. StillMouse, RecordingServer and JoinedNetwork give
 * fixed answers, so gameplay can run as a LAN client with no simulation behind it.
 */
using System;
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Server;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.GameNetwork;
using Fentato.Dwergheim.Shared.Geolocation;
using Fentato.Dwergheim.Shared.Network;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Dwergheim.Storage;
using Fentato.MonoGameUI;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Fentato.Dwergheim.GameComponents.Tests
{
    /// <summary>
    /// The game's factory with the real storage and game networking, no simulation (its server is
    /// the recorder below) and analytics that remember what they were sent.
    /// </summary>
    internal class TestFactory : DwergheimCreating
    {
        /// <summary>
        /// Filled by the analytics below as "action label"; for example, action StartGameplay with
        /// label SinglePlayer gives "StartGameplay SinglePlayer".
        /// </summary>
        public readonly List<string> Events = new List<string>();
        public readonly RecordingServer Server = new RecordingServer();
        private readonly DwergheimAudioPlaying audio = new NullDwergheimAudioPlayer();
        private readonly RecordingAnalytics analytics;

        /// <summary>
        /// The analytics share the Events list, so what they record is read straight off the
        /// factory.
        /// </summary>
        public TestFactory() => analytics = new RecordingAnalytics(Events);

        public string AppName => "Tests";
        public NetworkCreating CreateNetworkFactory() => null;
        /// <summary>
        /// A real game network factory, built over the null network factory that
        /// CreateNetworkFactory returns.
        /// </summary>
        public GameNetworkCreating CreateGameNetworkFactory(NetworkCreating networkFactory, int lobbyPort, int gamePort) => new GameNetworkFactory(networkFactory, lobbyPort, gamePort);
        public SimCreating CreateSimFactory() => null;
        /// <summary>
        /// Both server methods ignore their arguments and return the same recorder.
        /// </summary>
        public DwergheimServing CreateDwergheimServer(SimUpdating simulation, SimCreating simFactory, ScriptRunning scriptRunner, PeerToPeerNetworking network, UIEventHandling uiHandler, DwergheimAudioPlaying audio, bool isHost) => Server;
        public DwergheimServing CreateDwergheimServerWithLocalTribe(SimUpdating simulation, SimCreating simFactory, ScriptRunning scriptRunner, StoriedTribeState localTribe, PeerToPeerNetworking network, UIEventHandling uiHandler, DwergheimAudioPlaying audio, bool isHost) => Server;
        public GameStoring CreateGameStorage() => new GameStorage();
        public OptionsStoring CreateOptionsStorage() => new OptionsStorage();
        public ScriptRunning CreateScriptRunner(string scriptRootFolder) => null;
        public DwergheimAudioPlaying GetAudioPlayer() => audio;
        public Analysing GetAnalytics() => analytics;
        public Geolocating CreateGeolocator() => null;
        public Authenticating CreateAuthenticator() => null;
        public Tribelike CreateCloudTribe(Authenticating authenticator) => null;
        public CloudPlayable CreateCloudGame(Authenticating authenticator) => null;

        /// <summary>
        /// Starts with no arguments, a mouse that never reports, and no browser opener or
        /// clipboard.
        /// </summary>
        internal DwergheimGame Game() => new DwergheimGame(new string[0], this, new StillMouse(), null, null);
    }

    /// <summary>
    /// Records events whatever the opt-in, since Enable and Disable do nothing.
    /// </summary>
    internal class RecordingAnalytics : Analysing
    {
        private readonly List<string> events;

        public RecordingAnalytics(List<string> events) => this.events = events;

        public void Enable(string anonymousUserId) { }
        public void Disable() { }
        public void SendEvent(string eventCatagory, string eventAction, string eventLabel) => events.Add(eventAction + " " + eventLabel);
        /// <summary>
        /// Category and value are dropped; only action and label are kept, joined by a space.
        /// </summary>
        public void SendEvent(string eventCatagory, string eventAction, string eventLabel, long eventValue) => events.Add(eventAction + " " + eventLabel);
    }

    internal class StillMouse : MousePressEventProviding
    {
        /// <summary>
        /// Null mouse states: this mouse never reports a position or a button.
        /// </summary>
        public Tuple<MouseState, MouseState> MouseStates => null;
        public void Initialize(Game game) { }
        public void OnNewFrame() { }
    }

    /// <summary>
    /// The game server as Gameplay sees it: it keeps the job commands it is handed.
    /// </summary>
    internal class RecordingServer : DwergheimServing
    {
        public readonly List<JobCommand> Commands = new List<JobCommand>();

        public bool IsPaused => false;
        public ulong GameTick => 0;
        public int PlaySpeed => 1;
        public SimUpdating Simulation => null;
        /// <summary>
        /// Matches the local peer id of JoinedNetwork and the "peer" TribeStorage the tests open.
        /// </summary>
        public string LocalTribeId => "peer";
        public bool IsGameRunning => false;
        /// <summary>
        /// Kept in order, so a test can match the first command to the allow and the second to the
        /// ban.
        /// </summary>
        public void HandleJobCommand(JobCommand command) => Commands.Add(command);
        public void TogglePause() { }
        public void AdvanceGameOneTick() { }
        public void AddTribe(TribeState tribe) { }
        public void SpawnTribes(List<StoryState> storyStates, SimState simState) { }
        public void UpdateStartGame(float deltaSeconds) { }
        public void Update(long deltaTicks) { }
        public void SetPlaySpeed(int multiplier) { }
        public StoriedTribeState LocalTribeStateForSave() => null;
        public void ReceiveData(byte[] data, string from) { }
        public void PeerDisconnected(string peerId) { }
        public void NewPeerConnected(string newRemotePeerId) { }
        public void HostDisconnected() { }
    }

    /// <summary>
    /// A LAN client's network once it has joined its host.
    /// </summary>
    internal class JoinedNetwork : PeerToPeerNetworking
    {
        /// <summary>
        /// Set by Shutdown, so tests can see that quitting shut the network.
        /// </summary>
        public bool IsShutDown;

        /// <summary>
        /// Gameplay sets this to its server; the client test checks that it is the factory's
        /// recorder.
        /// </summary>
        public DataReceiving DataReceiver { get; set; }
        /// <summary>
        /// A joined client: not the host, one remote peer named host, and fully connected over the
        /// network.
        /// </summary>
        public bool IsHost => false;
        public int PeerCount => 1;
        public string LocalPeerId => "peer";
        public IReadOnlyCollection<string> RemotePeerIds => new[] { "host" };
        public bool IsNetworkFullyConnected => true;
        public bool IsLocal => false;
        public bool IsNetworkGame => true;
        public string HostIpAddress => "127.0.0.1";
        public bool IsClientCloudGame => false;
        public void SetupServer() { }
        public void UpdateConnectivity(float deltaSeconds) { }
        public void SendData(byte[] data) { }
        public void SendDataToPeer(string peerId, byte[] data) { }
        public void SendDataToPeers(IEnumerable<string> peerIds, byte[] data) { }
        public Dictionary<string, float> PeerRoundTripTimes() => new Dictionary<string, float>();
        public void Shutdown() => IsShutDown = true;
    }
}
