/*
 * Wraps a world object and a tribe collection behind the game's simulation and scripting
 * interfaces. Creation helpers build or restore the world; SpawnTribes then places each tribe and
 * sets StartLocation, which later script spawns use as their base. Player and script job commands
 * go through HandleJobCommand, which either builds a job volume for the world or calls a world
 * subsystem directly, then fires a matching one-shot command listener. Script calls resolve script
 * ids through per-peer maps of spawned agents and fauna, with wide fallbacks. Many virtual members
 * return neutral defaults here and can be overridden.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.MathExtensions;

using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;

using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.AI;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Entities.Fauna;
using Fentato.Dwergheim.Simulation.Tribalism;

using Fentato.Dwergheim.Simulation.Entities.Fauna.Instincts;
using Fentato.Dwergheim.Simulation.Jobs;
using Fentato.Dwergheim.Simulation.Jobs.Volumes;
using Fentato.Dwergheim.Simulation.Transactions.AgentTransactions;
using Fentato.Dwergheim.Simulation.Transactions.BuildingTransactions;

namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// Most members pass straight to the world; this class adds tribe placement, command dispatch
    /// and the script-id bookkeeping.
    /// </summary>
    internal class Sim : SimUpdating, SimReadable, TerrainFlagging, SimScriptable, SimScriptReadable
    {
        /// <summary>
        /// Tribes keyed by peer; its ordered list is built on demand and sets the order for
        /// spawning, color assignment and saved tribe states.
        /// </summary>
        protected readonly Tribes tribes;
        protected readonly UserInteractable world;
        /// <summary>
        /// Null for the sim built by CreateGeneratedSimState; local command paths and
        /// SpawnTribes(List) pass or call it.
        /// </summary>
        protected readonly UIEventHandling uiHandler;
        protected readonly DwergheimAudioPlaying audio;
        /// <summary>
        /// Builds agents for script spawns; by default it is seeded from the world's current random
        /// seed at construction.
        /// </summary>
        readonly AgentGenerating agentGenerator;

        /// <summary>
        /// ScriptedAgentId maps both "chief" and "clan" to the tribe leader; "clan" alone also
        /// selects the tribe name in GetName and gates MarkNamedArea.
        /// </summary>
        internal const string ChiefScriptId = "chief";
        internal const string ClanScriptId = "clan";
        /// <summary>
        /// Prefixed to the peer id to form the tribe id of agents made by SpawnAgent from a tile
        /// and lists.
        /// </summary>
        internal const string ScriptedTribeIdPrefix = "Scripted_";
        /// <summary>
        /// Move compares the move type against the literal "to"; any other value, "near" included,
        /// selects the beside tool.
        /// </summary>
        internal const string MoveTypeTo = "to";
        internal const string MoveTypeBeside = "beside";
        internal const string MoveTypeNear = "near";
        internal const string Beside = "beside";
        internal const string MapEdge = "edge";
        /// <summary>
        /// A Move destination equal to this string targets Location.OffMap.
        /// </summary>
        internal const string OffMapDestination = "OffMap";

        /// <summary>
        /// Written once per tribe in SpawnTribes, so it ends as the last spawned tribe's leader
        /// location; fauna, vehicle and item spawns and the ScriptedLocations fallback read it.
        /// </summary>
        public Location StartLocation { get; protected set; }
        public SimScriptable Scriptable => this;
        public Size Size => world.Size;
        public ulong Checksum => world.Checksum;
        public ulong[] ChecksumComponents => world.ChecksumComponents;
        public int TribeCount => tribes.Count;
        public FixedPoint PlaySpeed { get => world.PlaySpeed; set => world.PlaySpeed = value; }
        public int CurrentRandomSeed => world.CurrentRandomSeed;
        public Dictionary<Location, JobIndicatorId> JobIndicatorsByLocation => world.JobIndicatorsByLocation;
        public Location HighestPeakLocation => world.HighestPeakLocation;
        public Location LowestDepthLocation => world.LowestDepthLocation;
        public int WaterTableHeight => world.WaterTableHeight;
        public bool DidAgentCountChange => world.DidAgentCountChange;
        /// <summary>
        /// These virtual members do nothing or return neutral values here (zero, false, NONE, empty
        /// lists).
        /// </summary>
        public virtual void BringAgentToFront(ThingId agentId) { }
        public virtual float PerFrameOutdoorTilePercentage => 0;
        public virtual float PerFrameWaterTilePercentage => 0;
        public DwergDateTime DateTime => world.DateTime;
        public virtual bool IsHostileAt(Location location) => false;
        public virtual ThingId DoorStateAt(Location location) => ThingId.NONE;
        public virtual List<ThingId> AgentsInVolume(Location from, Location to) => new List<ThingId>();
        public virtual List<ThingId> LocalAgentIds() => new List<ThingId>();
        /// <summary>
        /// This class never fills these two collections; it only exposes them.
        /// </summary>
        public Dictionary<ThingId, JobIndicator> AgentJobIndicators { get; } = new Dictionary<ThingId, JobIndicator>();
        public List<ThingId> InjuredAgents { get; } = new List<ThingId>();
        public string WorldName => world.Name;

        /// <summary>
        /// Owner identity to palette entry, filled by SetTribeColors; Dictionary.Add throws if two
        /// tribes share an identity.
        /// </summary>
        protected readonly Dictionary<string, ColorPalette> tribeColors = new Dictionary<string, ColorPalette>();

        /// <summary>
        /// Peer id to script id to agent id. AddScriptedAgent writes it; Move,
        /// GetScriptedAgentState, ScriptedAgentId and JoinTribe read it.
        /// </summary>
        readonly Dictionary<string, Dictionary<string, ThingId>> spawnedAgents = new Dictionary<string, Dictionary<string, ThingId>>();
        /// <summary>
        /// Peer id to script id to the animal ids spawned or herded under that script id.
        /// </summary>
        readonly Dictionary<string, Dictionary<string, List<string>>> spawnedFauna = new Dictionary<string, Dictionary<string, List<string>>>();
        /// <summary>
        /// At most one pending listener per peer: a new registration replaces the old one, and a
        /// matching command removes it.
        /// </summary>
        readonly Dictionary<string, Tuple<JobCommand, Action>> commandListeners = new Dictionary<string, Tuple<JobCommand, Action>>();
        /// <summary>
        /// Builds a world from size, seed and audio and generates its terrain; no tribes are
        /// spawned here.
        /// </summary>
        internal static Sim CreateGeneratedSim(Size size, int seed, UIEventHandling uiHandler, DwergheimAudioPlaying audio)
        {
            var sim = new Sim(new World(size, seed, audio), uiHandler, audio);

            sim.GenerateWorld();

            return sim;
        }
        /// <summary>
        /// Rebuilds only the world from the saved state; tribe entries in the state are not added
        /// here.
        /// </summary>
        internal static Sim CreateHostSimFromState(SimState state, UIEventHandling uiHandler, DwergheimAudioPlaying audio)
        {
            var world = new World(state.World, audio);
            return new Sim(world, uiHandler, audio);
        }
        /// <summary>
        /// Headless: the world gets no audio and the sim no UI handler. Nothing adds tribes before
        /// State() is taken.
        /// </summary>
        internal static SimState CreateGeneratedSimState(Size size, Location universeOffset, int seed)
        {
            var sim = new Sim(new World(size, universeOffset, seed, null), null, null);
            sim.GenerateWorld();
            return sim.State();
        }
        /// <summary>
        /// Using System.Random with the world's seed gives the generator the same sequence for the
        /// same seed on one runtime.
        /// </summary>
        internal Sim(UserInteractable world, UIEventHandling uiHandler, DwergheimAudioPlaying audio) :
            this(world, uiHandler, audio, new AgentGenerator(new System.Random(world.CurrentRandomSeed)))
        { }

        internal Sim(UserInteractable world, UIEventHandling uiHandler, DwergheimAudioPlaying audio, AgentGenerating agentGenerator)
        {
            this.world = world;
            this.uiHandler = uiHandler;
            this.audio = audio;
            this.agentGenerator = agentGenerator;

            // Runs on every construction, before any route finding the world does through this
            // sim.
            RouteFinderPools.Allocate();
            tribes = new Tribes();
        }
        public void GenerateWorld() => world.GenerateTerrain();
        public void AddTribe(TribeState tribe) => tribes.Add(tribe);
        /// <summary>
        /// Ignores the stories here. Spawns all tribes, assigns colors in spawn order, then opens
        /// the UI client at StartLocation with the legend of the last spawned tribe's leader.
        /// </summary>
        public virtual void SpawnTribes(List<StoryState> localTribeStories)
        {
            var result = SpawnTribes();
            SetTribeColors(tribes.OrderedTribes);
            uiHandler.CreateClient(StartLocation, AgentLegend(result.StartingAgentId));
        }
        #region Scripted

        /// <summary>
        /// Saves the world without tribes, dropping every agent and each animal bonded to an agent
        /// as a pet.
        /// </summary>
        public virtual SimState StateForSave()
        {
            var state = StateWithoutTribes();
            var agents = state.World.Agents.Agents;
            // Now wipe local agents
            var petIds = new HashSet<string>(agents.SelectMany(agent => agent.BonderBonds.Where(bond => bond.Type == ResponsibilityIds.PET)
                                                          .Select(b => b.BondedUniqueId)));
            // Pet ids come from bonds stored on the agents, so they have to be read before the
            // agent list is cleared below.
            state.World.Fauna.Animals.RemoveAll(animal => petIds.Contains(animal.UniqueId));
            state.World.Agents.Agents.Clear();
            return state;
        }

        public virtual StoriedTribeState LocalTribeStateForSave() => new StoriedTribeState();

        /// <summary>
        /// Same number FindFreeAgentId uses when the world has no agents.
        /// </summary>
        public virtual ThingId NextLocalAgent() => (ThingId)4001;

        public virtual List<AgentViewModel> BuildAgentListViewModels() => new List<AgentViewModel>();

        public virtual TimeDisplay TimeDisplay() => world.TimeDisplay();

        public virtual ContextDisplay ContextDisplay(Location at, GameControlling controller) => world.ContextDisplay(at, controller);

        public virtual void Update(FixedPoint deltaSeconds, ulong tick)
        {
            world.Update(deltaSeconds, tick);
        }
        public void UpdateAvailableTools(List<UserToolId> toolIds) => world.UpdateAvailableTools(toolIds);

        public void ResetWithSeed(int seed) => world.ResetWithSeed(seed);
        /// <summary>
        /// Removes the tribe from both the tribe collection and the world so the two stay in step.
        /// </summary>
        public void RemoveTribe(string peerId)
        {
            tribes.Remove(peerId);
            world.RemoveTribe(peerId);
        }

        public virtual Information CollateInformation(Location at, GameControlling controller)
        {
            return new Information();
        }

        public Sunlight Sunlight() => world.Sunlight();

        public virtual void StartCreateViewModels() { }
        public virtual ViewModel CreateViewModelAt(Location location, bool isElevation) => default(ViewModel);
        public virtual ViewModel CreateViewModelAtFirstLevelBelow(Location location, float light) => default(ViewModel);
        public virtual ViewModel CreateViewModelAtFirstLevelAlongNorthSouth(Location location, float light) => default(ViewModel);
        public virtual void EndCreateViewModels() { }
        public TerrainFlags TerrainFlagsAt(Location location) => world.TerrainFlagsAt(location);
        public byte WaterLevelAt(Location location) => world.WaterLevelAt(location);
        public Location AgentVisibleLocation(ThingId agentId, int cameraZ) => world.AgentVisibleLocation(agentId, cameraZ);
        public Location AgentLocation(ThingId agentId) => world.AgentLocation(agentId);
        public Location AnimalsVisibleLocation(List<string> animalIds, int z) => world.AnimalsVisibleLocation(animalIds, z);
        public LegendDisplay AgentLegend(ThingId agentId) => world.AgentLegend(agentId);
        /// <summary>
        /// Builds a JobGroup from tribe, tool and provisions and tells the mark tracker about every
        /// command first. Most cases either build a job volume, which is finished and handed to the
        /// world after the switch, or call a stock, building or agent subsystem directly. Returns
        /// the world's targets only when a volume was built, otherwise null. isLocal selects the
        /// overloads that also take the UI handler.
        /// </summary>
        public IEnumerable<Location> HandleJobCommand(JobCommand command, bool isLocal, GameControlling controller)
        {
            var tribalJob = new JobGroup(command.TribeId, command.Tool, command.Provisions);
            JobVolume volume = null;
            bool removeListener = true;
            IEnumerable<Location> targets = null;
            // A missing LocationFrom reaches the mark tracker as Location.Zero.
            world.Marked.OnJobCommand(tribalJob, command.Cmd, command.LocationFrom == null ? Location.Zero : new Location(command.LocationFrom));
            switch (command.Cmd)
            {
                // Mine and remove-ramps tools have their own volume types; every other job tool
                // gets a plain JobVolume.
                case JobCommandId.Job:
                    if (command.Tool == UserToolId.MINE_TOOL)
                        volume = new MinePitsVolume(tribalJob, new Location(command.LocationFrom));
                    else if (command.Tool == UserToolId.REMOVE_RAMPS_AND_STAIRS)
                        volume = new RemoveRampsAndStairsVolume(tribalJob, new Location(command.LocationFrom));
                    else
                        volume = new JobVolume(tribalJob, new Location(command.LocationFrom));
                    break;
                case JobCommandId.NoJob:
                    volume = new JobVolume(tribalJob, new Location(command.LocationFrom));
                    break;
                case JobCommandId.Build:
                    if (command.Tool == UserToolId.WORKSHOP_TOOL)
                        volume = new WorkshopVolume(tribalJob, new Location(command.LocationFrom), command.Workshop.Guid);
                    else
                        volume = new BuildVolume(tribalJob, new Location(command.LocationFrom));
                    break;
                // Min and max are taken from the two corners so the order in which they were given
                // does not matter; no volume is built, so targets stay null.
                case JobCommandId.Remove:
                    var from = new Location(command.LocationFrom);
                    var to = new Location(command.LocationTo);
                    var min = Location.Min(from, to);
                    var max = Location.Max(from, to);
                    if (isLocal)
                    {
                        world.RemoveJobsAndStockpilesIn(command.TribeId, min, max, uiHandler);
                    }
                    else
                    {
                        world.RemoveJobsAndStockpilesIn(command.TribeId, min, max);
                    }
                    break;
                case JobCommandId.Toggle:
                    if (command.Tool == UserToolId.STOCKPILE_TOOL)
                    {
                        // For the stockpile toggle, provision 0 is "on" (let the items in) or
                        // not. The provisions after it are the items to toggle.
                        world.Stocks.ToggleAllowable(command.TribeId, command.Stockpile.Guid, command.Provisions.Skip(1).Select(provision => provision.Item).ToList(), command.Provisions[0].Item == ItemId.CONTAINER, world);
                    }
                    else
                    {
                        // Building toggles read the building from provision 0 and "on" (lock,
                        // enable) from provision 1, so the command needs at least two provisions.
                        var toggle = new DoBuildingToggle(new Location(command.LocationFrom), command.Provisions[0].Item, uiHandler, controller, isLocal, command.Provisions[1].Item == ItemId.CONTAINER);
                        // The toggle is queued as a building transaction with no second argument.
                        world.AddBuildingTransaction(toggle, null);
                    }

                    break;
                case JobCommandId.Stairs:
                    volume = new StairsVolume(tribalJob, new Location(command.LocationFrom));
                    break;
                case JobCommandId.ToggleSpecialization:
                    // Reads provisions 0, 1 and 2 in that order, so the command needs at least
                    // three.
                    var toggleResponsibilty = new DoToggleAgentResponsibility(command.Provisions[0].Item, command.Provisions[1].Item, command.Provisions[2].Item);
                    world.AddAgentTransaction(toggleResponsibilty, null);
                    break;
                case JobCommandId.Move:
                    volume = new MoveVolume(tribalJob, new Location(command.LocationFrom));
                    break;
                case JobCommandId.Stockpile:
                    // The return value decides whether a matching command listener may fire; false
                    // keeps it pending.
                    removeListener = world.AddStockpile(command.Stockpile.Guid, command.Provisions[0].Item, command.TribeId, new Location(command.LocationFrom), new Location(command.LocationTo), isLocal, uiHandler);
                    break;
                // In the edit cases, STOCKPILE_TOOL routes to the stock system and any other tool
                // to buildings. Paste, rotten, fresh, condition, quality, radius and color affect
                // only stockpiles; queue, repeat and skill affect only workshops.
                case JobCommandId.EditWorkshopStart:
                    if (command.Tool == UserToolId.STOCKPILE_TOOL)
                    {
                        world.Stocks.StartEditingStockpile(command.Stockpile.Guid, command.TribeId);
                    }
                    else
                    {
                        world.Buildings.StartEditingWorkshop(command.Workshop.Guid, command.TribeId);
                    }
                    break;
                case JobCommandId.EditWorkshopEnd:
                    if (command.Tool == UserToolId.STOCKPILE_TOOL)
                    {
                        world.Stocks.EndEditingStockpile(command.TribeId);
                    }
                    else
                    {
                        world.Buildings.EndEditingWorkshop(command.TribeId);
                    }
                    break;
                case JobCommandId.EditWorkshopName:
                    if (command.Tool == UserToolId.STOCKPILE_TOOL)
                    {
                        world.Stocks.SetStockpileName(command.TribeId, command.Stockpile.Guid, command.Stockpile.Name);
                    }
                    else
                    {
                        world.Buildings.SetWorkshopName(command.TribeId, command.Workshop.Guid, command.Workshop.Name);
                    }
                    break;
                case JobCommandId.EditWorkshopPasteDetails:
                    world.Stocks.PasteStockpileDetails(command.TribeId, command.Stockpile, world);
                    break;
                case JobCommandId.EditWorkshopToggleEnabled:
                    if (command.Tool == UserToolId.STOCKPILE_TOOL)
                    {
                        world.Stocks.SetStockpileEnabled(command.TribeId, command.Stockpile.Guid, command.Stockpile.IsEnabled, world);
                    }
                    else
                    {
                        world.SetWorkshopEnabled(command.TribeId, command.Workshop.Guid, command.Workshop.IsEnabled);
                    }
                    break;
                case JobCommandId.EditWorkshopRotten:
                    world.Stocks.AllowItemsInState(command.TribeId, command.Stockpile.Guid, ItemFlags.ROTTEN, command.Stockpile.IsRottenAllowed, world);
                    break;
                case JobCommandId.EditWorkshopFresh:
                    world.Stocks.AllowItemsInState(command.TribeId, command.Stockpile.Guid, ItemFlags.FRESH, command.Stockpile.IsFreshAllowed, world);
                    break;
                case JobCommandId.EditWorkshopCondition:
                    // Hit-point bounds arrive as raw fixed-point values; FromRaw rebuilds them and
                    // IntValue takes the integer part.
                    world.Stocks.AllowItemCondition(command.TribeId, command.Stockpile.Guid, FixedPoint.FromRaw(command.Stockpile.MinHitPoints).IntValue, FixedPoint.FromRaw(command.Stockpile.MaxHitPoints).IntValue, world);
                    break;
                case JobCommandId.EditWorkshopQuality:
                    world.Stocks.AllowItemQuality(command.TribeId, command.Stockpile.Guid, command.Stockpile.MinQuality, command.Stockpile.MaxQuality, world);
                    break;
                case JobCommandId.EditWorkshopPriority:
                    if (command.Tool == UserToolId.STOCKPILE_TOOL)
                    {
                        world.Stocks.SetStockpilePriority(command.TribeId, command.Stockpile.Guid, command.Stockpile.Priority, world);
                    }
                    else
                    {
                        world.Buildings.SetWorkshopPriority(command.TribeId, command.Workshop.Guid, command.Workshop.Priority);
                    }
                    break;
                case JobCommandId.EditWorkshopRadius:
                    world.Stocks.AllowItemsWithinRadius(command.TribeId, command.Stockpile.Guid, command.Stockpile.CollectionRadius);
                    break;
                case JobCommandId.EditWorkshopColor:
                    world.Stocks.SetStockpileColor(command.TribeId, command.Stockpile.Guid, command.Stockpile.ColorIndex);
                    break;
                case JobCommandId.EditWorkshopQueue:
                    world.Buildings.UpdateWorkshopQueue(command.TribeId, command.Workshop.Guid, command.Workshop.WorkQueues);
                    break;
                case JobCommandId.EditWorkshopRepeat:
                    world.Buildings.RepeatWorkshopQueue(command.TribeId, command.Workshop.Guid, command.Workshop.RepeatQueue);
                    break;
                case JobCommandId.EditWorkshopSkill:
                    world.Buildings.SetWorkshopWorkerSkill(command.TribeId, command.Workshop.Guid, command.Workshop.MinWorkerSkill, command.Workshop.MaxWorkerSkill);
                    break;
                // All three branches pass provision 0, command.Item and provision 1 cast to int;
                // add and remove share one call that adds a flag from provision 2. Other tools do
                // nothing.
                case JobCommandId.EquipmentToggle:
                    switch (command.Tool)
                    {
                        case UserToolId.DROP_OFF_TOOL:
                            world.AgentDropItem(command.Provisions[0].Item, command.Item, (int)(command.Provisions[1].Item));
                            break;
                        case UserToolId.PICK_UP_TOOL:
                            world.AgentPickUpItem(command.Provisions[0].Item, command.Item, (int)(command.Provisions[1].Item));
                            break;
                        case UserToolId.ADD_TOOL:
                        case UserToolId.REMOVE_TOOL:
                            world.AgentEquipItem(command.Provisions[0].Item, command.Item, (int)(command.Provisions[1].Item), command.Provisions[2].Item == ItemId.CONTAINER);
                            break;
                    }
                    break;
            }
            if (volume != null)
            {
                // The far corner is set after construction for every volume-building case, from
                // LocationTo.
                volume.To = new Location(command.LocationTo);
                if (isLocal)
                {
                    targets = world.AddWorkJobsIn(volume, uiHandler);
                }
                else
                {
                    targets = world.AddWorkJobsIn(volume);
                }
            }

            // The listener fires only when removeListener is true and the command has the
            // listener's tribe, Cmd and Tool.
            if (removeListener && commandListeners.TryGetValue(command.TribeId, out var listenerTuple) && listenerTuple.Item1.Cmd == command.Cmd && listenerTuple.Item1.Tool == command.Tool)
            {
                var maybeListenerProvisions = listenerTuple.Item1.Provisions;
                bool matches = true;
                // A null or empty listener provision list matches any provisions. Otherwise the
                // command needs at least as many provisions, and each listener provision must
                // equal the command's at the same index; extra command provisions are ignored.
                // Listener [A,B] matches [A,B,C] but not [A] or [A,C].
                if (maybeListenerProvisions?.Count > 0)
                {
                    if (command.Provisions.Count >= maybeListenerProvisions.Count)
                    {
                        // Zip stops at the shorter list, which here is the listener's, because the
                        // count was checked above.
                        foreach (var (listenerProvision, commandProvision) in maybeListenerProvisions.Zip(command.Provisions, (a, b) => (a, b)))
                        {
                            if (!commandProvision.Equals(listenerProvision))
                            {
                                matches = false;
                                break;
                            }
                        }
                    }
                    else
                    {
                        matches = false;
                    }
                }
                if (matches)
                {
                    // The listener is removed before its callback runs, so a listener that the
                    // callback registers for the same tribe stays.
                    commandListeners.Remove(command.TribeId);
                    listenerTuple.Item2();
                }
            }
            return targets;
        }

        public bool ToolCanBeUsed(UserToolId toolId, Location at, ThingId building, Location volumeStart, Location volumeEnd)
        {
            return world.ToolCanBeUsed(toolId, at, building, volumeStart, volumeEnd);
        }

        public StoryDisplay AgentStoryForDate(ThingId agentId, DwergDate displayDate)
        {
            return world.AgentStoryForDate(agentId, displayDate);
        }

        /// <summary>
        /// Builds the ordered tribe list if needed, then appends each tribe's state in that order
        /// after the world state.
        /// </summary>
        public SimState State()
        {
            var state = StateWithoutTribes();
            if (tribes.OrderedTribes == null)
            {
                tribes.CreateOrderedTribes();
            }
            state.Tribes.AddRange(tribes.OrderedTribes.Select(tribe => tribe.State()));
            return state;
        }

        public virtual void AddChiefStoryEvent(string ownerIdentity, string description, ThingId speakerId, Tile speaker) { }

        public virtual bool HighlightStockpile(Location at) => false;

        public virtual bool HighlightWorkshop(Location at) => false;

        public virtual WorkshopState GetWorkshopState(string guid) => new WorkshopState();

        public virtual StockpileState HighlightedStockpile() => new StockpileState();

        public virtual WorkshopState HighlightedWorkshop() => new WorkshopState();

        public virtual StockpileState GetStockpileState(string guid) => new StockpileState();

        public bool IsHarvestablePlantAt(Location location) => world.Flora.IsHarvestablePlantAt(location);

        public bool IsFieldAt(Location location) => world.Buildings.IsFieldAt(location);

        public virtual ThingId AgentAt(Location location) => ThingId.NONE;

        public void DoPostSpawn(bool isGameWithDedicatedServer, SimState simState)
        {
            world.DoPostSpawn(isGameWithDedicatedServer, simState.World);
        }

        /// <summary>
        /// Records the world's initial seed and a checksum taken before any agent or fauna is
        /// placed. It then gives agents unique ids, adds roman numerals to duplicate names, picks
        /// spawn points from the tribe count and places each tribe. The returned map pairs new
        /// agent ids with old ones.
        /// </summary>
        protected SpawnTribeResult SpawnTribes()
        {
            var result = new SpawnTribeResult();
            var initialSeed = world.InitialSeed;
            var worldChecksumWithoutAgents = world.CalculateChecksumWithoutAgentsOrFauna();

            result.NewToOldAgentIdMap = tribes.AssignUniqueAgentIds();
            tribes.GiveDuplicateNamesRomanNumerals();
            Location[] spawnPoints;
            // One tribe goes to the map center. Up to four use the four edge midpoints: on a 64x48
            // map, (32,0), (63,24), (32,47) and (0,24).
            if (TribeCount == 1)
            {
                spawnPoints = new[] { new Location(Size.Width / 2, Size.Height / 2, 0) };
            }
            else if (TribeCount <= 4)
            {
                spawnPoints = new[]
                {
                    new Location(Size.Width / 2, 0, 0),
                    new Location(Size.Width - 1,Size.Height / 2, 0),
                    new Location(Size.Width / 2, Size.Height - 1, 0),
                    new Location(0, Size.Height / 2, 0)
                };
            }
            else if (TribeCount <= 8)
            {
                spawnPoints = new[]
                {
                    new Location(Size.Width/3, 0, 0),
                    new Location(Size.Width / 3 * 2, 0, 0),
                    new Location(Size.Width - 1, Size.Height / 3, 0),
                    new Location(Size.Width - 1, Size.Height / 3 * 2, 0),
                    new Location(Size.Width / 3, Size.Height - 1, 0),
                    new Location(Size.Width / 3 * 2, Size.Height - 1, 0),
                    new Location(0, Size.Height / 3, 0),
                    new Location(0, Size.Height / 3 * 2, 0),
                };
            }
            else
            {
                spawnPoints = new[]
                {
                    new Location(Size.Width/4, 0, 0),
                    new Location(Size.Width / 2, 0, 0),
                    new Location(Size.Width/4 * 3, 0, 0),
                    new Location(Size.Width - 1, Size.Height / 4, 0),
                    new Location(Size.Width - 1, Size.Height / 2, 0),
                    new Location(Size.Width - 1, Size.Height / 4 * 3, 0),
                    new Location(Size.Width / 4, Size.Height - 1, 0),
                    new Location(Size.Width / 2, Size.Height - 1, 0),
                    new Location(Size.Width / 4 * 3, Size.Height - 1, 0),
                    new Location(0, Size.Height / 4, 0),
                    new Location(0, Size.Height / 2, 0),
                    new Location(0, Size.Height / 4 * 3, 0),
                };
            }

            var spawnPointIndex = 0;
            tribes.CreateOrderedTribes();
            foreach (var tribe in tribes.OrderedTribes)
            {
                // The modulo wraps extra tribes onto earlier points; the 13th tribe reuses the
                // first of the twelve.
                var location = spawnPoints[spawnPointIndex % spawnPoints.Length];

                // A tribe is placed at its spawn point if the seed or the agent-free world
                // checksum differs from what it last recorded. Otherwise its members and pets
                // return to their saved locations.
                bool tribeSeedChanged = tribe.LastWorldInitialSeed != initialSeed;
                bool tribeChecksumWithoutAgentsChanged = tribe.LastWorldChecksumWithoutAgents != worldChecksumWithoutAgents;

                Log.Trace($"Sim: Spawning Tribe: {tribe.OwnerIdentity.SanitiseForLogging()}");
                Log.Trace($"Sim: tribe.LastWorldChecksumWithoutAgents: {tribe.LastWorldChecksumWithoutAgents}");
                Log.Trace($"Sim: worldChecksumWithoutAgents: {worldChecksumWithoutAgents}");

                if (tribeSeedChanged || tribeChecksumWithoutAgentsChanged)
                {
                    // Each placement call gets the id returned by the previous one, starting from
                    // -1, and pets continue the same chain after the members.
                    var prevId = -1;
                    foreach (var agent in tribe.Members)
                    {
                        prevId = world.Add(agent, location.X, location.Y, prevId);
                    }
                    foreach (var animal in tribe.Pets)
                    {
                        prevId = world.AddFaunaAt(animal, location.X, location.Y, prevId);
                    }
                }
                else
                {
                    foreach (var agent in tribe.Members)
                    {
                        world.AddAtAcceptable(agent, agent.Location);
                    }
                    foreach (var animal in tribe.Pets)
                    {
                        world.AddFaunaAtAcceptable(animal, animal.Location);
                    }
                }

                // Each tribe needs a member whose name equals LeaderName, because the result is
                // dereferenced on the next line.
                var leader = tribe.Members.FirstOrDefault(a => a.Name == tribe.LeaderName);
                leader.IsLeader = true;

                // Overwritten for every tribe, so after the loop both values belong to the last
                // tribe in order.
                StartLocation = leader.Location;
                result.StartingAgentId = leader.Id;

                spawnPointIndex++;
            }
            return result;
        }

        protected SimState StateWithoutTribes()
        {
            return new SimState
            {
                Version = 1,
                World = world.State()
            };
        }

        /// <summary>
        /// Gives tribes palette entries from 52 upward, wrapping at the length of
        /// Colors.JobVolumeRemotes. With a length of 4, five tribes get 52, 53, 54, 55, 52.
        /// </summary>
        private void SetTribeColors(List<Tribe> orderedTribes)
        {
            var index = 0;
            foreach (var tribe in orderedTribes)
            {
                tribeColors.Add(tribe.OwnerIdentity, (ColorPalette)(byte)(52 + index));
                index = (index + 1) % Colors.JobVolumeRemotes.Length;
            }
        }

        #endregion

        #region SimScriptable

        public int SegmentCount => world.Network.SegmentCount;
        /// <summary>
        /// Takes an id one past the highest in use and the tribe id "Scripted_" plus the peer. The
        /// generator gets all current agent names. The agent is placed where the peer's leader can
        /// reach it with a minimum distance of 6, then recorded under its script id.
        /// </summary>
        public AgentState SpawnAgent(string peerId, string agentScriptId, Tile tile, ResponsibilityFlags responsibilities, List<ThingId> characteristics, List<ThingId> skills, List<ThingId> personalityFacets, List<ThingId> inventory)
        {
            var id = FindFreeAgentId();

            var tribeId = ScriptedTribeIdPrefix + peerId;
            var names = AllAgentNames();

            var agent = agentGenerator.GenerateFromScript(id, tribeId, names, tile, responsibilities, characteristics, skills, personalityFacets, inventory);
            var leaderAgentId = world.TribeLeaderId(peerId);

            world.AddAccessibleBy(agent, leaderAgentId, minDistance: 6);

            AddScriptedAgent(peerId, agentScriptId, agent.Id);
            return agent.State();
        }

        /// <summary>
        /// Adds an agent from saved state under a fresh id and records it under the script id,
        /// keeping it reachable from the peer's leader.
        /// </summary>
        public void SpawnAgent(string peerId, string scriptId, AgentState agentState)
        {
            var id = FindFreeAgentId();

            var names = AllAgentNames();
            var agentName = agentState.EntityState.Name;
            // Any existing name beginning with this one counts: with "Brok" and "Brok II" present
            // there are two matches, so the new agent becomes "Brok III".
            var sameNameAgents = names.Where(name => name.StartsWith(agentName)).ToList();
            if (sameNameAgents.Count > 0)
            {
                var newName = agentName + " " + RomanNumeral.FromInt(sameNameAgents.Count + 1);
                agentState.EntityState.Name = newName;
            }

            agentState.EntityState.Id = id;
            var spawnedAgent = new Agent(agentState);
            var leaderAgentId = world.TribeLeaderId(peerId);
            var leaderLocation = world.AgentLocation(leaderAgentId);

            // The leader's region gives the segment the new agent must share to be placed at its
            // own saved location.
            var leaderRegion = ((RegionLocating)world).RegionContaining(leaderLocation);

            // Need to ensure Agent can be spawned in a region that is in same segment as it's tribe leader
            if (spawnedAgent.Location.IsWithin(world.Size))
            {
                Region agentRegion = ((RegionLocating)world).RegionContaining(spawnedAgent.Location);
                if (leaderRegion.Segment.Id == agentRegion.Segment.Id)
                {
                    world.Add(spawnedAgent, spawnedAgent.Location);
                }
                else
                {
                    world.AddAccessibleBy(spawnedAgent, leaderAgentId, minDistance: 6);
                }
            }
            else
            {
                // An out-of-map saved location is first replaced by the leader's location, then
                // the agent is placed reachable from the leader.
                spawnedAgent.Location = leaderLocation;
                world.AddAccessibleBy(spawnedAgent, leaderAgentId, minDistance: 6);
            }

            AddScriptedAgent(peerId, scriptId, spawnedAgent.Id);
        }

        /// <summary>
        /// Rebuilds script-id entries by matching each spawn's unique id against current agents;
        /// spawns with no matching agent are skipped.
        /// </summary>
        public void TieScriptedSpawns(string peerId, IEnumerable<ScriptedSpawnState> spawns)
        {
            foreach(var spawn in spawns)
            {
                var spawnedAgent = world.AllAgents.FirstOrDefault(a => a.UniqueId == spawn.SpawnUniqueId);
                if (spawnedAgent !=null)
                {
                    AddScriptedAgent(peerId, spawn.ScriptId, spawnedAgent.Id);
                }
            }
        }

        /// <summary>
        /// Each given animal id becomes a script key whose value is every animal id in that
        /// animal's herd.
        /// </summary>
        public void AddFaunaSpawns(string peerId, List<string> faunaSpawns)
        {
            if (!spawnedFauna.TryGetValue(peerId, out var tribeFaunaSpawns))
            {
                tribeFaunaSpawns = new Dictionary<string, List<string>>();
                spawnedFauna[peerId] = tribeFaunaSpawns;
            }
            foreach (var animalId in faunaSpawns)
            {
                var herdIds = world.GetAnimalIdsInHerd(animalId);
                tribeFaunaSpawns[animalId] = herdIds;
            }
        }

        /// <summary>
        /// The bonder is resolved through ScriptedAgentId with all its fallbacks; the bonded side
        /// must be a fauna script id for this peer, or nothing happens.
        /// </summary>
        public void Bond(string peerId, string bonderScriptId, ThingId bondType, string bondedScriptId)
        {
            var bonderId = ScriptedAgentId(peerId, bonderScriptId);
            if (bonderId != 0)
            {
                if (spawnedFauna.TryGetValue(peerId, out var tribeFaunaSpawns))
                {
                    if (tribeFaunaSpawns.TryGetValue(bondedScriptId, out var bondeds))
                    {
                        world.AddBonds(bonderId, bondType, bondeds);
                    }
                }
            }
        }

        /// <summary>
        /// Uses only the direct script map, without ScriptedAgentId's fallbacks; returns null if
        /// the id is unknown or the agent is gone.
        /// </summary>
        public AgentState GetScriptedAgentState(string peerId, string scriptId)
        {
            if (spawnedAgents.TryGetValue(peerId, out var peerSpawns) &&
                peerSpawns.TryGetValue(scriptId, out var agentId))
            {
                var agent = world.AllAgents.FirstOrDefault(a => a.Id == agentId);
                if (agent != null)
                {
                    return agent.State();
                }
            }
            return null;
        }

        /// <summary>
        /// Resolves the destination in this order: a spawned agent's location, a saved mark, the
        /// off-map keyword, then a parsed location. A fauna script id moves its herd by instinct.
        /// An agent already at the destination gets onSuccess at once and a null return. Other
        /// agents get a non-local Move command and a listener on the job location.
        /// </summary>
        public ProtoLocation Move(string peerId, string scriptIdToMove, string moveType, string destination, Action onSuccess)
        {
            ProtoLocation target = null;
            Location destinationLocation = Location.Zero;
            bool hasFoundDestination = false;
            if (spawnedAgents.TryGetValue(peerId, out var peerSpawns) &&
                peerSpawns.TryGetValue(destination, out var agentId))
            {
                destinationLocation = AgentLocation(agentId);
                // The agent's location counts as found only when it is not Location.Anywhere.
                hasFoundDestination = destinationLocation != Location.Anywhere;
            }
            else if (world.Marked.IsSavedMark(peerId, destination))
            {
                var destinations = world.Marked.SavedMarkLocations(peerId, destination);
                // The centroid need not be a marked cell, so the marked cell nearest to it is
                // chosen. Marks (0,0,0), (2,0,0) and (4,0,0) give (2,0,0) at distance 0. Strict <
                // keeps the first cell on ties.
                Location centroid = destinations.Aggregate((prev, current) => prev + current) / destinations.Count;
                int closestDist = int.MaxValue;
                foreach (var destination2 in destinations)
                {
                    var dist = Location.EuclidDistanceSquared(destination2, centroid);
                    if (dist < closestDist)
                    {
                        closestDist = dist;
                        destinationLocation = destination2;
                        hasFoundDestination = true;
                    }
                }
            }
            else if (destination == OffMapDestination)
            {
                hasFoundDestination = true;
                destinationLocation = Location.OffMap;
            }
            else
            {
                if (Location.TryParse(destination, out var location))
                {
                    hasFoundDestination = true;
                    destinationLocation = location;
                }
            }


            if (hasFoundDestination)
            {
                if (spawnedFauna.TryGetValue(peerId, out var peerFauna) &&
                    peerFauna.TryGetValue(scriptIdToMove, out var animalIds))
                {
                    // The herd gets the move-herd instinct toward the destination, with 180 and
                    // onSuccess passed through, and the view then follows it.
                    world.SetAnimalInstincts(animalIds, MoveHerdInstinctFactory.Instance, destinationLocation, 180, onSuccess);
                    FollowAnimals(peerId, animalIds);
                    target = new ProtoLocation(destinationLocation);
                }
                else
                {
                    var agentToMoveId = ScriptedAgentId(peerId, scriptIdToMove);
                    if (agentToMoveId != 0)
                    {
                        if (world.AgentLocation(agentToMoveId) == destinationLocation)
                        {
                            onSuccess();
                        }
                        else
                        {
                            var command = new JobCommand
                            {
                                Cmd = JobCommandId.Move,
                                TribeId = peerId,
                                LocationTo = new ProtoLocation(destinationLocation),
                                LocationFrom = new ProtoLocation(destinationLocation),
                                Tool = moveType == "to" ? UserToolId.MOVE_TO : UserToolId.MOVE_BESIDE,
                            };
                            // The agent to move is passed as provision 0.
                            command.Provisions.Add(Provision.ForItem(agentToMoveId));
                            var targets = HandleJobCommand(command, isLocal: false, null);
                            //for now, just pick the first          
                            Location destination1 = targets?.FirstOrDefault() ?? destinationLocation;

                            FollowScriptedMove(peerId, agentToMoveId);
                            // The returned target is the requested destination, while success is
                            // signalled when the job at destination1 completes.
                            world.AddListenerForJobLocation(peerId, destination1, () =>
                            {
                                StopFollowing(peerId);
                                onSuccess();
                            });
                            target = new ProtoLocation(destinationLocation);
                        }
                    }
                }
            }
            return target;
        }

        public AgentViewModel GetAgentViewModel(string peerId, string identifier)
        {
            // Resolved through ScriptedAgentId, so an unknown identifier can still return some
            // agent's view model.
            var agentId = ScriptedAgentId(peerId, identifier);
            if (agentId != 0)
            {
                return world.BuildAgentViewModel(agentId);
            }
            return AgentViewModel.Empty;
        }

        /// <summary>
        /// Stores the new animal ids under the script id, replacing an earlier spawn with the same
        /// id. Position is based on StartLocation and an agent resolved with ScriptedAgentId's
        /// fallbacks.
        /// </summary>
        public void SpawnFauna(string peerId, string scriptId, ThingId animalType, int count, List<string> names, string spawnPositionType, string spawnPositionRelativeTo)
        {
            if (!spawnedFauna.TryGetValue(peerId, out var peerSpawns))
            {
                peerSpawns = new Dictionary<string, List<string>>();
                spawnedFauna[peerId] = peerSpawns;
            }
            var spawnRelativeId = ScriptedAgentId(peerId, spawnPositionRelativeTo);
            peerSpawns[scriptId] = world.AddFauna(scriptId, animalType, count, names, StartLocation, spawnPositionType, spawnRelativeId);
        }

        /// <summary>
        /// Like SpawnFauna, but the vehicle is not recorded under the script id.
        /// </summary>
        public void SpawnVehicle(string peerId, string scriptId, ThingId vehicleType, string spawnPositionType, string spawnPositionRelativeTo)
        {
            var spawnRelativeId = ScriptedAgentId(peerId, spawnPositionRelativeTo);
            world.AddVehicle(peerId, vehicleType, StartLocation, spawnPositionType, spawnRelativeId);
        }

        /// <summary>
        /// Items are placed relative to StartLocation and the resolved agent and are not recorded.
        /// </summary>
        public void SpawnItems(string peerId, ThingId itemId, ThingId itemMaterial, int count, string spawnPositionType, string spawnPositionRelativeTo)
        {
            var spawnRelativeId = ScriptedAgentId(peerId, spawnPositionRelativeTo);

            world.AddItems(peerId, itemId, itemMaterial, count, StartLocation, spawnPositionType, spawnRelativeId);
        }

        public void AddTribeFlags(string peerId, IEnumerable<string> tribeFlags)
        {
            tribes.AddTribeFlags(peerId, tribeFlags);
        }

        public void AddDeathListener(string scriptId, Action onDeath)
        {
            world.AddDeathListener(scriptId, onDeath);
        }

        /// <summary>
        /// Replaces any listener already pending for this peer; HandleJobCommand matches and
        /// removes it.
        /// </summary>
        public void AddCommandListener(string peerId, JobCommand command, Action onCommandCompleted)
        {
            commandListeners[peerId] = new Tuple<JobCommand, Action>(command, onCommandCompleted);
        }

        public void StartFindFor(ThingId thing, ThingId material, ThingId subType, FindCompletionListener onFindCompleted)
        {
            world.StartFindFor(thing, material, subType, onFindCompleted);
        }

        /// <summary>
        /// Resolves "chief" and "clan" to the leader, then a mapped script id, then an agent unique
        /// id. If still unresolved it tries "merchant", then the peer's leader, then the tribe's
        /// first agent, then any agent. An unknown identifier therefore resolves whenever the world
        /// has an agent.
        /// </summary>
        protected ThingId ScriptedAgentId(string peerId, string identifier)
        {
            var agentId = ThingId.NONE;

            if (identifier == ChiefScriptId || identifier == ClanScriptId)
            {
                agentId = world.TribeLeaderId(peerId);
            }
            else if (spawnedAgents.TryGetValue(peerId, out var peerSpawns) &&
                        peerSpawns.TryGetValue(identifier, out var scriptAgentId))
            {
                // A mapped agent is used only if it still exists, belongs to the peer's tribe and
                // is alive; otherwise the fallbacks below apply.
                if (world.AllAgents.FirstOrDefault(a => a.Id == scriptAgentId && a.TribeId == peerId)?.IsAlive ?? false)
                {
                    agentId = scriptAgentId;
                }
            }
            else
            {
                agentId = world.AllAgents.FirstOrDefault(a => a.UniqueId == identifier)?.Id ?? ThingId.NONE;
            }

            // For "merchant", the first Shopkeeper-tile agent in the peer's tribe.
            if (agentId == ThingId.NONE && identifier == "merchant")
            {
                agentId = world.AllAgents.FirstOrDefault(a => a.Tile == Tile.Shopkeeper && a.TribeId == peerId)?.Id ?? ThingId.NONE;
            }

            if (agentId == ThingId.NONE)
            {
                agentId = world.TribeLeaderId(peerId);
            }

            if (agentId == ThingId.NONE)
            {
                agentId = world.AllAgents.FirstOrDefault(a => a.TribeId == peerId)?.Id ?? ThingId.NONE;
            }

            if (agentId == ThingId.NONE)
            {
                agentId = world.AllAgents.FirstOrDefault()?.Id ?? ThingId.NONE;
            }
            return agentId;
        }

        /// <summary>
        /// Tries the tribe name for "clan", then an animal (the first animal of a fauna script id,
        /// else the identifier as an animal id), then an agent via ScriptedAgentId. Returns "" when
        /// none gives a name.
        /// </summary>
        public string GetName(string peerId, string identifier)
        {
            string name = null;
            if (identifier == ClanScriptId)
            {
                name = tribes.GetTribeState(peerId).Name;
            }

            if (name == null)
            {
                var animalScriptId = identifier;
                if (spawnedFauna.TryGetValue(peerId, out var peerSpawns) &&
                        peerSpawns.TryGetValue(identifier, out var spawnedCreatures) && spawnedCreatures.Count > 0)
                {
                    animalScriptId = spawnedCreatures[0];
                }
                name = world.Fauna.AnimalsById(new List<string>() { animalScriptId })?.FirstOrDefault()?.Name;
            }

            if (name == null)
            {
                var agentId = ScriptedAgentId(peerId, identifier);
                if (agentId != 0)
                {
                    name = world.AgentName(agentId);
                }
            }
            return name ?? "";
        }
        /// <summary>
        /// Uses only the direct script map; unknown ids change nothing.
        /// </summary>
        public void JoinTribe(string peerId, string joiningAgentScriptId)
        {
            if (spawnedAgents.TryGetValue(peerId, out var peerSpawns) &&
                                    peerSpawns.TryGetValue(joiningAgentScriptId, out var agentId))
            {
                var tribe = tribes.GetTribe(peerId);
                world.ChangeAgentTribe(agentId, peerId, tribe);
            }
        }

        public void AddJobProxyListener(string peerId, ToolBuilding tool, Func<int, bool> isListenerFinished)
        {
            world.AddJobProxyListener(peerId, tool, isListenerFinished);
        }

        public void AddJobCompletedListener(string peerId, ToolBuilding tool, JobSucceededListener isListenerSatisfied)
        {
            world.AddJobSucceededListener(peerId, tool, isListenerSatisfied);
        }

        /// <summary>
        /// If any identifier is a direct animal id, only those animals' locations are returned and
        /// the rest are ignored. Otherwise each identifier is tried as a fauna script id, then a
        /// location string, then an agent. With no result it returns the map center at
        /// StartLocation's height, such as (32,24,z) on a 64x48 map.
        /// </summary>
        public List<Location> ScriptedLocations(string peerId, string[] scriptIdentifiers)
        {
            var animals = world.Fauna.AnimalsById(scriptIdentifiers.ToList());
            var locs = new List<Location>();
            if (animals.Count > 0)
                locs.AddRange(animals.Select(a => a.Location));
            else
            {
                if (!spawnedFauna.TryGetValue(peerId, out var peerFauna))
                {
                    peerFauna = new Dictionary<string, List<string>>();
                }
                foreach (var scriptToMove in scriptIdentifiers)
                {
                    if (peerFauna.TryGetValue(scriptToMove, out var animalIds))
                    {
                        locs.AddRange(world.AnimalLocations(animalIds));
                    }
                    else
                    {
                        if (Location.TryParse(scriptToMove, out var location))
                        {
                            locs.Add(location);
                        }
                        else
                        {
                            var agentToMoveId = ScriptedAgentId(peerId, scriptToMove);
                            if (agentToMoveId != 0)
                            {
                                locs.Add(world.AgentLocation(agentToMoveId));
                            }
                        }
                    }
                }
            }

            if (locs.Count == 0)
            {
                var center = new Location(Size.Width / 2, Size.Height / 2, StartLocation.Z);
                locs.Add(center);
            }
            return locs;
        }

        public void MarkArea(string peerId, ToolBuilding tool, TerrainFlags terrainFlags, int width, int height, string name)
        {
            world.MarkArea(peerId, tool, terrainFlags, width, height, name);
        }

        public bool HasMarkableArea(UserToolId toolId, TerrainFlags terrainFlags, int width, int height)
        {
            return world.HasMarkableArea(toolId, terrainFlags, width, height);
        }

        public bool DefaultSpawnHasAccessibleEdge()
        {
            return world.DefaultSpawnHasAccessibleEdge();
        }

        public List<Location> MarkedLocations(string peerId)
        {
            return world.Marked.MarkedLocations(peerId);
        }

        public void AddMarkCompletedListener(string peerId, Action onCompleted)
        {
            world.Marked.AddMarkCompletedListener(peerId, onCompleted);
        }

        /// <summary>
        /// Acts only for the "clan" script id with a move tool; other calls are ignored.
        /// </summary>
        public void MarkNamedArea(string peerId, ToolBuilding tool, string scriptId, string markName)
        {
            if (scriptId == ClanScriptId)
            {
                if (tool.Tool.IsMoveTool())
                {
                    world.Marked.MarkNamedArea(peerId, tool, markName);
                }
            }
        }

        public void MarkNamedForJobCommand(string peerId, JobCommandId commandId, string markName, List<Provision> commandProvisions)
        {
            world.Marked.MarkNamedForJobCommand(peerId, commandId, markName, commandProvisions);
        }    

        public virtual List<Location> SavedMarkLocations(string mark)
        {
            return new List<Location>();
        }
        /// <summary>
        /// Attribute ranges are tested in this order and the first matching range decides the
        /// check. The comparer sees the value divided by its maximum, so 0.5 means half.
        /// Responsibilities are tested as flags. Returns the first matching tribe agent's unique
        /// id, or "" when none matches or the attribute is in no range.
        /// </summary>
        public string FirstAgentWithAttribute(string tribeId, ThingId attribute, Func<FixedPoint, bool> comparer)
        {
            if (attribute >= ThingId.SKILL_THRESHOLD_MINIMUM && attribute <= ThingId.SKILL_THRESHOLD_MAXIMUM)
            {
                return world.AllAgents.FirstOrDefault(a => a.TribeId == tribeId && comparer(a.NeedValue(attribute) / Need.Max))?.UniqueId ?? "";
            }
            if (attribute == ThingId.HEALTH)
            {
                return world.AllAgents.FirstOrDefault(a => a.TribeId == tribeId && comparer(a.Health / a.MaxHealth))?.UniqueId ?? "";
            }
            if (attribute >= ThingId.CHARACTERISTIC_BRAWN && attribute <= ThingId.CHARACTERISTIC_VITALITY)
            {
                return world.AllAgents.FirstOrDefault(a => a.TribeId == tribeId && comparer(a.CharacteristicValue(attribute) / Characteristic.Max))?.UniqueId ?? "";
            }
            if (attribute >= ThingId.SKILL_COMBAT_BRAWLING && attribute <= ThingId.SKILL_FARMING_HARVESTING)
            {
                return world.AllAgents.FirstOrDefault(a => a.TribeId == tribeId && comparer(a.SkillValue(attribute) / Skill.Max))?.UniqueId ?? "";
            }
            if (attribute >= ThingId.RESPONSIBILITY_COMBAT && attribute <= ThingId.RESPONSIBILITY_COOKING)
            {
                var responsibilityFlag = ResponsibilityExtensions.FromId(attribute);
                return world.AllAgents.FirstOrDefault(a => a.TribeId == tribeId && a.HasResponsibility(responsibilityFlag))?.UniqueId ?? "";
            }
            return "";
        }

        public HashSet<string> GetTribeFlags(string tribeId) => tribes.GetTribeFlags(tribeId);

        /// <summary>
        /// Accepts an animal id or a location string; returns the unique id of the agent nearest to
        /// it, or "" when neither resolves or no agent is found.
        /// </summary>
        public string NearestToScriptId(string identifier)
        {
            string result = "";
            var animal = world.Fauna.AnimalsById(new List<string>() { identifier }).FirstOrDefault();
            var location = Location.OffMap;
            if (animal == null)
            {
                if (Location.TryParse(identifier, out var loc))
                {
                    location = loc;
                }
            }
            else
            {
                location = animal.Location;
            }
            if (location != Location.OffMap)
            {
                result = world.Agents.AgentNearestTo(location)?.UniqueId ?? "";
            }
            return result;
        }
        /// <summary>
        /// Returns the failed job's location as text, or "" when the world reports Location.OffMap.
        /// </summary>
        public string JobFailedFor(ThingId reasonId, ThingId subTypeId)
        {
            Location location = world.GetFailedJobLocation(reasonId, subTypeId);
            if (location == Location.OffMap)
            {
                return "";
            }
            return location.ToString();
        }

        public virtual void SelectAgent(string scriptId) { }

        /// <summary>
        /// Camera-follow hooks used by Move; they do nothing in this class.
        /// </summary>
        protected virtual void FollowScriptedMove(string peerId, ThingId agentToMoveId) { }

        protected virtual void FollowAnimals(string peerId, List<string> animalIds) { }

        protected virtual void StopFollowing(string peerId) { }

        /// <summary>
        /// One past the highest existing id, so gaps are never reused: ids 4001 and 4003 give 4004.
        /// An empty world gives 4001.
        /// </summary>
        ThingId FindFreeAgentId()
        {
            var allAgents = world.AllAgents;
            const ThingId defaultId = (ThingId)4001;
            return allAgents.Count() > 0 ?
                (ThingId)((int)(allAgents.Select(a => a.Id).Max()) + 1) :
                defaultId;
        }

        List<string> AllAgentNames()
        {
            return world.AllAgents.Select(a => a.Name).ToList();
        }

        /// <summary>
        /// Creates the peer's map on first use; a repeated script id is overwritten with the new
        /// agent id.
        /// </summary>
        void AddScriptedAgent(string peerId, string agentScriptId, ThingId agentId)
        {
            if (!spawnedAgents.TryGetValue(peerId, out var tribeFaunaSpawns))
            {
                tribeFaunaSpawns = new Dictionary<string, ThingId>();
                spawnedAgents.Add(peerId, tribeFaunaSpawns);
            }
            tribeFaunaSpawns[agentScriptId] = agentId;
        }

        #endregion
    }
}
