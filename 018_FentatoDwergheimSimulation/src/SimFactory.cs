/*
 * Builds simulations for callers that only know the SimCreating interface, passing every request
 * straight to static constructors on SimWithLocalTribe or Sim. Methods that take a local tribe id,
 * tribe state or tribe stories go to SimWithLocalTribe, and the rest go to Sim. The class holds no
 * state, so calls can come in any order.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Dwergheim.Simulation.Tribalism;

namespace Fentato.Dwergheim.Simulation
{
  public class SimFactory : SimCreating
  {
    /// <summary>
    /// Unlike the overload below, this one also ties the generated world to a local tribe and
    /// starts its story at storyDate.
    /// </summary>
    public SimUpdating CreateGeneratedSim(string localTribeId, Size size, DwergDateTime storyDate, int seed, UIEventHandling uiHandler, DwergheimAudioPlaying audio)
    {
      return SimWithLocalTribe.CreateGeneratedSim(localTribeId, size, storyDate, seed, uiHandler, audio);
    }

    public SimUpdating CreateGeneratedSim(Size size, int seed, UIEventHandling uiHandler, DwergheimAudioPlaying audio)
    {
      return Sim.CreateGeneratedSim(size, seed, uiHandler, audio);
    }

    /// <summary>
    /// Returns only generated state, not a running sim, and passes universeOffset on to Sim.
    /// </summary>
    public SimState CreateGeneratedSimState(Size size, Location universeOffset, int seed)
    {
      return Sim.CreateGeneratedSimState(size, universeOffset, seed);
    }

    public SimUpdating CreateHostSimFromState(string localTribeId, DwergDateTimeState storyDateState, SimState state, UIEventHandling uiHandler, DwergheimAudioPlaying audio)
    {
      return SimWithLocalTribe.CreateHostSimFromState(localTribeId, storyDateState, state, uiHandler, audio);
    }

    /// <summary>
    /// Has no local tribe, so it uses Sim's host constructor.
    /// </summary>
    public SimUpdating CreateSimFromState(SimState state, UIEventHandling uiHandler, DwergheimAudioPlaying audio)
    {
      return Sim.CreateHostSimFromState(state, uiHandler, audio);
    }

    public SimUpdating CreatePeerSim(TribeState localTribe, SimState state, UIEventHandling uiHandler, DwergheimAudioPlaying audio)
    {
      return SimWithLocalTribe.CreatePeerSim(localTribe, state, uiHandler, audio);
    }

    public SimUpdating RecreatePeerSim(TribeState localTribe, SimState state, UIEventHandling uiHandler, DwergheimAudioPlaying audio)
    {
      return SimWithLocalTribe.RecreatePeerSim(localTribe, state, uiHandler, audio);
    }

    /// <summary>
    /// Rebuilds a peer from the local tribe's id and stories rather than from a full TribeState.
    /// </summary>
    public SimUpdating RecreatePeerSimFromState(string localTribeId, List<StoryState> localTribeStories, SimState state, UIEventHandling uiHandler, DwergheimAudioPlaying audio)
    {
      return SimWithLocalTribe.RecreatePeerSimFromState(localTribeId, localTribeStories, state, uiHandler, audio);
    }

    /// <summary>
    /// Each call returns a new TribeCreator bound to the given tribe id.
    /// </summary>
    public TribeCreating CreateTribeFactory(string localTribeId)
    {
      return new TribeCreator(localTribeId);
    }
  }
}
