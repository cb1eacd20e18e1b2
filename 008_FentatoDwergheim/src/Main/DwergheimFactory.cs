/*
 * Implements DwergheimCreating by building concrete networking, simulation, server, storage and
 * script components on demand. Every non-virtual Create method returns a new instance. The audio
 * player and analytics given to the constructor are shared: the getters return them, and every
 * script runner also receives the same audio player. AppName is passed into each network factory.
 * The four virtual members return null here, so geolocation, authentication and cloud objects
 * exist only if a subclass overrides them.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Network;
using Fentato.Dwergheim.Scripted;
using Fentato.Dwergheim.Server;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.Geolocation;
using Fentato.Dwergheim.Shared.GameNetwork;
using Fentato.Dwergheim.Shared.Network;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Dwergheim.Simulation;
using Fentato.Dwergheim.Storage;
using Fentato.Filespace;

namespace Fentato.Dwergheim.Main
{
    internal class DwergheimFactory : DwergheimCreating
    {
        private readonly DwergheimAudioPlaying audioPlayer;
        private readonly Analysing analytics;
        /// <summary>
        /// The dedicated server builds this name from its assembly version, and
        /// CreateNetworkFactory passes it to NetworkFactory.
        /// </summary>
        public string AppName { get; }

        public DwergheimFactory(string appName, DwergheimAudioPlaying audioPlayer, Analysing analytics)
        {
            AppName = appName;
            this.audioPlayer = audioPlayer;
            this.analytics = analytics;
        }

        /// <summary>
        /// The two ports are forwarded unchanged, and no check is made that they differ.
        /// </summary>
        public GameNetworkCreating CreateGameNetworkFactory(NetworkCreating networkFactory, int lobbyPort, int gamePort)
        {
            return new GameNetworkFactory(networkFactory, lobbyPort, gamePort);
        }

        public NetworkCreating CreateNetworkFactory()
        {
            return new NetworkFactory(AppName);
        }

        public SimCreating CreateSimFactory()
        {
            return new SimFactory();
        }

        /// <summary>
        /// The two server variants take the same arguments, except that
        /// CreateDwergheimServerWithLocalTribe also takes a StoriedTribeState, and isHost is
        /// forwarded to both as given.
        /// </summary>
        public DwergheimServing CreateDwergheimServer(SimUpdating simulation, SimCreating simFactory,
            ScriptRunning scriptRunner, PeerToPeerNetworking network, UIEventHandling uiHandler, DwergheimAudioPlaying audio, bool isHost)
        {
            return new DwergheimServer(simulation, simFactory, scriptRunner, network, uiHandler, audio, isHost);
        }

        public DwergheimServing CreateDwergheimServerWithLocalTribe(SimUpdating simulation, SimCreating simFactory,
            ScriptRunning scriptRunner, StoriedTribeState localTribe, PeerToPeerNetworking network, UIEventHandling uiHandler, DwergheimAudioPlaying audio, bool isHost)
        {
            return new DwergheimServerWithLocalTribe(simulation, simFactory, scriptRunner, localTribe, network, uiHandler, audio, isHost);
        }

        public GameStoring CreateGameStorage()
        {
            return new GameStorage();
        }

        public OptionsStoring CreateOptionsStorage()
        {
            return new OptionsStorage();
        }

        /// <summary>
        /// Each runner gets a new FileHandler but shares the factory's audio player, not the audio
        /// argument that the server methods receive.
        /// </summary>
        public ScriptRunning CreateScriptRunner(string scriptRootFolder)
        {
            return new ScriptRunner(new FileHandler(), audioPlayer, scriptRootFolder);
        }

        public DwergheimAudioPlaying GetAudioPlayer()
        {
            return audioPlayer;
        }

        public Analysing GetAnalytics()
        {
            return analytics;
        }

        public virtual Geolocating CreateGeolocator()
        {
            return null;
        }

        public virtual Authenticating CreateAuthenticator()
        {
            return null;
        }

        /// <summary>
        /// The authenticator argument is ignored here, as it is in CreateCloudGame.
        /// </summary>
        public virtual Tribelike CreateCloudTribe(Authenticating authenticator)
        {
            return null;
        }

        public virtual CloudPlayable CreateCloudGame(Authenticating authenticator)
        {
            return null;
        }
    }
}
