/*
 * Declares the ways to get a simulation. It can be generated from a size and seed, with or without
 * a local tribe id and story date. It can also be built from a SimState for host, plain or peer
 * use, where the peer variants take the local TribeState or a tribe id with its stories.
 * CreateGeneratedSimState returns a SimState instead of a SimUpdating. Every SimUpdating builder
 * takes the UI handler and the audio player, and CreateTribeFactory is keyed by a local tribe id.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;

namespace Fentato.Dwergheim.Shared
{
    public interface SimCreating
	{
		SimUpdating CreateGeneratedSim(
			string localTribeId,
			Size size,
			DwergDateTime storyDate,
			int seed,
			UIEventHandling uiHandler,
			DwergheimAudioPlaying audio
		);
		
		SimUpdating CreateGeneratedSim(Size size, int seed, UIEventHandling uiHandler, DwergheimAudioPlaying audio);
		
		SimState CreateGeneratedSimState(Size size, Location universeOffset, int seed);
		
		SimUpdating CreatePeerSim(TribeState localTribe, SimState state, UIEventHandling uiHandler, DwergheimAudioPlaying audio);
		SimUpdating RecreatePeerSim(TribeState localTribe, SimState state, UIEventHandling uiHandler, DwergheimAudioPlaying audio);

		SimUpdating CreateHostSimFromState(
	        string localTribeId,
	        DwergDateTimeState storyDateState,
	        SimState state,
	        UIEventHandling uiHandler,
	        DwergheimAudioPlaying audio
		);
		SimUpdating CreateSimFromState(SimState state, UIEventHandling uiHandler, DwergheimAudioPlaying audio);

		SimUpdating RecreatePeerSimFromState(
		    string localTribeId,
		    System.Collections.Generic.List<StoryState> localTribeStories,
		    SimState state,
		    UIEventHandling uiHandler,
		    DwergheimAudioPlaying audio
	    );

		TribeCreating CreateTribeFactory(string localTribeId);
	}
}
