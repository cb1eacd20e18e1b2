/*
 * Specializes Sim for one player's tribe: nearly every query, view-model build and save step
 * passes localTribeId to the world, so results are filtered or drawn from that tribe's point of
 * view. The static factories build a World either freshly or from saved SimState, then may add one
 * tribe, rebuild every tribe, or generate content. SpawnTribes and RecreateTribes set up a cycle
 * of local agent ids with the leader first; NextLocalAgent and BringAgentToFront walk that cycle,
 * and Update rebuilds it whenever the agent count changes. Saving writes current members, pets,
 * seed and checksum back into the tribe records.
 */
using Fentato;
using Fentato.MathExtensions;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Tribalism;
using System.Collections.Generic;
using System.Linq;
using System;

namespace Fentato.Dwergheim.Simulation
{
    internal class SimWithLocalTribe : Sim
    {
        /// <summary>
        /// Owner identity of the player's tribe, compared against TribeId and OwnerIdentity
        /// everywhere to select local agents, colours and UI events.
        /// </summary>
        readonly string localTribeId;
        /// <summary>
        /// Local agent ids with the leader at index 0 and the rest in ascending id order; rebuilt
        /// by SpawnTribes, RecreateTribes and Update.
        /// </summary>
        List<ThingId> localTribeCycle = new List<ThingId>();
        /// <summary>
        /// Position in localTribeCycle of the agent the next NextLocalAgent call returns; Update
        /// resets it to 0 when it falls outside the list.
        /// </summary>
        int localTribeCycleIndex = 0;

        public override float PerFrameOutdoorTilePercentage => world.PerFrameOutdoorTilePercentage;
        public override float PerFrameWaterTilePercentage => world.PerFrameWaterTilePercentage;

        /// <summary>
        /// Builds a new world from size, seed and date and runs GenerateWorld before returning,
        /// unlike CreateHostSim, which leaves the world ungenerated.
        /// </summary>
        public static SimWithLocalTribe CreateGeneratedSim(string localTribeId, Fentato.Dwergheim.Models.Size size, DwergDateTime storyDate, Int32 seed, UIEventHandling uiHandler, DwergheimAudioPlaying audio)
        {
            var instance = new SimWithLocalTribe(localTribeId, new World(size, seed, storyDate, audio), uiHandler, audio);
            instance.GenerateWorld();
            return instance;
        }

        /// <summary>
        /// Restores the world from saved state and adds just the given local tribe.
        /// </summary>
        public static SimWithLocalTribe CreatePeerSim(TribeState localTribe, SimState state, UIEventHandling uiHandler, DwergheimAudioPlaying audio)
        {
            var instance = new SimWithLocalTribe(localTribe.OwnerIdentity, new World(state.World, audio), uiHandler, audio);
            instance.AddTribe(localTribe);
            return instance;
        }

        /// <summary>
        /// Same as CreatePeerSim, but first stamps the tribe with this world's seed and checksum;
        /// SpawnTribes then finds the seed equal and adds no arrival event.
        /// </summary>
        public static SimWithLocalTribe RecreatePeerSim(TribeState localTribe, SimState state, UIEventHandling uiHandler, DwergheimAudioPlaying audio)
        {
            var instance = new SimWithLocalTribe(localTribe.OwnerIdentity, new World(state.World, audio), uiHandler, audio);
            localTribe.LastWorldInitialSeed = instance.world.InitialSeed;
            localTribe.LastWorldChecksumWithoutAgents = instance.world.CalculateChecksumWithoutAgentsOrFauna();
            instance.AddTribe(localTribe);
            return instance;
        }

        /// <summary>
        /// Restores the world with an explicit story date and adds no tribes.
        /// </summary>
        public static SimWithLocalTribe CreateHostSimFromState(string localTribeId, DwergDateTimeState storyDateState, SimState state, UIEventHandling uiHandler, DwergheimAudioPlaying audio)
        {
            var instance = new SimWithLocalTribe(localTribeId, new World(state.World, storyDateState, audio), uiHandler, audio);
            return instance;
        }

        /// <summary>
        /// Restores the world and rebuilds every tribe from state.Tribes, together with the local
        /// tribe's stories.
        /// </summary>
        public static SimWithLocalTribe RecreatePeerSimFromState(string localTribeId, List<StoryState> localTribeStories, SimState state, UIEventHandling uiHandler, DwergheimAudioPlaying audio)
        {
            var instance = new SimWithLocalTribe(localTribeId, new World(state.World, audio), uiHandler, audio);
            instance.RecreateTribes(state.Tribes, localTribeStories);
            return instance;
        }

        internal static SimWithLocalTribe CreateHostSim(
            string localTribeId,
            Fentato.Dwergheim.Models.Size size,
            UIEventHandling uiHandler,
            DwergheimAudioPlaying audio,
            DwergDateTime storyDate,
            Int32 seed)
        {
            var instance = new SimWithLocalTribe(localTribeId, new World(size, seed, storyDate, audio), uiHandler, audio);
            return instance;
        }

        /// <summary>
        /// Seeds the agent generator from world.CurrentRandomSeed, so generated agents follow the
        /// world's random state.
        /// </summary>
        internal SimWithLocalTribe(string localTribeId, UserInteractable world, UIEventHandling uiHandler, DwergheimAudioPlaying audio)
            : this(localTribeId, world, uiHandler, audio, new AgentGenerator(new Random(world.CurrentRandomSeed)))
        { }
        internal SimWithLocalTribe(string localTribeId, UserInteractable world, UIEventHandling uiHandler, DwergheimAudioPlaying audio, AgentGenerating agentGenerator) : base(world, uiHandler, audio, agentGenerator)
        {
            this.localTribeId = localTribeId;
        }

        public override bool IsHostileAt(Location location)
        {
            return world.IsHostileAt(location, localTribeId);
        }

        public override ThingId DoorStateAt(Location location)
        {
            return world.DoorStateAt(location, localTribeId);
        }

        /// <summary>
        /// The two corners may come in any order and lie outside the world: Min/Max sort them and
        /// ConstrainedWithin clamps both to Size before the world query.
        /// </summary>
        public override List<ThingId> AgentsInVolume(Location from, Location to)
        {
            var min = Location.Min(from, to).ConstrainedWithin(Size);
            var max = Location.Max(from, to).ConstrainedWithin(Size);
            return world.Agents.AgentsInVolume(min, max, localTribeId);
        }

        /// <summary>
        /// Keeps the world's agent order; unlike localTribeCycle, the leader is not moved first.
        /// </summary>
        public override List<ThingId> LocalAgentIds()
        {
            return world.AllAgents.Where(a => a.TribeId == localTribeId).Select(localAgent => localAgent.Id).ToList();
        }

        /// <summary>
        /// Order matters: spawning assigns new agent ids, so the stories are re-dated, then
        /// remapped through the local tribe's new-to-old id map, and only then handed to the world.
        /// </summary>
        public override void SpawnTribes(List<StoryState> localTribeStories)
        {
            var spawnResult = SpawnTribes();
            MatchTribeStoryDateToWorld(localTribeStories);
            tribes.RemapStoryAgentIds(localTribeId, localTribeStories, spawnResult.NewToOldAgentIdMap[localTribeId]);
            var localTribe = tribes.OrderedTribes.FirstOrDefault(t => t.OwnerIdentity == localTribeId);
            StartLocation = localTribe.Members[0].Location;
            // First throws if no member carries the tribe's LeaderName.
            var localTribeLeaderId = localTribe.Members.First(a => a.Name == localTribe.LeaderName).Id;

            world.SetLocalTribeStories(localTribeId, localTribeStories);
            // A tribe whose last recorded seed differs from this world's seed has come from
            // another world, so each member gets an "Arrived at" story event.
            if (localTribe.LastWorldInitialSeed != world.InitialSeed)
            {
                foreach (var agent in localTribe.Members)
                {
                    agent.AddStoryEvent(ThingId.Artifact, $"Arrived at {world.Name}", Mood.TinyChange);
                }
            }

            // Builds the cycle as ids in ascending order, then moves the leader to the front and
            // restarts at the leader.
            localTribeCycle = localTribe.Members.OrderBy(a => a.Id).Select(a => a.Id).ToList();
            localTribeCycle.Remove(localTribeLeaderId);
            localTribeCycle.Insert(0, localTribeLeaderId);
            localTribeCycleIndex = 0;

            SetTribeColors(tribes.OrderedTribes);

            // Opens the client at the first member's location, showing the leader's legend.
            uiHandler.CreateClient(StartLocation, AgentLegend(localTribeLeaderId));
        }

        public override void Update(FixedPoint deltaSeconds, ulong tick)
        {
            base.Update(deltaSeconds, tick);
            // The cycle is rebuilt only when the agent count changed, taking the leader from the
            // world, which may differ from the one found at spawn.
            if (DidAgentCountChange)
            {
                localTribeCycle = world.AllAgents.Where(a => a.TribeId == localTribeId).OrderBy(a => a.Id).Select(a => a.Id).ToList();
                var leaderId = world.TribeLeaderId(localTribeId);
                localTribeCycle.Remove(leaderId);
                localTribeCycle.Insert(0, leaderId);
                // Keeps the index valid when the list shrinks, e.g. index 5 with a new count of 4
                // restarts at 0.
                if (localTribeCycleIndex >= localTribeCycle.Count)
                {
                    localTribeCycleIndex = 0;
                }
            }

            // Both collections are emptied and refilled on every update, so they hold only this
            // tick's local job indicators and injuries.
            AgentJobIndicators.Clear();
            InjuredAgents.Clear();
            world.Agents.UpdateAgentJobIndicators(localTribeId, AgentJobIndicators);
            world.Agents.UpdateInjuredAgents(localTribeId, InjuredAgents);

            if (world.Agents.AnyWithLifeThreateningNeeds(localTribeId))
            {
                uiHandler.ShowMessage(UserMessage.LifeThreatening, "A Dwerg has a life-threatening need");
            }

            var changedWorkshop = world.Buildings.ChangedWorkshop(localTribeId);
            if (changedWorkshop != null)
            {
                uiHandler.SimulationChangedWorkshop(changedWorkshop);
            }
        }

        /// <summary>
        /// Acts only for the local tribe, and only when the chief resolves to an existing agent.
        /// </summary>
        public override void AddChiefStoryEvent(string ownerIdentity, string description, ThingId speakerId, Tile speakerTile)
        {
            if (ownerIdentity == localTribeId)
            {
                var chiefId = world.TribeLeaderId(ownerIdentity);
                // Don't add the event to myself (players controlling the chief)
                if (chiefId >= ThingId.Agent)
                {
                    var chief = world.AllAgents.FirstOrDefault(a => a.Id == chiefId);
                    if (chief != null)
                    {
                        var speaker = world.AllAgents.FirstOrDefault(a => a.Id == speakerId);
                        var moodChange = FixedPoint.Zero;
                        if (speaker != null && chiefId != speakerId)
                        {
                            // Mood change scales with how far the chief's relationship to the
                            // speaker sits from Indifferent: positive above, negative below, zero
                            // at Indifferent. It stays zero when the speaker is missing or is the
                            // chief.
                            var relationship = chief.RelationshipWith(speaker).Value - Relationship.Indifferent;
                            moodChange = Relationship.SmallChange * relationship;
                        }
                        chief.AddStoryEvent(speakerId, description, moodChange);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the agent at the current index, then advances with wrap-around; with 3 agents,
        /// index 2 returns the third and the index goes back to 0.
        /// </summary>
        public override ThingId NextLocalAgent()
        {
            var next = localTribeCycle[localTribeCycleIndex];
            localTribeCycleIndex = (localTribeCycleIndex + 1) % localTribeCycle.Count;
            world.BringAgentToFront(next);
            return next;
        }

        /// <summary>
        /// Sets the index to the agent itself rather than the one after it, so the next
        /// NextLocalAgent returns this agent. An id not in the cycle leaves the index unchanged but
        /// is still brought to the front.
        /// </summary>
        public override void BringAgentToFront(ThingId agentId)
        {
            var id = localTribeCycle.IndexOf(agentId);
            if (id != -1)
            {
                localTribeCycleIndex = id;
            }
            world.BringAgentToFront(agentId);
        }

        /// <summary>
        /// Moves the leader to the head of the list to match the cycle order; if the leader is
        /// absent, the world's order is kept.
        /// </summary>
        public override List<AgentViewModel> BuildAgentListViewModels()
        {
            var agents = world.BuildAgentListViewModels(localTribeId);
            var leaderId = world.TribeLeaderId(localTribeId);
            var leader = agents.FirstOrDefault(a => a.Id == leaderId);
            if (leader != null)
            {
                agents.Remove(leader);
                agents.Insert(0, leader);
            }
            return agents;
        }

        /// <summary>
        /// Builds a new TribeState from the stored record plus the world's current members and
        /// pets, leaving the stored tribe untouched, unlike StateForSave. It then strips Roman
        /// numerals, sets the leader name from the current leader id and attaches the tribe's
        /// stories.
        /// </summary>
        public override StoriedTribeState LocalTribeStateForSave()
        {
            var localTribeState = tribes.GetTribeState(localTribeId);
            var storiedTribeState = new TribeState { 
                OwnerIdentity = localTribeState.OwnerIdentity, 
                Name = localTribeState.Name, 
                LeaderName = localTribeState.LeaderName,
                LastWorldInitialSeed = localTribeState.LastWorldInitialSeed,
                LastWorldChecksumWithoutAgents = localTribeState.LastWorldChecksumWithoutAgents
            };
            storiedTribeState.Flags.AddRange(localTribeState.Flags);
            storiedTribeState.ScriptStates.AddRange(localTribeState.ScriptStates);
            storiedTribeState.Members.AddRange(world.AgentStatesFromTribe(localTribeId));
            storiedTribeState.Pets.AddRange(world.PetStatesFromTribe(localTribeId));
            Tribes.RemoveRomanNumeralsFromTribeState(storiedTribeState);
            Tribes.AssignTribeLeaderName(storiedTribeState, world.TribeLeaderId(localTribeId));
            var stories = world.StoryStateForTribe(localTribeId);
            var storiedTribeStateForSave = new StoriedTribeState { Tribe = storiedTribeState };
            storiedTribeStateForSave.Stories.AddRange(stories);
            return storiedTribeStateForSave;
        }

        /// <summary>
        /// Captures the base state first, then refreshes the stored local tribe record with current
        /// members, pets, leader name, seed and checksum through UpdateTribe.
        /// </summary>
        public override SimState StateForSave()
        {
            var state = base.StateForSave();
            var localTribe = tribes.GetTribeState(localTribeId);
            var localAgents = world.AgentStatesFromTribe(localTribeId);
            var localPets = world.PetStatesFromTribe(localTribeId);
            localTribe.Members.Clear();
            localTribe.Members.AddRange(localAgents);
            localTribe.Pets.Clear();
            localTribe.Pets.AddRange(localPets);

            // The seed recorded here is what SpawnTribes later compares to decide whether the
            // tribe arrived from another world.
            localTribe.LastWorldInitialSeed = world.InitialSeed;
            Tribes.AssignTribeLeaderName(localTribe, world.TribeLeaderId(localTribeId));
            localTribe.LastWorldChecksumWithoutAgents = world.CalculateChecksumWithoutAgentsOrFauna();
            tribes.UpdateTribe(localTribe);
            return state;
        }

        /// <summary>
        /// StartCreateViewModels and EndCreateViewModels bracket the per-location CreateViewModel
        /// calls below, each of which renders from the local tribe's view with the tribe colours.
        /// </summary>
        public override void StartCreateViewModels()
        {
            world.StartCreateViewModels();
        }

        public override ViewModel CreateViewModelAt(Location location, bool isElevation)
        {
            return world.CreateViewModelAt(localTribeId, location, tribeColors, false, isElevation);
        }

        public override ViewModel CreateViewModelAtFirstLevelBelow(Location location, float light)
        {
            return world.CreateViewModelAtFirstLevelBelow(localTribeId, location, light, tribeColors);
        }

        public override ViewModel CreateViewModelAtFirstLevelAlongNorthSouth(Location location, float light)
        {
            return world.CreateViewModelAtFirstLevelAlongNorthSouth(localTribeId, location, light, tribeColors);
        }

        public override void EndCreateViewModels()
        {
            world.EndCreateViewModels();
        }

        public override TimeDisplay TimeDisplay()
        {
            return world.TimeDisplay(localTribeId);
        }

        public override ContextDisplay ContextDisplay(Location at, GameControlling controller)
        {
            return world.ContextDisplay(at, localTribeId, controller);
        }

        public override Information CollateInformation(Location at, GameControlling controller)
        {
            return world.CollateInformation(at, uiHandler, controller, localTribeId);
        }

        public override bool HighlightStockpile(Location at)
        {
            return world.Stocks.HighlightStockpile(at, localTribeId);
        }

        public override bool HighlightWorkshop(Location at)
        {
            return world.Buildings.HighlightWorkshop(at, localTribeId);
        }

        public override WorkshopState GetWorkshopState(String guid)
        {
            return world.Buildings.GetWorkshopState(localTribeId, guid);
        }

        public override StockpileState HighlightedStockpile()
        {
            return world.Stocks.HighlightedStockpile(localTribeId);
        }

        public override WorkshopState HighlightedWorkshop()
        {
            return world.Buildings.HighlightedWorkshop(localTribeId);
        }

        public override StockpileState GetStockpileState(String guid)
        {
            return world.Stocks.GetStockpileState(localTribeId, guid);
        }

        /// <summary>
        /// Returns the first local agent at the location, or ThingId.Zero when no local agent is
        /// there.
        /// </summary>
        public override ThingId AgentAt(Location location)
        {
            return world.Agents.AgentsAt(location).FirstOrDefault(agent => agent.TribeId == localTribeId)?.Id ?? ThingId.Zero;
        }

        public override List<Location> SavedMarkLocations(String mark)
        {
            return world.Marked.SavedMarkLocations(localTribeId, mark);
        }

        /// <summary>
        /// ThingId.Zero means the script id did not resolve to a local agent, so no legend is
        /// shown.
        /// </summary>
        public override void SelectAgent(string scriptId)
        {
            var agentId = ScriptedAgentId(localTribeId, scriptId);
            if (agentId != ThingId.Zero)
            {
                uiHandler.ShowLegend(AgentLegend(agentId));
            }
        }

        /// <summary>
        /// Scripted camera actions for other peers are ignored; only the local peer's UI follows.
        /// </summary>
        protected override void FollowScriptedMove(string peerId, ThingId agentToMoveId)
        {
            if (peerId == localTribeId)
            {
                uiHandler.UIScriptable.FollowAgent(agentToMoveId);
            }
        }

        protected override void FollowAnimals(string peerId, List<string> animalIds)
        {
            if (peerId == localTribeId)
            {
                uiHandler.UIScriptable.FollowAnimals(animalIds);
            }
        }

        protected override void StopFollowing(string peerId)
        {
            if (peerId == localTribeId)
            {
                uiHandler.UIScriptable.StopFollowing();
            }
        }
        
        /// <summary>
        /// With an empty tribe list only the stories are set, and the cycle and StartLocation keep
        /// their earlier values. Tribes must be ordered before colours, agent tribes and leaders
        /// are assigned from OrderedTribes.
        /// </summary>
        private void RecreateTribes(List<TribeState> tribeStates, List<StoryState> localTribeStories)
        {
            if (tribeStates.Count > 0)
            {
                foreach (var state in tribeStates)
                {
                    tribes.Add(state);
                }

                tribes.CreateOrderedTribes();
                SetTribeColors(tribes.OrderedTribes);
                world.Agents.SetAgentTribesAndLeaders(tribes.OrderedTribes);

                var localTribe = tribes.GetTribeState(localTribeId);
                // The leader is matched by name, and First throws if no member carries it.
                var localLeader = localTribe.Members.First(a => a.EntityState.Name == localTribe.LeaderName);
                var localTribeLeaderId = localLeader.EntityState.Id;
                localTribeCycle = localTribe.Members.OrderBy(a => a.EntityState.Id).Select(a => a.EntityState.Id).ToList();
                localTribeCycle.Remove(localTribeLeaderId);
                localTribeCycle.Insert(0, localTribeLeaderId);

                // The start location comes from the leader's current position in the restored
                // world, not from the saved member.
                StartLocation = world.AgentLocation(localLeader.EntityState.Id);
            }

            world.SetLocalTribeStories(localTribeId, localTribeStories);
        }

        /// <summary>
        /// Moves each story's "now" forward to the world's date and time. Both dates are built with
        /// year 0 so that only day, season and time are compared. If the world's point in the year
        /// comes before the story's, reaching it means crossing a year, so the year goes up by one,
        /// e.g. year 4 becomes 5. Otherwise it stays the same. Season, day and time are then copied
        /// from the world.
        /// </summary>
        void MatchTribeStoryDateToWorld(List<StoryState> localTribeStories)
        {
            foreach (var state in localTribeStories.Select(story => story.Now))
            {
                var storyDateTime = new DwergDateTime(
                    new DwergDate(state.Date.Day, (Season)(byte)state.Date.Season, 0),
                    FixedPoint.FromRaw(state.Time));
                var worldDateTime = new DwergDateTime(
                    new DwergDate(world.DateTime.Date.Day, world.DateTime.Date.Season, 0),
                    world.DateTime.Time);
                var year = state.Date.Year;
                if (worldDateTime < storyDateTime) year++;
                state.Date.Year = year;
                state.Date.Season = (int)world.DateTime.Date.Season;
                state.Date.Day = world.DateTime.Date.Day;
                state.Time = world.DateTime.Time.RawValue;

            }
        }

        /// <summary>
        /// The local tribe is always yellow. Other tribes take consecutive palette entries starting
        /// at RedPrimary in OrderedTribes order, wrapping after Colors.JobVolumeRemotes.Length;
        /// with a length of 3, remote tribes get offsets 0, 1, 2, 0 and so on.
        /// </summary>
        void SetTribeColors(List<Tribe> orderedTribes)
        {
            var colorIndex = 0;
            foreach (var peer in orderedTribes)
            {
                if (peer.OwnerIdentity == localTribeId)
                {
                    tribeColors.Add(localTribeId, ColorPalette.YellowPrimary);
                }
                else
                {
                    tribeColors.Add(peer.OwnerIdentity, (ColorPalette)((byte)ColorPalette.RedPrimary + colorIndex));
                    colorIndex = (colorIndex + 1) % Colors.JobVolumeRemotes.Length;
                }
            }
        }
    }
}
