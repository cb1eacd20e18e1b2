/*
 * Declares the factory that builds the game's services, and its signatures show how their outputs
 * feed one another. The network factory is passed into the game network factory. The sim factory,
 * a script runner and the audio player are inputs to both server builders. The authenticator is
 * passed into the cloud tribe and cloud game builders. The two server builders take the same
 * arguments, except that one also takes a local StoriedTribeState.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.GameNetwork;
using Fentato.Dwergheim.Shared.Geolocation;
using Fentato.Dwergheim.Shared.Network;
using Fentato.Dwergheim.Shared.UI;

namespace Fentato.Dwergheim.Shared
{
    public delegate void FindCompletionListener(string thingFound);
    public delegate bool JobSucceededListener(Location location);
        
    public interface DwergheimCreating
    {
        string AppName { get; }

        NetworkCreating CreateNetworkFactory();
        GameNetworkCreating CreateGameNetworkFactory(NetworkCreating networkFactory, int lobbyPort, int gamePort);
        SimCreating CreateSimFactory();
        DwergheimServing CreateDwergheimServer(SimUpdating simulation, SimCreating simFactory, ScriptRunning scriptRunner, PeerToPeerNetworking network, UIEventHandling uiHandler, DwergheimAudioPlaying audio, bool isHost);
        DwergheimServing CreateDwergheimServerWithLocalTribe(SimUpdating simulation, SimCreating simFactory, ScriptRunning scriptRunner, StoriedTribeState localTribe, PeerToPeerNetworking network, UIEventHandling uiHandler, DwergheimAudioPlaying audio, bool isHost);

        GameStoring CreateGameStorage();
        OptionsStoring CreateOptionsStorage();
        
        ScriptRunning CreateScriptRunner(string scriptRootFolder);

        DwergheimAudioPlaying GetAudioPlayer();
        Analysing GetAnalytics();

        Geolocating CreateGeolocator();
        Authenticating CreateAuthenticator();
        Tribelike CreateCloudTribe(Authenticating authenticator);

        CloudPlayable CreateCloudGame(Authenticating authenticator);
    }
}
