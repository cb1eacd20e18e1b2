/*
 * Holds every part of one simulated map (terrain, plants, animals, buildings, items, agents,
 * water, caverns, stockpiles, jobs, navigation) and acts as the context object those parts receive
 * whenever they need each other. Each Update call draws a new tick random value. It then updates
 * each subsystem, updates water only on every WaterRefresh-th tick, and applies queued
 * transactions through DoTransactions. Finally it resolves finished jobs, advances the clock and
 * recomputes the checksum. DoTransactions carries terrain and item changes on to item physics, the
 * navigation network, water, caverns, stockpiles, job proxies and finally the per-column height
 * map, which spawning, lighting and rendering all read. Rendering is a StartCreateViewModels, many
 * CreateViewModelAt calls, EndCreateViewModels sequence that packs up to eight tile layers into
 * 64-bit words. Saving and reseeding first drain pending transactions and jobs through
 * CeaseTransitoryProcesses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.Audio;
using Fentato.Dwergheim.Generation;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Simulation.AI;
using Fentato.Dwergheim.Simulation.Conversations;
using Fentato.Dwergheim.Simulation.Entities;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Entities.Buildings;
using Fentato.Dwergheim.Simulation.Entities.Fauna;
using Fentato.Dwergheim.Simulation.Entities.Flora;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.Dwergheim.Simulation.Entities.Vehicles;
using Fentato.Dwergheim.Simulation.Jobs;
using Fentato.Dwergheim.Simulation.Jobs.Volumes;
using Fentato.Dwergheim.Simulation.Stock;
using Fentato.Dwergheim.Simulation.Tools;
using Fentato.Dwergheim.Simulation.Tribalism;
using Fentato.Dwergheim.Simulation.Entities.Fauna.Instincts;
using Fentato.Dwergheim.Simulation.Transactions;
using Fentato.Dwergheim.Simulation.Transactions.FaunaTransactions;
using Fentato.Dwergheim.Simulation.Transactions.ItemTransactions;
using Fentato.Dwergheim.Simulation.Entities.Fauna.Bonds;
using Fentato.Dwergheim.Fluids;
using Fentato.Fluctuface;
using Fentato.Mathematics;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// Many subsystem calls in this class pass `this` as the context argument, so the subsystems
    /// reach one another through this single object rather than through direct references.
    /// </summary>
    class World : AgentInteractable, ActivityInteractable, ToolInteractable, TerrainFlagging, RouteNavigating, Fentato.AI.Navigating<Location>, RegionLocating, UserInteractable, NavigationFlagging
    {
        /// <summary>
        /// Divisor for the depth shading in both lit view model builders. With 10.98667, a height
        /// difference of ten levels already drives the shading factor down to its floor of 1 /
        /// LightLevelCount.
        /// </summary>
        [Fluctuant("LightLevelCount", 0, 16)]
        public static float LightLevelCount = 10.98667f;
        /// <summary>
        /// Number of ticks between water updates, rounded to a whole number in Update. With 7,
        /// water updates on ticks 0, 7, 14 and so on.
        /// </summary>
        [Fluctuant("Water-Refresh", 1, 20)]
        public static float WaterRefresh = 7;
        /// <summary>
        /// Conversation length, three seconds, reported by GetConversationSoundLength when the
        /// fixed length is in use instead of the real sound length.
        /// </summary>
        static readonly FixedPoint ConversationSoundLengthInDedicatedServerGame = FixedPoint.FromFloat(3);

        /// <summary>
        /// GenerateForTick is called at the start of each Update, so every subsystem sees the same
        /// TickRandom value within one tick. Its seeds are written into WorldState and restored on
        /// load.
        /// </summary>
        readonly DeterministicRandom random;
        readonly Jobs.JobProviding jobProvider;
        DwergheimAudioPlaying audio;
        readonly Land land;
        readonly Flora flora;
        readonly Fauna fauna;
        readonly Buildings buildings;
        readonly Items items;
        readonly Agents agents;
        readonly NavigableNetwork network;
        /// <summary>
        /// One byte per map column, indexed x + y * Size.Width. Each entry holds the z of the
        /// highest location in that column that is not plain empty Floored space or that holds
        /// water. Because the entries are bytes, heights are stored modulo 256.
        /// </summary>
        readonly byte[] heightMap;
        readonly DwergTime time;
        readonly Fentato.Dwergheim.Models.Flowing water;
        readonly Weather weather;
        readonly Stocks stocks;
        readonly Marked marked;
        readonly Transport transport;
        readonly Spawner spawner;
        readonly Caverns caverns;
        readonly Warfare warfare;
        /// <summary>
        /// Seed used to generate terrain. It is copied from the random generator's initial seed at
        /// construction, or taken from the saved state on load, and is saved back unchanged.
        /// </summary>
        readonly int terrainSeed;
        const float DefaultLightLevelCount = 10.98667f;
        /// <summary>
        /// These three counters are reset by StartCreateViewModels and incremented while view
        /// models are built. EndCreateViewModels then turns them into the per-frame percentages.
        /// </summary>
        int perFrameIndoorTileCount = 0;
        int perFrameOutdoorTileCount = 0;
        int perFrameWaterTileCount = 0;
        /// <summary>
        /// Set in DoPostSpawn for dedicated-server games, and forced on temporarily while
        /// CeaseTransitoryProcesses runs.
        /// </summary>
        bool useFixedConversationSoundLength;
        /// <summary>
        /// Largest z ever written into the height map. It is only ever raised, never lowered, and
        /// it caps the eye height used for shading in CreateLitViewModel.
        /// </summary>
        int highestPoint;
        /// <summary>
        /// CeaseTransitoryProcesses sets this to zero for the duration of its drain loop and
        /// afterwards resets it to the dedicated-server constant.
        /// </summary>
        FixedPoint fixedConversationSoundLength = World.ConversationSoundLengthInDedicatedServerGame;
        /// <summary>
        /// Orders candidate standing positions around a job so that List.Sort places the best
        /// positions first. Three tie-breaking keys are checked in turn, and a later key is used
        /// only when all earlier keys compare equal.
        /// </summary>
        class JobAccessPriority : IComparer<Location>
        {
            readonly World world;
            readonly Jobs.JobProviding jobProvider;
            readonly Activities.Acting jobPerformer;
            readonly bool isNavigationBlockingJob;

            public JobAccessPriority(World world, Jobs.JobProviding jobProvider, Activities.Acting jobPerformer, bool isNavigationBlockingJob)
            {
                this.world = world;
                this.jobProvider = jobProvider;
                this.jobPerformer = jobPerformer;
                this.isNavigationBlockingJob = isNavigationBlockingJob;
            }

            /// <summary>
            /// Returns a negative value when a should come before b. For example, in a blocking job
            /// where a has 3 accessible neighbours and b has 1, the result is 1 - 3 = -2, so a
            /// sorts first and the worker is less likely to wall themselves in.
            /// </summary>
            public int Compare(Location a, Location b)
            {
                int compare = 0;
                if (isNavigationBlockingJob)
                {
                    // Only applies to navigation-blocking jobs. The operands are b minus a, so the
                    // position with more accessible neighbours sorts earlier.
                    compare = this.world.FindAccessibleLocationsAdjacentTo(b).Count - this.world.FindAccessibleLocationsAdjacentTo(a).Count;
                }
                if (compare == 0)
                {
                    // Positions that are themselves work sites count 1, so they sort after
                    // positions that are not.
                    compare = (this.jobProvider.IsWorkSite(a) ? 1 : 0) - (this.jobProvider.IsWorkSite(b) ? 1 : 0);
                }
                if (compare == 0)
                {
                    // Positions where another agent or animal (other than the performer) stands
                    // sort last.
                    compare = (this.world.IsLocationOccupiedByAnother(a, this.jobPerformer) ? 1 : 0) - (this.world.IsLocationOccupiedByAnother(b, this.jobPerformer) ? 1 : 0);
                }
                return compare;
            }
        }

        public int ItemCount { get { return items.Count; } }
        public int RegionCount { get { return network.RegionCount; } }
        public ICollection<Location> ItemLocations { get { return items.Locations; } }

        public Agents Agents { get { return agents; } }
        public Fauna Fauna { get { return fauna; } }

        public int RandomForTick {  get { return random.TickRandom; } }
        public Warfare Warfare { get { return warfare; } }

        /// <summary>
        /// True when the navigation network gives the location at least one neighbour, or when an
        /// agent is already standing there even with no neighbours.
        /// </summary>
        public bool IsAccessible(Location location)
        {
            return NeighboursFor(location).Count > 0 || agents.AnyAgentAt(location);
        }

        /// <summary>
        /// Unlike IsAccessible, this asks the network for accessible locations adjacent to the
        /// given one, which is the same list the job position finders sort.
        /// </summary>
        public bool AreAnyNeighboursAccessible(Location location)
        {
            return FindAccessibleLocationsAdjacentTo(location).Count > 0 || agents.AnyAgentAt(location);
        }

        /// <summary>
        /// Returns every accessible location next to the job, best first according to
        /// JobAccessPriority. The list is empty when nothing adjacent is accessible.
        /// </summary>
        public List<Location> FindPositionsForJobAdjacent(Location location, Activities.Acting performer, bool willBlockNavigation)
        {
            return FindPrioritisedJobPositions(location, new JobAccessPriority(this, jobProvider, performer, willBlockNavigation));
        }

        public bool AnyItemsAt(Location location)
        {
            return items.AnyItemsAt(location);
        }

        public List<Agent> AgentsAt(Location location) { return agents.AgentsAt(location); }

        /// <summary>
        /// The result is derived from the location and this tick's random value, so rolling twice
        /// at the same location in the same tick gives the same value.
        /// </summary>
        public FixedPoint RollSkillCheck(Location location)
        {
            // Example: a pseudo-random value of -40000 becomes 40000, then 40000 % 32768 = 7232,
            // and that fixed-point value is then reduced modulo Values.Max.
            return FixedPoint.FromInt(Math.Abs(location.PseudoRandom(random.TickRandom)) % 32768) % Values.Max;
        }

        public Item FirstItemAt(Location location)
        {
            return items.FirstItemAt(location);
        }

        public List<Item> ItemsAt(Location location)
        {
            return items.ItemsAt(location);
        }
        public List<Item> ItemsWithTraitsAt(Location location, IReadOnlyList<Func<Item, bool>> itemTraits)
        {
            return items.ItemsWithTraitsAt(location, itemTraits);
        }

        public bool IsLocationOccupied(Location location)
        {
            return agents.AnyAgentAt(location) || fauna.AnyFaunaAt(location);
        }

        public void StartJob(Workable job, ThingId performerId)
        {
            jobProvider.StartJob(job, performerId);
        }

        /// <summary>
        /// Passes the other agents of the same tribe and this world to the job provider, so the job
        /// search can take the rest of the tribe into account.
        /// </summary>
        public Workable FindJobFor(Agent agent, int minimumPriority)
        {
            return jobProvider.FindJobFor(agent, minimumPriority, agents.AllAgentsInTribeExcluding(agent), this);
        }

        public void JobSucceeded(Workable job)
        {
            jobProvider.JobSucceeded(job);
        }

        public void JobFailed(Workable job, ThingId agentId)
        {
            jobProvider.JobFailed(job, agentId);
        }

        /// <summary>
        /// Uses every location of the region containing the given location, not only the location
        /// itself.
        /// </summary>
        public List<Agent> AgentsInRegionAt(Location location)
        {
            var region = RegionContaining(location);
            return agents.AgentsInLocations(region.Locations);
        }

        public bool IsConversing(Agent agent)
        {
            return agents.IsConversing(agent);
        }

        public void Converse(Agent initiator, Agent recipient, Conversation conversation)
        {
            agents.Converse(initiator, recipient, conversation, this);
        }

        public IEnumerable<string> PresentAgentUniqueIds()
        {
            return agents.PresentAgentUniqueIds();
        }

        /// <summary>
        /// Does nothing when the tool cannot be used at the location. A move tool carries the
        /// agent's own Id as an item provision. The job group is tagged with the agent's tribe and
        /// the tool, and the resulting proxy is handed to the job provider.
        /// </summary>
        public void AddJobFor(Agent agent, UserToolId toolId, Location location, int priority)
        {
            Tool tool = Tools.Tool.Tools[(int)toolId];
            if (tool.CanBeUsed(location, ThingId.Anything, this))
            {
                var provisions = new List<Provision>();
                if (toolId.IsMoveTool())
                {
                    provisions.Add(Provision.ForItem(agent.Id));
                }
                JobGroup jobGroup = new JobGroup(agent.TribeId, toolId, provisions);
                JobProxy proxy = tool.CreateJobProxy(jobGroup, location, priority, this);
                jobProvider.Add(proxy, location, this);
            }
        }

        /// <summary>
        /// Only performers whose Id lies in the WyrdCat to SickDeer range are queued for removal,
        /// as a RemoveAnimal fauna transaction with an empty completion. Every other performer is
        /// ignored.
        /// </summary>
        public void Remove(Activities.Acting performer)
        {
            if (performer.Id >= ThingId.WyrdCat && performer.Id <= ThingId.SickDeer)
            {
                AddFaunaTransaction(new RemoveAnimal(performer as Animal), _ => { });
            }
        }

        /// <summary>
        /// Reads the height map directly, so x must lie in 0..Width-1 and y in 0..Height-1.
        /// </summary>
        public int TerrainHeightAt(int x, int y)
        {
            return heightMap[x + (y * Size.Width)];
        }

        /// <summary>
        /// The current world date is passed along with the agent.
        /// </summary>
        public void RemoveParticipantFromConversation(Agent agent)
        {
            agents.RemoveParticipantFromConversation(agent, DateTime);
        }

        /// <summary>
        /// Sounds play only at normal speed. At any other play speed the call does nothing, so
        /// fast-forwarded ticks are silent.
        /// </summary>
        public void PlaySound(string soundName, Location location)
        {
            if (PlaySpeed == FixedPoint.One)
            {
                audio.Play3DSound(soundName, location, 1, 1);
            }
        }

        public void PlaySound(string soundName, Location location, float volume, float pitch)
        {
            if (PlaySpeed == FixedPoint.One)
            {
                audio.Play3DSound(soundName, location, volume, pitch);
            }
        }
        /// <summary>
        /// When the play speed is not one, no sound starts and IntPtr.Zero is returned in place of
        /// a handle.
        /// </summary>
        public IntPtr PlayLoopedSound(string soundName, Location location)
        {
            return PlaySpeed == FixedPoint.One ? audio.PlayLooped3DSound(soundName, location) : IntPtr.Zero;
        }

        public void StopLoopedSound(IntPtr soundHandle)
        {
            audio.StopLoopedSound(soundHandle);
        }

        public FixedPoint GetConversationSoundLength(string soundName)
        {
            // The audio length is divided by 1000 and then by the play speed. For example, a 3000
            // ms sound at speed 2 gives 3000 / 1000 / 2 = 1.5 seconds.
            return useFixedConversationSoundLength ? fixedConversationSoundLength : FixedPoint.FromFloat(audio.GetSoundLength(soundName) / 1000 / PlaySpeed.FloatValue);
        }

        /// <summary>
        /// Uses the first agent found in the tribe as its representative. Returns null when the
        /// tribe has no agents at all.
        /// </summary>
        public Acting HostileToOrEnemyOfTribeAt(Location location, string tribeId)
        {
            var agent = agents.All.FirstOrDefault(a => a.TribeId == tribeId);
            if (agent == null)
            {
                return null;
            }
            return HostileToOrEnemyOfActorAt(location, agent);
        }

        /// <summary>
        /// Tests a.IsHostileTo(actor) only, whereas HostileToOrEnemyOfActorAt tests
        /// Acting.AreHostile(a, actor).
        /// </summary>
        public Acting HostileToActorAt(Location location, Acting actor)
        {
            return HostileAt(location, a => a.IsHostileTo(actor));
        }

        public Acting HostileToOrEnemyOfActorAt(Location location, Acting actor)
        {
            return HostileAt(location, a => Acting.AreHostile(a, actor));
        }

        /// <summary>
        /// Animals at the location are checked first. Agents are consulted only when no hostile
        /// animal is found, and null is returned when neither has one.
        /// </summary>
        Acting HostileAt(Location location, Func<Acting, bool> areHostile)
        {
            Acting hostile = fauna.HostileAt(location, areHostile);
            if (hostile == null)
            {
                hostile = agents.HostileAt(location, areHostile);
            }
            return hostile;
        }

        /// <summary>
        /// Animals come before agents in the returned list.
        /// </summary>
        public List<Acting> ActorsAt(Location location)
        {
            List<Acting> actors = new List<Acting>();
            actors.AddRange(fauna.AnimalsAt(location));
            actors.AddRange(agents.AgentsAt(location));
            return actors;
        }

        public void CancelJobForAgent(ThingId agentId)
        {
            agents.CancelJobForAgent(agentId, this);
        }

        /// <summary>
        /// Forwards the mined location, the tribe's flags and the land value from before mining to
        /// the spawner, together with this world.
        /// </summary>
        public void OnMinedOut(Location location, HashSet<string> tribeFlags, byte previousLand)
        {
            spawner.OnMinedOut(location, tribeFlags, previousLand, this);
        }

        /// <summary>
        /// The location counts as covered when the location above carries Navigable or
        /// ElevationFilling and does not carry Open. At the top of the world the location above is
        /// treated as plain Floored, which has neither flag, so it never counts as covered there.
        /// </summary>
        public bool IsUnderCover(Location location)
        {
            var above = location.Above();
            var aboveFlags = above.Z == Size.Depth ? TerrainFlags.Floored : TerrainFlagsAt(above);
            var coveredFlags = TerrainFlags.Navigable | TerrainFlags.ElevationFilling;
            var openFlags = TerrainFlags.Open;
            return (coveredFlags & aboveFlags) != 0 && (openFlags & aboveFlags) == 0;
        }

        /// <summary>
        /// Builds a 16-byte array from this tick's random value, a location-based pseudo-random
        /// value, the low bytes of x, y and z, and shifted copies of both random values, then
        /// formats it as a Guid string. The same location in the same tick always produces the same
        /// string.
        /// </summary>
        public string GuidForLocation(Location location)
        {
            var random = RandomForTick;
            var random2 = location.PseudoRandom(random + 1);
            byte[] bytes = new byte[16]
            {
                (byte)(random & 0x000000FF),
                (byte)((random >> 8) & 0x000000FF),
                (byte)((random >> 16) & 0x000000FF),
                (byte)((random >> 24) & 0x000000FF),
                (byte)(random2 & 0x000000FF),
                (byte)((random2 >> 8) & 0x000000FF),
                (byte)((random2 >> 16) & 0x000000FF),
                (byte)((random2 >> 24) & 0x000000FF),
                (byte)(location.X & 0x000000FF),
                (byte)(location.Y & 0x000000FF),
                (byte)(location.Z & 0x000000FF),
                (byte)((random >> 4) & 0x000000FF),
                (byte)((random >> 12) & 0x000000FF),
                (byte)((random >> 20) & 0x000000FF),
                (byte)((random2 >> 4) & 0x000000FF),
                (byte)((random2 >> 12) & 0x000000FF)
            };
            var guid = new Guid(bytes);
            return guid.ToString();
        }

        /// <summary>
        /// The stockpile search is handed the item, the tribe, the reference location and this
        /// world.
        /// </summary>
        public Location StockpileLocationForItem(Item item, string tribeId, Location nearestToLocation)
        {
            return stocks.StockpileLocationForItem(item, tribeId, nearestToLocation, this);
        }

        public ThingId MiningHazardTypeAt(Location location)
        {
            return jobProvider.MiningHazardTypeAt(location);
        }

        public List<Location> AllNeighboursFor(Location location)
        {
            return network.AllNeighboursFor(location);
        }
        /// <summary>
        /// True when two or more agents and animals together stand on the location.
        /// </summary>
        public bool IsCrowded(Location location)
        {
            return (agents.AgentsAt(location).Count + fauna.AnimalsAt(location).Count) > 1;
        }

        public bool CanNavigate(Location start, Location end)
        {
            return network.CanNavigate(start, end);
        }

        public Region RegionContaining(Location location)
        {
            return network.RegionContaining(location);
        }

        public bool IsWithinSensoryRange(Region region, Location location)
        {
            return network.IsWithinSensoryRange(region, location);
        }

        /// <summary>
        /// Same sorting as FindPositionsForJobAdjacent with the navigation-blocking key switched
        /// off, so work sites, and then occupied positions, sort last.
        /// </summary>
        public List<Location> FindJobPositionsDeprioritisingJobSites(Location location, Activities.Acting actor)
        {
            return FindPrioritisedJobPositions(location, new JobAccessPriority(this, jobProvider, actor, false));
        }

        public List<Location> FindAccessibleLocationsAdjacentTo(Location location)
        {
            return network.FindAccessibleLocationsAdjacentTo(location);
        }

        public Stockpile StockpileAt(Location at)
        {
            return stocks.StockpileAt(at);
        }

        /// <summary>
        /// Drops a corpse and all carried items at the agent's location by queueing item
        /// transactions, which are applied only in the next DoTransactions. It then clears the
        /// agent's jobs, notifies the agent and the agent collection, removes the agent from
        /// warfare and fires any death listener.
        /// </summary>
        public void OnAgentDied(Agent agent)
        {
            Item corpse = new Corpse(ThingId.Corpse, agent.FirstName + "'s corpse", agent.Location, Tile.Bones, ThingId.DeadFlesh);
            // The items are copied first because agent.Remove changes the agent's own collection
            // inside the loop below.
            List<Item> items = new List<Item>(agent.Items);
            
            // The corpse uses the agent's first name and is queued before the carried items.
            this.items.AddTransaction(new AddItem(corpse), null);
            foreach(Item item in items)
            {
                var transaction = new AddItem(item, agent.Location);
                agent.Remove(item);
                this.items.AddTransaction(transaction, null);
            }
            // These steps run after the item transactions are queued and before the death listener
            // fires, so the listener runs with the agent already removed from jobs, agents and
            // warfare.
            jobProvider.RemoveJobsFor(agent.Id);
            agent.OnAgentDied(agent);
            agents.OnAgentDied(agent);
            warfare.RemoveAttacker(agent);
            TriggerDeathListener(agent.UniqueId);
        }

        public void OnAgentInjured(ThingId agentId)
        {
            agents.InjuredAgents.Add(agentId);
        }

        /// <summary>
        /// Clears jobs aimed at the animal, tells the spawner and warfare, then fires and removes
        /// any death listener registered under the animal's unique id.
        /// </summary>
        public void OnAnimalRemoved(Animal animal)
        {
            jobProvider.RemoveJobsTargettingAnimal(animal.UniqueId);
            spawner.OnAnimalRemoved(animal.UniqueId);
            warfare.RemoveAttacker(animal);
          
            TriggerDeathListener(animal.UniqueId);
        }

        /// <summary>
        /// Creates job proxies for the volume and registers each one. Proxies whose tool removes
        /// stockpiles also clear the tribe's stockpile designation at their location. Jobs are
        /// created only for proxies that are accessible now, and priorities are refreshed for
        /// proxies that already existed. Job proxy listeners are then notified, and a workshop
        /// building is registered when the volume is a workshop with at least one new proxy.
        /// </summary>
        public List<LocatedJobProxy> AddedWorkJobsIn(JobVolume workVolume)
        {
            JobProxyCreationResult result = workVolume.CreateJobProxies(this);
            var tribeId = workVolume.TribeId;
            foreach (var proxy in result.CreatedProxies)
            {
                JobProxy jobProxy = proxy.Proxy;
                jobProvider.Add(jobProxy, proxy.Location, this);
                // The first provision of the job group, or null when there is none, decides
                // whether this tool removes a stockpile.
                if(jobProxy.JobGroup.ToolId.RemovesStockpile(jobProxy.JobGroup.Provisions.FirstOrDefault()))
                {
                    stocks.RemoveDesignation(tribeId, proxy.Location, this);
                }

            }
            // This must follow the loop above, because jobs can only be enqueued for proxies the
            // job provider already holds.
            CreateJobsForAccessibleProxies(workVolume, result.CreatedProxies);
            jobProvider.UpdateJobPriorities(result.EditedProxies, this);
            ActionJobProxyListeners(workVolume, result.CreatedProxies);
            if(workVolume.ToolId == UserToolId.Workshop && result.CreatedProxies.Count > 0)
            {
                // Only the locations of the newly created proxies make up the workshop's
                // footprint.
                buildings.AddWorkshop(workVolume, result.CreatedProxies.Select(locatedProxy => locatedProxy.Location), jobProvider, this);
            }
            return result.CreatedProxies;
        }

        public void RemoveJobAt(string tribeId, Location location)
        {
            jobProvider.RemoveJobAt(tribeId, location, this);
        }

        /// <summary>
        /// Returns the segment of the location's own region. If that region has no segment (id -1),
        /// it returns the segments of the regions of the accessible adjacent locations instead,
        /// which may be empty. The -1 id is never included in the result.
        /// </summary>
        public HashSet<int> SegmentsAccessibleFrom(Location location)
        {
            var segmentId = RegionContaining(location).Segment.Id;
            if (segmentId == -1)
            {
                var adjacentLocations = FindAccessibleLocationsAdjacentTo(location);
                var segmentIds = new HashSet<int>();
                if (adjacentLocations.Count > 0)
                {
                    foreach (Location adjacentLocation in adjacentLocations)
                    {
                        segmentId = RegionContaining(adjacentLocation).Segment.Id;
                        if (segmentId != -1)
                        {
                            segmentIds.Add(segmentId);
                        }
                    }
                }
                return segmentIds;
            }
            else
            {
                return new HashSet<int> { segmentId };
            }
        }

        /// <summary>
        /// Returns -1 for an unknown agent, the same value used for regions that have no segment.
        /// </summary>
        public int AgentSegmentId(ThingId agentId)
        {
            var agent = agents.AgentById(agentId);
            if (agent != null)
            {
                var region = RegionContaining(agent.Location);
                return region.Segment.Id;
            }
            return -1;
        }

        /// <summary>
        /// Walks the map border clockwise, starting from a tick-random index, looking for count
        /// spawn points in 24-by-24 windows. Four predicates are tried from strictest to loosest.
        /// The result is either the full set of count points or whatever the last attempt found,
        /// which may be fewer.
        /// </summary>
        public List<Location> FindMapEdgeSpawnLocations(int count, int desiredSegmentId = -1)
        {
            var spawnLocations = new List<Location>();

            // Half-width of the search window, capped at 12. Windows are perimeter * 2 wide and
            // high.
            int perimeter = Math.Min(12, Size.Width);
            // Example: on a 64 by 48 map the border is 64 * 2 + 48 * 2 = 224 indices long. The
            // clockwise order runs along the top edge, down the right side, along the bottom edge
            // and up the left side.
            int perimeterLength = (Size.Width * 2) + (Size.Height * 2);
            // Using the tick random value means the same tick always starts from the same border
            // point.
            int perimeterStartIndex = random.TickRandom % perimeterLength;
            // Maps a border index to a surface location. Example on 64 by 48: index 70 falls in
            // 64..111, so it becomes x = 63, y = 6, with z taken from the height map for that
            // column.
            Location PerimeterIndexToLocation(int index)
            {
                int x, y;
                if (index < Size.Width)
                {
                    x = index;
                    y = 0;
                }
                else if (index < Size.Width + Size.Height)
                {
                    x = Size.Width - 1;
                    y = index - Size.Width;
                }
                else if (index < (Size.Width * 2) + Size.Height)
                {
                    x = index - Size.Width - Size.Height;
                    y = Size.Height - 1;
                }
                else
                {
                    x = 0;
                    y = index - (Size.Width * 2) - Size.Height;
                }
                return new Location(x, y, heightMap[x + y * Size.Width]);
            }

            // Predicates from strictest to loosest: a good script spot with no animal on it, an
            // acceptable script spot with no animal, an acceptable script spot, and finally any
            // acceptable spawn location regardless of segment. The segment argument is
            // desiredSegmentId as it stands at the moment of the call.
            foreach (var isAcceptableLocation in new Func<Location, int, bool>[]
            {
                (location, segmentId) => 
                    IsGoodScriptSpawnLocation(location, segmentId) && !fauna.AnyFaunaAt(location),
                (location, segmentId) => 
                    IsAcceptableScriptSpawnLocation(location, segmentId) && !fauna.AnyFaunaAt(location),
                (location, segmentId) => 
                    IsAcceptableScriptSpawnLocation(location, segmentId),
                (location, _) => IsAcceptableSpawnLocation(location)
            })
            {
                // Tries at most perimeterLength / perimeter + 1 windows per predicate, which is
                // 224 / 12 + 1 = 19 in the 64 by 48 example.
                for (int portion = 0; portion < (perimeterLength / perimeter) + 1 && spawnLocations.Count < count; portion++)
                {
                    Location startPoint = PerimeterIndexToLocation(perimeterStartIndex);
                    // Searches the same window count times. IsAcceptable excludes points already
                    // chosen, so each search can return a new point.
                    for (int i = 0; i < count; i++)
                    {
                        bool IsAcceptable(Location location)
                        {
                            return !spawnLocations.Contains(location) &&
                                isAcceptableLocation(location, desiredSegmentId);
                        }

                        // The window is 24 by 24 around startPoint. Parts of the window that fall
                        // outside the map are skipped by FindSpawnLocation.
                        if (FindSpawnLocation(startPoint, perimeter * 2, perimeter * 2, IsAcceptable, out Location foundLocation))
                        {
                            spawnLocations.Add(foundLocation);
                            // The first point found fixes the segment when none was requested. The
                            // variable is not reset afterwards, so later windows and looser
                            // predicates are tied to that segment as well.
                            if (desiredSegmentId == -1)                            
                            {
                                desiredSegmentId = RegionContaining(foundLocation).Segment.Id;
                            }
                        }
                    }
                    // A partial set is discarded and the start point moves 24 indices along the
                    // border, wrapping past the end. Example: 210 + 24 = 234 becomes 10.
                    if (spawnLocations.Count < count)
                    {
                        spawnLocations.Clear();
                        perimeterStartIndex += perimeter * 2;
                        if (perimeterStartIndex >= perimeterLength)
                        {
                            perimeterStartIndex -= perimeterLength;
                        }
                    }
                }
                // Looser predicates are tried only when the current one could not produce exactly
                // count points.
                if (spawnLocations.Count == count)
                {
                    break;
                }
            }
            return spawnLocations;
        }

        /// <summary>
        /// Each listener fires at most once, because it is removed straight after running.
        /// </summary>
        void TriggerDeathListener(string uniqueId)
        {
            if(deathListeners.TryGetValue(uniqueId, out Action action))
            {
                action();
                deathListeners.Remove(uniqueId);
            }
        }

        /// <summary>
        /// Ignores the actor itself, so a performer standing on its own position does not count as
        /// an occupant.
        /// </summary>
        bool IsLocationOccupiedByAnother(Location location, Activities.Acting actor) {
            return agents.AnyOtherAgentAt(location, actor) || fauna.AnyOtherFaunaAt(location, actor);
        }

        /// <summary>
        /// Applies queued transactions in a fixed order (agents, flora, fauna, buildings, terrain,
        /// items) and then propagates the results. Terrain and building changes feed physics and
        /// the navigation update, and item location changes feed the network, stockpiles and jobs.
        /// </summary>
        void DoTransactions()
        {
            agents.DoTransactions(this);
            flora.DoFloraTransactions(Size);
            fauna.DoFaunaTransactions(Size, this);
            HashSet<Location> physicalTerrainChanges = buildings.DoBuildingTransactions(this);
            var deepTerrainChanges = land.DoTerrainTransactions(this);
            physicalTerrainChanges.UnionWith(deepTerrainChanges);
            // Returns, per segment, the items that may satisfy waiting provisions. It is used at
            // the end to reopen proxies and agent needs.
            var itemNeedsProvisionLookup = items.DoItemTransactions(this);
            // Any item transaction needs to update items when terrain changes, as well as item location changes.
            AddItemsToPhysicsIn(physicalTerrainChanges.Union(items.NewLocationsWithItems));

            // The full set of item changes is captured here, before the lines below trim the item
            // sets, so that stockpile region updates still see every changed location.
            var changes = new HashSet<Location>(items.NewLocationsWithItems);
            changes.UnionWith(items.NewLocationsWithoutItems);
            changes.UnionWith(items.MixedItemLocationChanges);

            // Locations whose terrain changed are dropped from the item-only network updates,
            // because UpdateForNavigationChanges recalculates them in full through
            // UpdateForChangedLocations.
            items.NewLocationsWithItems.ExceptWith(physicalTerrainChanges);
            items.NewLocationsWithoutItems.ExceptWith(physicalTerrainChanges);
            network.UpdateNetworkForNewItemLocations(items.NewLocationsWithItems);
            network.UpdateNetworkForRemovedItemLocations(items.NewLocationsWithoutItems);
            UpdateForNavigationChanges(physicalTerrainChanges, changes);

            // Newly available items reopen proxies that were waiting for a provision, and let
            // every agent look for need jobs again.
            if(itemNeedsProvisionLookup.Count > 0)
            {
                jobProvider.AllowAccessToNoProvisionProxies(itemNeedsProvisionLookup);
                agents.AllowNeedJobsFor(Provision.Anything);
            }
        }

        /// <summary>
        /// Only locations whose flags, ignoring Floating, are exactly Floored get their items added
        /// to physics.
        /// </summary>
        void AddItemsToPhysicsIn(IEnumerable<Location> locations)
        {
            foreach(Location location in locations)
            {
                if ((TerrainFlagsAt(location) & ~TerrainFlags.Floating) == TerrainFlags.Floored)
                {
                    items.AddItemsToPhysicsAt(location);
                }
            }
        }

        /// <summary>
        /// changes holds the terrain-changed locations and grows as caverns and water add to it.
        /// allItemChanges holds every item location change. The order of steps matters: water and
        /// caverns must react before the network is rebuilt, and the height map must be updated
        /// last.
        /// </summary>
        void UpdateForNavigationChanges(HashSet<Location> changes, HashSet<Location> allItemChanges)
        {
            // Any terrain change re-enables need jobs for both Anything and NoRoute provisions,
            // since routes and reachable items may have changed.
            if (changes.Count > 0)
            {
                agents.AllowNeedJobsFor(Provision.Anything);
                agents.AllowNeedJobsFor(Provision.NoRoute);
                // Water learns about new or removed solids before caverns and the network are
                // updated.
                water.UpdateSolids(changes, this);
                // Locations revealed by the terrain change lose any job placed on them, are handed
                // to the spawner, and join the change set so that the network covers them too.
                var newCavernLocations = caverns.UpdateForNavigationChanges(changes, this);
                HashSet<string> tribeFlags = null;
                if (newCavernLocations.Count > 0)
                {
                    // Uses the flags of the first agent's tribe, or an empty set when there are no
                    // agents or no tribe.
                    tribeFlags = agents.All.FirstOrDefault()?.Tribe?.Flags ?? new HashSet<string>();
                }
                foreach (var location in newCavernLocations)
                {
                    jobProvider.RemoveJobAt(location, this);
                    spawner.OnCavernRevealed(location, tribeFlags, land.LandAt(location), this);
                }
                changes.UnionWith(newCavernLocations);
            }
            // Called even when there were no terrain changes. Locations where water changed
            // navigation, and sources that emptied or were entered, are taken from its result.
            var terrainChangedCasualties = water.EndUpdate();
            changes.UnionWith(terrainChangedCasualties.NavigationChanges);
            network.UpdateWaterSources(terrainChangedCasualties.Emptied, terrainChangedCasualties.Entered);

            SegmentChanges allowedChanges = null;
            if (changes.Count > 0)
            {
                // Only merged segments reopen proxies that were inaccessible. Proxies next to any
                // changed location are always re-evaluated.
                allowedChanges = network.UpdateForChangedLocations(changes, this, ItemLocations);
                if (allowedChanges.MergedSegmentIds.Count > 0)
                {
                    jobProvider.AllowAccessToInaccessibleProxies(allowedChanges.MergedSegmentIds);
                }
                jobProvider.UpdateJobProxiesNextTo(changes, this);
            }

            // Stockpiles are refreshed for every region that had an item change, and also after
            // any navigation change, receiving the segment changes when there were any and null
            // otherwise.
            var regionChanges = new HashSet<Region>(allItemChanges.Select(l => RegionContaining(l)));
            if (regionChanges.Count > 0 || changes.Count > 0)
            {
                stocks.UpdateForRegionItemChanges(regionChanges, allowedChanges);
            }

            // Emptied and entered water locations are added only now, so they reach the height map
            // but not the network update above.
            changes.UnionWith(terrainChangedCasualties.Emptied);
            changes.UnionWith(terrainChangedCasualties.Entered);

            // This needs to happen last in the chain.
            if (changes.Count > 0)
            {
                UpdateHeightMap(changes);
            }
        }

        /// <summary>
        /// Keeps the height map consistent with single-location changes rather than rescanning
        /// whole columns. When the top location of a column becomes empty, the entry is lowered.
        /// When a location above the current top becomes solid or wet, the entry is raised.
        /// </summary>
        void UpdateHeightMap(IEnumerable<Location> changes)
        {
            foreach (Location change in changes)
            {
                byte currentHeight = heightMap[change.X + change.Y * Size.Width];
                // Only a change at the current top can lower the column. Changes below the top
                // leave the height map alone.
                if (change.Z == currentHeight)
                {
                    // The top is lowered only when it is now plain empty floor, ignoring Floating,
                    // and dry. The scan then settles on the first lower location whose flags are
                    // not exactly Floored or that holds any water. If there is none, the entry is
                    // left as it was.
                    if ((TerrainFlagsAt(change) & ~TerrainFlags.Floating) == TerrainFlags.Floored && water.AmountAt(change) == 0)
                    {
                        for (int i = currentHeight - 1; i >= 0; i--)
                        {
                            Location previousHeightLocation = new Location(change.X, change.Y, i);
                            if (TerrainFlagsAt(previousHeightLocation) != TerrainFlags.Floored || water.AmountAt(previousHeightLocation) > 0)
                            {
                                heightMap[change.X + change.Y * Size.Width] = (byte)i;
                                break;
                            }
                        }
                    }
                }
                else if (change.Z > currentHeight)
                {
                    // Example: a column stored at 10 gains a block at z 12, so the entry becomes
                    // 12 and highestPoint rises to 12 if it was lower.
                    if ((TerrainFlagsAt(change) & ~TerrainFlags.Floating) != TerrainFlags.Floored || water.AmountAt(change) > 0)
                    {
                        heightMap[change.X + change.Y * Size.Width] = (byte)change.Z;
                        if (change.Z > highestPoint)
                        {
                            highestPoint = change.Z;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sorts the network's list in place and returns that same list.
        /// </summary>
        List<Location> FindPrioritisedJobPositions(Location location, IComparer<Location> comparer)
        {
            var positionsNextToJob = FindAccessibleLocationsAdjacentTo(location);
            positionsNextToJob.Sort(comparer);
            return positionsNextToJob;
        }

        /// <summary>
        /// Transactions added through these methods are only queued. They take effect in
        /// DoTransactions, during Update or while transitory processes are being ceased.
        /// </summary>
        public void AddAgentTransaction(AgentTransacting transaction, Action<bool> completion)
        {
            agents.AddTransaction(transaction, completion);
        }

        public void AddItemTransaction(ItemTransacting transaction, Action<bool> completion)
        {
            items.AddTransaction(transaction, completion);
        }

        public void AddTerrainTransaction(TerrainTransacting transaction, Action<bool> completion)
        {
            land.AddTransaction(transaction, completion);
        }

        public void AddFloraTransaction(FloraTransacting transaction, Action<bool> completion)
        {
            flora.AddTransaction(transaction, completion);
        }

        public void AddFaunaTransaction(FaunaTransacting transaction, Action<bool> completion)
        {
            fauna.AddTransaction(transaction, completion);
        }

        public void AddBuildingTransaction(BuildingTransacting transaction, Action<bool> completion)
        {
            buildings.AddTransaction(transaction, completion);
        }

        public List<Location> NeighboursFor(Location location)
        {
            return network.NeighboursFor(location);
        }

        public bool CanTraverseOneSpace(Location from, Location to)
        {
            return network.CanTraverseOneSpace(from, to);
        }

        /// <summary>
        /// A building's land value wins over a plant's, and a plant's wins over the bare terrain.
        /// </summary>
        public byte LandAt(Location location)
        {
            if (buildings.AnyBuildingAt(location))
            {
                return buildings.LandAt(location);
            }
            if (flora.AnyFloraAt(location))
            {
                return flora.LandAt(location);
            }
            return land.LandAt(location);
        }

        public byte WaterLevelAt(Location location)
        {
            return water.AmountAt(location);
        }

        public bool IsWaterSourceAt(Location location)
        {
            return network.IsWaterSource(location);
        }

        /// <summary>
        /// Only the four cardinal neighbours are checked, and the first water source found ends the
        /// search.
        /// </summary>
        public bool IsWaterSourceAdjacentTo(Location location)
        {
            foreach (var cardinal in Directions.Cardinals.Select(cardinal => location + cardinal))
            {
                if (IsWaterSourceAt(cardinal))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A building's material takes priority. Otherwise the ground material comes from the
        /// terrain alone, ignoring plants.
        /// </summary>
        public ThingId MiningMaterialAt(Location location)
        {
            if (buildings.AnyBuildingAt(location))
            {
                return Material.IdFromLand(buildings.LandAt(location));
            }
            return GroundMaterialAt(location);
        }

        public ThingId GroundMaterialAt(Location location)
        {
            return Material.IdFromLand(land.LandAt(location));
        }

        /// <summary>
        /// Follows the same building, plant, land priority as LandAt.
        /// </summary>
        public TerrainId TerrainIdAt(Location location)
        {
            return LandConstants.IdFromLand(LandAt(location));
        }

        public LandTerrain TerrainAt(Location location)
        {
            return LandTerrain.Templates[(int)TerrainIdAt(location)];
        }

        public Plant PlantAt(Location location)
        {
            return flora.PlantAt(location);
        }

        public Animal AnimalAt(Location location)
        {
            return fauna.AnimalAt(location);
        }

        public IEnumerable<Location> AdjacentsTo(Location location)
        {
            return network.AdjacentsTo(location);
        }

        public Size Size { get { return land.Size; } }

        /// <summary>
        /// Each constructor in this chain supplies one more default dependency: origin offset,
        /// empty story date, random generator from the seed, terrain generator, buildings, and job
        /// providers, until the full constructor below receives every subsystem.
        /// </summary>
        internal World(Size size, int seed, DwergheimAudioPlaying audio) : this(size, Location.Zero, seed, audio)
        {}

        internal World(Size size, int seed, DwergDateTime storyDate, DwergheimAudioPlaying audio) : this(size, Location.Zero, seed, storyDate, audio)
        {}

        internal World(Size size, Location universeOffset, int seed, DwergheimAudioPlaying audio) : this(size, universeOffset, seed, DwergDateTime.Zero, audio)
        {}

        internal World(Size size, Location universeOffset, int seed, DwergDateTime storyDate, DwergheimAudioPlaying audio) : this(size, universeOffset, new DeterministicRandom(seed), storyDate, audio)
        {}

        internal World(Size size, Location universeOffset, DeterministicRandom random, DwergDateTime storyDate, DwergheimAudioPlaying audio) : this(size, random, new Generation.TerrainGenerator(size, universeOffset, random.InitialSeed), storyDate, audio)
        {}

        internal World(Size size, DeterministicRandom random, TerrainGenerating terrainGenerator, DwergDateTime storyDate, DwergheimAudioPlaying audio) :this(size, random, terrainGenerator, new Buildings(terrainGenerator), storyDate, audio)
        {}

        internal World(Size size, DeterministicRandom random, TerrainGenerating terrainGenerator, Buildings buildings, DwergDateTime storyDate, DwergheimAudioPlaying audio) : this(size, random, terrainGenerator, buildings, new JobProviders(buildings), storyDate, audio)
        {}
        
        /// <summary>
        /// All subsystems that generate content share the same terrain generator, and the spawner
        /// gets the same audio player as the world.
        /// </summary>
        internal World(Size size, DeterministicRandom random, TerrainGenerating terrainGenerator, Buildings buildings, Jobs.JobProviding jobProvider, DwergDateTime storyDate, DwergheimAudioPlaying audio) : this(random, jobProvider, storyDate, audio,
            new Land(size, terrainGenerator),
            new Flora(terrainGenerator),
            new Fauna(terrainGenerator),
            buildings,
            new Items(terrainGenerator),
            new Agents(),
            new NavigableNetwork(size),
            new Fluid(size, "Water", terrainGenerator),
            new Weather(),
            new Transport(),
            new Spawner(audio, SpawnerTemplate.Templates),
            new Caverns(terrainGenerator, size),
            new Warfare()
        )
        {}

        /// <summary>
        /// The height map is only allocated here and stays all zeros until GenerateTerrain calls
        /// GenerateHeightMap. Spawning or rendering before that would read zero heights.
        /// </summary>
        internal World(DeterministicRandom random, Jobs.JobProviding jobProvider, DwergDateTime storyDate, DwergheimAudioPlaying audio,
            Land land,
            Flora flora,
            Fauna fauna,
            Buildings buildings,
            Items items,
            Agents agents,
            NavigableNetwork network,
            Fentato.Dwergheim.Models.Flowing water,
            Weather weather,
            Transport transport,
            Spawner spawner,
            Caverns caverns,
            Warfare warfare
        )
        {
            this.random = random;
            terrainSeed = random.InitialSeed;
            this.jobProvider = jobProvider;
            this.audio = audio;
            this.land = land;
            this.flora = flora;
            this.fauna = fauna;
            this.buildings = buildings;
            this.items = items;
            this.agents = agents;
            this.network = network;
            this.water = water;
            this.weather = weather;
            // Stocks is built from this world's item collection rather than passed in, so both
            // always share the same items.
            this.stocks = new Stocks(items);
            this.transport = transport;
            this.spawner = spawner;
            this.caverns = caverns;
            this.warfare = warfare;
            // Marked receives this world for both of its parameters.
            marked = new Marked(this, this);
            time = new DwergTime(storyDate);

            // Registers the stockpiles as the work provider for the Stocks responsibility.
            jobProvider.AddWorkProvider(ResponsibilityFlags.Stocks, stocks);
            heightMap = new byte[Size.Width * Size.Height];
        }

        internal World(WorldState state, DwergheimAudioPlaying audio) : this(state, state.Time, audio)
        {
            
        }

        /// <summary>
        /// Rebuilds a world from saved state. Unlike the generating constructors, it regenerates
        /// the navigation mesh and the height map immediately, and invents a name when the saved
        /// one is null or empty.
        /// </summary>
        internal World(WorldState state, DwergDateTimeState timeState, DwergheimAudioPlaying audio)
        {
            var size = new Size(state.Land.Size);
            this.audio = audio;
            weather = new Weather();
            marked = new Marked(this, this, state.Marks);
            random = new DeterministicRandom(state.InitialSeed, state.Seed);
            terrainSeed = state.TerrainSeed;
            land = new Land(state.Land);
            flora = new Flora(state.Flora, size);
            fauna = new Fauna(state.Fauna, size);
            buildings = new Buildings(state.Buildings, size);
            items = new Items(state.Items, size);
            stocks = new Stocks(state.Stockpiles, items);
            agents = new Agents(state.Agents);
            network = new NavigableNetwork(land.Size);
            // Water is restored with this world as context, so it is built after land, flora,
            // buildings and caverns are assigned; caverns are assigned before it.
            water = new Fluid(state.Water, this);
            time = new DwergTime(new DwergDateTime(timeState));
            transport = new Transport(state.Transport, size);
            spawner = new Spawner(audio, SpawnerTemplate.Templates, state.Spawner);
            caverns = new Caverns(state.HiddenLocations, size);
            warfare = new Warfare();
            // The mesh must exist before the job provider is built and its queue is rebuilt from
            // accessible proxies, since accessibility depends on it.
            network.GenerateNavigationMesh(this, ItemLocations);
            jobProvider = new JobProviders(state.JobProvider, buildings, this);
            jobProvider.RebuildJobQueueFromAccessibleProxies(this);
            jobProvider.AddWorkProvider(ResponsibilityFlags.Stocks, stocks);
            heightMap = new byte[Size.Width * Size.Height];
            // The name generator reads the height map, so the map is filled before a name is
            // generated.
            GenerateHeightMap();
            Name = state.Name;
            if (string.IsNullOrEmpty(Name))
            {
                var nameGenerator = new WorldNameGenerator(Size, heightMap);
                Name = nameGenerator.Generate();
            }
        }

        /// <summary>
        /// The first of the land's highest points, or the default Location when there are none.
        /// </summary>
        public Location HighestPeakLocation { get { return land.HighestPoints.FirstOrDefault(); } }

        public Location LowestDepthLocation { get { return land.LowestDepth; } }
        public int WaterTableHeight { get { return land.WaterTableHeight; } }

        /// <summary>
        /// Set at the end of every Update from the component checksums.
        /// </summary>
        public ulong Checksum { get; private set; }

        public int CurrentRandomSeed { get { return random.Seed; } }

        public int InitialSeed { get { return random.InitialSeed; } }

        public DwergDateTime DateTime { get { return time.DateTime; } }

        public bool DidAgentCountChange { get { return agents.DidAgentCountChange; } }

        public string Name { get; private set; }
        public IReadOnlyCollection<Agent> AllAgents { get { return agents.All; } }
        public void BringAgentToFront(ThingId agentId)
        {
            agents.InFrontAgentId = agentId;
        }

        /// <summary>
        /// Only exactly FixedPoint.One allows sounds to play, and the speed also scales
        /// conversation sound lengths.
        /// </summary>
        public FixedPoint PlaySpeed { get; set; } = FixedPoint.One;
        public float PerFrameOutdoorTilePercentage { get; private set; }
        public float PerFrameWaterTilePercentage { get; private set; }

        /// <summary>
        /// Replaced wholesale by UpdateAvailableTools. ContextDisplay offers only tools from this
        /// list.
        /// </summary>
        public List<UserToolId> AvailableTools { get; private set; } = new List<UserToolId>();
        /// <summary>
        /// One slot per SimulationComponent written in CalculateChecksum, eleven in all including
        /// the tick random value.
        /// </summary>
        public ulong[] ChecksumComponents { get; private set; } = new ulong[11];
        /// <summary>
        /// Replaced with a fresh map from the agents on every Update.
        /// </summary>
        public Dictionary<Location, JobIndicatorId> JobIndicatorsByLocation { get; private set; } = new Dictionary<Location, JobIndicatorId>();

        /// <summary>
        /// Keyed by tribe, then by tool and building. Each function gets the newly located proxies
        /// and returns true when it is finished, at which point it is removed, along with the tribe
        /// entry once that is empty.
        /// </summary>
        readonly Dictionary<string, Dictionary<ToolBuilding, Func<List<LocatedJobProxy>, bool>>> jobProxyListeners = new Dictionary<string, Dictionary<ToolBuilding, Func<List<LocatedJobProxy>, bool>>>();
        /// <summary>
        /// Keyed by animal unique id. Each action runs once when that animal is removed.
        /// </summary>
        readonly Dictionary<string, Action> deathListeners = new Dictionary<string, Action>();

        public Marked Marked { get { return marked; } }
        public Stocks Stocks { get { return stocks; } }
        public Flora Flora { get { return flora; } }
        public Buildings Buildings { get { return buildings; } }
        public NavigableNetwork Network { get { return network; } }

        /// <summary>
        /// Order matters: water solids are initialised only after land, caverns, plants, buildings
        /// and items exist; the navigation mesh is built after water; and the height map after the
        /// mesh. Fauna then spawns using the height map, only where the water amount is zero, and
        /// the name comes from the finished height map.
        /// </summary>
        public void GenerateTerrain()
        {
            land.Generate();
            caverns.Generate();
            flora.Generate(Size);
            buildings.Generate(Size);
            items.Generate(Size);
            water.InitialiseSolids(this);
            water.Generate();
            network.GenerateNavigationMesh(this, ItemLocations);

            GenerateHeightMap();
            fauna.Generate(Size, heightMap, location => water.AmountAt(location) == ushort.MinValue);
            var nameGenerator = new WorldNameGenerator(Size, heightMap);
            Name = nameGenerator.Generate();
        }

        public Sunlight Sunlight()
        {
            return time.Sunlight();
        }

        /// <summary>
        /// Public entry point that always shows job markers.
        /// </summary>
        public ViewModel CreateViewModelAt(string localTribeId, Location location, Dictionary<string, ColorPalette> tribeColors, bool single, bool isElevation)
        {
            return CreateViewModelAtOptionalJobs(localTribeId, location, tribeColors, single, isElevation, true);
        }

        /// <summary>
        /// Hidden locations render as a hidden tile with at most one overlay: a job marker if there
        /// is one, otherwise the tribe's marked stock site. Visible locations are built in full by
        /// CreateViewModelAtAccessible.
        /// </summary>
        ViewModel CreateViewModelAtOptionalJobs(string localTribeId, Location location, Dictionary<string, ColorPalette> tribeColors, bool single, bool isElevation, bool showJobs)
        {
            byte topTileHeight = heightMap[location.X + (location.Y * Size.Width)];
            bool isVisible = IsVisible(location);
            // A visible location at or above its column's height map entry counts as outdoor, and
            // a lower one as indoor.
            if (isVisible)
            {
                // perFrameOutdoorTileCount and perFrameIndoorTileCount will be combined later, this is too soon to know how many tiles are non-visible.
                if (location.Z >= topTileHeight)
                {
                    ++perFrameOutdoorTileCount;
                }
                else
                {
                    ++perFrameIndoorTileCount;
                }
                return CreateViewModelAtAccessible(localTribeId, location, tribeColors, single, isElevation, showJobs);
            }

            // Hidden locations always count as indoor for the per-frame percentage.
            ++perFrameIndoorTileCount;
            ViewModel viewModel = ViewModel.Hidden();
            ulong tiles = viewModel.Tiles;
            ulong colors = viewModel.Colors;
            byte count = 1;
            // Render cosmetic job as if it's not there in our giant fog of war
            ViewModelPart part = jobProvider.CreateViewModelAt(location, tribeColors);
            if (part != null)
            {
                // Each layer occupies its own byte: layer n is shifted left by 8 * n bits. With
                // count 1 the job tile goes into bits 8 to 15, above the hidden tile in byte 0.
                tiles |= (ulong)part.Tile << 8 * count;
                colors |= (ulong)part.Color << 8 * count;
                ++count;
            }
            else
            {
                // A marked stock site is shown only when there is no job marker.
                ViewModelPart stockSite = marked.CreateViewModelAt(localTribeId, location);
                if (stockSite != null)
                {
                    tiles |= (ulong)stockSite.Tile << 8 * count;
                    colors |= (ulong)stockSite.Color << 8 * count;
                    ++count;
                }
            }
            // Hidden models carry no building flags, so flags are zero.
            return new ViewModel(tiles, colors, 0, count);
        }
        /// <summary>
        /// Stacks layers bottom to top into tiles and colors, one byte per layer. The order is
        /// land, plant, any animal and agent seen through a hatch, the building, stockpile and item
        /// or item and job, the animal, the agent, water, and the marked site. count tracks the
        /// next free layer, and a ulong holds eight layers.
        /// </summary>
        ViewModel CreateViewModelAtAccessible(string localTribeId, Location location, Dictionary<string, ColorPalette> tribeColors, bool single, bool isElevation, bool showJobs)
        {
            var landPart = land.CreateViewModelAt(location);
            var buildingPart = buildings.CreateViewModelAt(location, this, isElevation);
            ulong tiles = (ulong)landPart.Tile;
            // The land colour passes through uint before widening, so only the low 32 bits of the
            // colour can end up in layer 0.
            ulong colors = (uint)landPart.Color;
            byte count = 1;
            ushort flags = 0;

            // Whether to render the plants at this location.
            bool renderFloorFeatures = true;
            if (buildingPart != null)
            {
                // An Empty building tile replaces the land tile with Empty and drops the building,
                // so no building layer is added later.
                if (buildingPart.Tile == Tile.Empty)
                {
                    tiles = (ulong)Tile.Empty;
                    buildingPart = null;
                }
                else
                {
                    if(isElevation)
                    {
                        // In elevation view, an arched door above a block top, high block, grassed
                        // block top or riveted west hatch is treated as fully filled. The model is
                        // reset to a single blank layer and plants are suppressed.
                        if(BuildingAt(location)?.Id == ThingId.ArchedDoor)
                        {
                            // Filling - If the tile below exists and is the top of a wall, then consider the arch full elevation.
                            if(location.Z > 0)
                            {
                                var belowBuildingPart = buildings.CreateViewModelAt(location.Below(), this, isElevation);
                                if(belowBuildingPart != null)
                                {
                                    switch(belowBuildingPart.Tile)
                                    {
                                        case Tile.Block:
                                        case Tile.HighBlock:
                                        case Tile.BlockTopGrass:
                                        case Tile.FloorRivetedHatchWest:
                                        {
                                             tiles = 0ul;
                                             colors = 0ul;
                                             count = 1;
                                             renderFloorFeatures = false;
                                        } break;
                                    }                                
                                }
                            }
                        }
                    }

                    // Assume single tile plants are not hatch-openable.
                    if (!isElevation && buildingPart.Tile >= Tile.PlantsHatchOpen && buildingPart.Tile <= Tile.PlantsHatchBlockEnd)
                    {
                        // Plant hatches in plan view: a single-level render shows a blank tile.
                        // Otherwise the level below is rendered recursively and becomes the base,
                        // and the layers from here are stacked over it.
                        if (single)
                        {
                            // Shortcut, ceiling can't allow us to see past.
                            tiles = 0ul;
                            colors = 0ul;
                            count = 1;
                        }
                        else if (location.Z > 0)
                        {
                            // The recursion can repeat through stacked hatches, and it ends at z 0
                            // or at a location without such a hatch.
                            var basePart = CreateViewModelAtAccessible(localTribeId, location.Below(), tribeColors, single, isElevation, showJobs);
                            tiles = basePart.Tiles;
                            colors = basePart.Colors;
                            flags = basePart.Flags;
                            count = basePart.Count;
                        }
                    }
                }
            }

            // Plants are skipped only when the arched door case above filled the tile.
            ViewModelPart floorPlantPart = renderFloorFeatures ? flora.CreateViewModelAt(location) : null;
            if (floorPlantPart != null)
            {
                tiles |= (ulong)floorPlantPart.Tile << 8 * count;
                colors |= (ulong)floorPlantPart.Color << 8 * count;
                ++count;
            }
            var floorAnimalPart = fauna.CreateViewModelAt(location);

            if (floorAnimalPart == null && !isElevation && buildingPart != null && location.Z > 0)
            {
                // For hatch covered tiles, try to show the animals below.
                if (buildingPart.Tile == Tile.FloorSlitWest || buildingPart.Tile == Tile.PlantsHatchBlockSlitWest || 
                    buildingPart.Tile == Tile.PlantsHatchSlitWest || buildingPart.Tile == Tile.FloorSquareHatchWest || 
                    buildingPart.Tile == Tile.FloorSquareHatchWithPlants ||
                    buildingPart.Tile == Tile.FloorRivetedHatchWest || 
                    buildingPart.Tile == Tile.PlantsHatchBlockSlitNorth || buildingPart.Tile == Tile.PlantsHatchOpenIronNorth || buildingPart.Tile == Tile.FloorRivetedHatchNorth)
                {
                    // When there is no animal here, the animal on the level below is shown through
                    // slit, square and riveted hatch tiles.
                    var aboveAnimalPart = fauna.CreateViewModelAt(location.Below());
                    if (aboveAnimalPart != null)
                    {
                        tiles |= (ulong)aboveAnimalPart.Tile << 8 * count;
                        colors |= (ulong)aboveAnimalPart.Color << 8 * count;
                        ++count;
                    }
                }
            }

            // The same hatch tiles let an agent on the level below show through when no agent
            // stands here.
            var agent = agents.CreateViewModelAt(location);
            if (agent == null && !isElevation && buildingPart != null && location.Z > 0)
            {
                // For hatch covered tiles, try to show the agents below.
                if (buildingPart.Tile == Tile.FloorSlitWest || buildingPart.Tile == Tile.PlantsHatchBlockSlitWest ||
                        buildingPart.Tile == Tile.PlantsHatchSlitWest || buildingPart.Tile == Tile.FloorSquareHatchWest ||
                        buildingPart.Tile == Tile.FloorSquareHatchWithPlants ||
                        buildingPart.Tile == Tile.FloorRivetedHatchWest ||
                        buildingPart.Tile == Tile.PlantsHatchBlockSlitNorth || buildingPart.Tile == Tile.PlantsHatchOpenIronNorth || buildingPart.Tile == Tile.FloorRivetedHatchNorth)
                {
                    var aboveAgentPart = agents.CreateViewModelAt(location.Below());
                    if (aboveAgentPart != null)
                    {
                        tiles |= (ulong)aboveAgentPart.Tile << 8 * count;
                        colors |= (ulong)aboveAgentPart.Color << 8 * count;
                        ++count;
                    }
                }
            }

            if (buildingPart != null)
            {
                tiles |= (ulong)buildingPart.Tile << 8 * count;
                // Building flags take two bits per layer in a 16-bit value. For example, at count
                // 2 the flags are shifted left by 4 bits.
                flags |= (ushort)((int)buildingPart.Flags << 2 * count);
                colors |= (ulong)buildingPart.Color << 8 * count;
                ++count;
            }
            
            // A vehicle at the location takes the place of the item layer.
            var itemPart = transport.CreateViewModelAt(location) ?? items.CreateViewModelAt(location);
            // Job markers are suppressed when showJobs is false, which the north-south view does
            // for rows other than the eye row.
            ViewModelPart jobPart = showJobs ? jobProvider.CreateViewModelAt(location, tribeColors) : null;
            // Without a job marker, the stockpile layer goes under the item. With one, no
            // stockpile layer is drawn and the job marker goes above the item.
            if (jobPart == null)
            {
                ViewModelPart stockpilePart = stocks.CreateViewModelAt(location);
                if (stockpilePart != null)
                {
                    tiles |= (ulong)stockpilePart.Tile << 8 * count;
                    colors |= (ulong)stockpilePart.Color << 8 * count;
                    ++count;
                }
                if (itemPart != null)
                {
                    tiles |= (ulong)itemPart.Tile << 8 * count;
                    colors |= (ulong)itemPart.Color << 8 * count;
                    ++count;
                }
            }
            else
            {
                if (itemPart != null)
                {
                    tiles |= (ulong)itemPart.Tile << 8 * count;
                    colors |= (ulong)itemPart.Color << 8 * count;
                    ++count;
                }
                tiles |= (ulong)jobPart.Tile << 8 * count;
                colors |= (ulong)jobPart.Color << 8 * count;
                ++count;
            }
            
            // Animals and agents on this level are drawn above buildings, items and job markers.
            if (floorAnimalPart != null)
            {
                tiles |= (ulong)floorAnimalPart.Tile << 8 * count;
                colors |= (ulong)floorAnimalPart.Color << 8 * count;
                ++count;
            }
            if (agent != null)
            {
                tiles |= (ulong)agent.Tile << 8 * count;
                colors |= (ulong)agent.Color << 8 * count;
                ++count;
            }
            
            // Any water depth adds a depth tile above everything so far and counts the location
            // toward the per-frame water percentage.
            byte water = WaterLevelAt(location);
            if (water > 0)
            {
                var waterPart = this.water.CreateViewModelForDepth(water);
                ++perFrameWaterTileCount;
                tiles |= (ulong)waterPart.Tile << 8 * count;
                colors |= (ulong)waterPart.Color << 8 * count;
                ++count;
                // Show what lies beneath shallow water on an open block top.
                if (!isElevation && count < 8 && !single && landPart.Tile == Tile.BlockTop && buildingPart == null && location.Z > 0)
                {
                    // This replaces the whole model, including the water layer just added, with
                    // the level below. The depth tile is then added again on top if there is room,
                    // so shallow water on a bare block top reads as a tint over the floor beneath.
                    var vm = CreateViewModelAtAccessible(localTribeId, location.Below(), tribeColors, single, isElevation, showJobs);
                    tiles = vm.Tiles;
                    colors = vm.Colors;
                    flags = vm.Flags;
                    count = vm.Count;
                    if (count < 8)
                    {
                        var shadowPart = this.water.CreateViewModelForDepth(water);
                        tiles |= (ulong)shadowPart.Tile << 8 * count;
                        colors |= (ulong)shadowPart.Color << 8 * count;
                        ++count;
                    }
                }
            }

            // Show job only if there is no cosmetic job before.
            if (jobPart == null)
            {
                // The marked site is checked again here because the job marker, when present,
                // already occupies the top of the model.
                ViewModelPart stockSite = marked.CreateViewModelAt(localTribeId, location);
                if (stockSite != null)
                {
                    // Make space to show the stock site by removing the topmost part.
                    if (count == 8)
                    {
                        // Example: with count 8, bits 56 to 63 of tiles and colors are cleared and
                        // count drops to 7, so the marked site takes the eighth layer instead of
                        // the topmost part.
                        tiles &= ~((ulong)byte.MaxValue << 8 * (count - 1));
                        colors &= ~((ulong)byte.MaxValue << 8 * (count - 1));
                        --count;
                    }
                    tiles |= (ulong)stockSite.Tile << 8 * count;
                    colors |= (ulong)stockSite.Color << 8 * count;
                    ++count;
                }
            }

            // count is how many layers of tiles and colors are meaningful.
            return new ViewModel(tiles, colors, flags, count);
        }

        /// <summary>
        /// Must be called before a frame's CreateViewModelAt calls, so that EndCreateViewModels
        /// computes percentages for that frame only.
        /// </summary>
        public void StartCreateViewModels()
        {
            perFrameIndoorTileCount = 0;
            perFrameOutdoorTileCount = 0;
            perFrameWaterTileCount = 0;
        }

        /// <summary>
        /// Plan view seen from the eye's level downward: it shows the first level that has
        /// something to draw, darkened by its distance below the eye.
        /// </summary>
        public ViewModel CreateViewModelAtFirstLevelBelow(string localTribeId, Location location, float light, Dictionary<string, ColorPalette> tribeColors)
        {
            byte heightMapHeight = heightMap[location.X + (location.Y * Size.Width)];
            int eyeY = location.Z;
            // When the eye is above the column's surface, the surface level is drawn with depth
            // shading.
            if (eyeY > heightMapHeight)
            {
                return CreateLitViewModel(localTribeId, location, heightMapHeight, eyeY, light, tribeColors);
            }

            // If this point has been mined out, search downward to find a renderable level.
            Location descender = location;
            // At or below the surface, it descends through dry empty floor (flags exactly Floored)
            // until it reaches something solid or wet, or reaches z 0.
            while (TerrainFlagsAt(descender) == TerrainFlags.Floored && water.AmountAt(descender) == 0 && descender.Z > 0)
            {
                descender = descender.Below();
            }
            
            // Descender doesn't appear to be renderable...
            if (descender.Z == location.Z || !IsVisible(descender))
            {
                // When nothing empty was descended through, or the level reached is not visible,
                // the eye's own level is drawn unshaded, as a single-level render in low light.
                return CreateViewModelAt(localTribeId, location, tribeColors, light < 0.5f, false);
            }

            // Example: eye at z 10 over a mined shaft whose floor is at z 6 gives a lit model at z
            // 6 darkened for four levels of depth.
            return CreateLitViewModel(localTribeId, location, (byte)descender.Z, eyeY, light, tribeColors);
        }

        public void EndCreateViewModels()
        {
            // Gather this up after we are sure we know this information is accurate.                
            float totalCount = perFrameOutdoorTileCount + perFrameIndoorTileCount;
            // Example: 30 outdoor, 70 indoor and 10 water tiles give 30% outdoor and 10% water.
            // Water is measured against outdoor plus indoor, and both percentages are zero when
            // nothing was counted.
            PerFrameOutdoorTilePercentage = totalCount == 0 ? 0 : (perFrameOutdoorTileCount / totalCount) * 100;
            PerFrameWaterTilePercentage = totalCount == 0 ? 0 : (perFrameWaterTileCount / totalCount) * 100;
        }
        /// <summary>
        /// Elevation view looking north from the eye. It steps north through dry empty floor to the
        /// first thing worth drawing, and may place a filling tile found further north underneath
        /// it.
        /// </summary>
        public ViewModel CreateViewModelAtFirstLevelAlongNorthSouth(string localTribeId, Location eye, float light, Dictionary<string, ColorPalette> tribeColors)
        {
            var viewModel = ViewModel.OpenSpace();
            Location nextLocation = eye;
            // A Y past the south edge is clamped to the last row.
            if (nextLocation.Y >= Size.Height)
            {
                nextLocation = new Location(nextLocation.X, Size.Height - 1, nextLocation.Z);
            }

            // Unless there is a job proxy, the first solid (not empty or floor) tile going north of the eye will be rendered.
            if(jobProvider.IsAnyJobProxyAt(eye) == false)
            {
                // North lowers Y, as the stop at -1 shows. A job proxy at the eye keeps the eye's
                // own location.
                while (nextLocation.Y >= 0 && TerrainFlagsAt(nextLocation) == TerrainFlags.Floored && water.AmountAt(nextLocation) == 0)
                {
                    nextLocation = nextLocation.North();
                };
            }

            bool canSeeAgent = nextLocation.Y <= eye.Y;

            // Running off the north edge steps back one row and draws that border row.
            if (nextLocation.Y == -1)
            {
                // If cannot find floor upwards, go back down one step and render this with all levels below.
                nextLocation = nextLocation.South();
                var modelViewAtTop = CreateLitViewModelAlongNorthSouth(localTribeId, nextLocation, eye.Y, light, tribeColors);
                return viewModel.Append(modelViewAtTop);
            }
            else if (canSeeAgent)
            {
                // Render what the agent can see, and then also continue rendering at the first filling tile further north.
                bool renderFilling = IsElevationRenderFilling(nextLocation);
                // The first non-empty location is drawn on its own when it fills the view by
                // itself.
                var modelViewAtNonEmpty = CreateLitViewModelAlongNorthSouth(localTribeId, nextLocation, eye.Y, light, tribeColors);
                if (renderFilling)
                {
                    return modelViewAtNonEmpty;
                }

                // Otherwise the search continues north for a filling location. When one is found
                // it is appended first and the nearer location after it.
                var filler = nextLocation;
                while (renderFilling == false && filler.Y >= 0 && filler.Y < Size.Height) {
                    filler = filler.North();
                    renderFilling = IsElevationRenderFilling(filler);
                }
                
                if (filler.Y >= 0 && filler.Y < Size.Height)
                {
                    var modelViewAtFilling = CreateLitViewModelAlongNorthSouth(localTribeId, filler, eye.Y, light, tribeColors);
                    return viewModel.Append(modelViewAtFilling).Append(modelViewAtNonEmpty);
                }

                // No filler? Just go back to the roof...
                return viewModel.Append(modelViewAtNonEmpty);
            }

            // Reached only when the location found lies south of the eye, and then the eye's own
            // location is drawn.
            return CreateLitViewModelAlongNorthSouth(localTribeId, eye, eye.Y, light, tribeColors);
        }

        /// <summary>
        /// Decides whether a location fully fills an elevation view. The ElevationFilling flag
        /// settles it first. Otherwise it depends on the building: half ceilings and downward ramps
        /// fill, arches fill unless they show a north, east or south ceiling tile, and slit hatch
        /// blocks fill only for particular hatch tiles.
        /// </summary>
        bool IsElevationRenderFilling(Location firstNonEmpty)
        {
            bool isRenderFilling = (TerrainFlagsAt(firstNonEmpty) & TerrainFlags.ElevationFilling) == TerrainFlags.ElevationFilling;
            if (!isRenderFilling)
            {
                var building = BuildingAt(firstNonEmpty);
                if (building != null)
                {
                    isRenderFilling = building.Id == ThingId.HalfBlockCeiling || building.Id == ThingId.RampStraightDown ||
                                       building.Id == ThingId.RampCornerDown || building.Id == ThingId.RampCornerDownOpposite;
                    // For arches and half ceilings, the tile the building actually shows overrides
                    // the Id check above.
                    if (building.Id == ThingId.BlockArch || building.Id == ThingId.HalfBlockCeiling)
                    {
                        switch (building.CreateElevationViewModelAt(firstNonEmpty, this).Tile)
                        {
                            case Tile.ArchNorthCeiling:
                            case Tile.ArchEastCeiling:
                            case Tile.ArchSouthCeiling:
                                isRenderFilling = false;
                                break;
                            default:
                                isRenderFilling = true;
                                break;
                        }
                    }
                    else if(building.Id == ThingId.HatchBlockSlit)
                    {
                        // Tiles not listed leave the result false.
                        switch(building.CreateElevationViewModelAt(firstNonEmpty, this).Tile)
                        {
                            case Tile.FloorSquareHatchWest:
                            case Tile.PlantsHatchOpenWithDoor:
                            case Tile.PlantsHatchOpenIron:
                            case Tile.PlantsHatchOpenIronWithDoorNorth:
                                isRenderFilling = true;
                                break;
                        }
                    }
                }
            }
            return isRenderFilling;
        }

        /// <summary>
        /// Darkens a location in proportion to how far north of the eye row it is. Job markers are
        /// shown only on the eye row itself.
        /// </summary>
        ViewModel CreateLitViewModelAlongNorthSouth(string localTribeId, Location location, int viewY, float light, Dictionary<string, ColorPalette> tribeColors)
        {
            var viewModel = CreateViewModelAtOptionalJobs(localTribeId, location, tribeColors, light < 0.5f, true, viewY == location.Y);
            // Example: 3 rows north with LightLevelCount 10.98667 gives 3 / 10.98667 = 0.273, so
            // the factor is 0.727 before clamping into 1 / LightLevelCount .. 1.
            var depthFromView = (viewY - location.Y) / LightLevelCount;
            depthFromView = 1f - depthFromView;
            depthFromView = depthFromView.Clamp(1 / LightLevelCount, 1);
            if (depthFromView < 1)
            {
                // A single-layer model whose Colors value is 2 is returned unshaded.
                if (viewModel.Count != 1 || viewModel.Colors != 2uL)
                {
                    depthFromView *= light;
                    int colorPosition;
                    if (light < 0.5f)
                    {
                        // Example: factor 0.727 in full light (1.0) gives (int)(11.6) = 11,
                        // clamped into 4..15, so Darkened receives 16 - 11 = 5. In low light the
                        // lower clamp is 2 instead of 4.
                        colorPosition = ((int)(depthFromView * 16)).Clamp(2, 15);
                    }
                    else
                    {
                        colorPosition = ((int)(depthFromView * 16)).Clamp(4, 15);
                    }
                    return viewModel.Darkened((byte)(16 - colorPosition));
                }
            }
            return viewModel;
        }

        /// <summary>
        /// Draws the column at the given height, or higher if a job proxy lies between the location
        /// and one level above that height. Shading is by the vertical distance from the eye.
        /// </summary>
        ViewModel CreateLitViewModel(string localTribeId, Location location, byte height, int viewZ, float light, Dictionary<string, ColorPalette> tribeColors)
        {
            var jobProxyHeight = jobProvider.JobProxyHeightBetween(location, (byte)(height + 1));
            if (jobProxyHeight > height)
            {
                height = jobProxyHeight;
            }
            var averagedLocation = new Location(location.X, location.Y, height);
            var viewModel = CreateViewModelAt(localTribeId, averagedLocation, tribeColors, light < 0.5f, false);
            // The eye height is capped at the highest point ever recorded, so a camera far above
            // the terrain does not darken everything.
            viewZ = Math.Min(viewZ, highestPoint);
            // Example: eye 20 with highestPoint 15 and a rendered height of 12 gives a distance of
            // 3, the same 0.727 factor as three rows in the north-south view.
            var depth = (viewZ - height) / LightLevelCount;
            depth = 1f - depth;
            depth = depth.Clamp(1 / LightLevelCount, 1);
            if (depth < 1)
            {
                depth *= light;
                int colorPosition;
                if (light < 0.5f)
                {
                    // In low light the darkest allowed position is 1, so Darkened can receive up
                    // to 15.
                    colorPosition = ((int)(depth * 16)).Clamp(1, 15);
                }
                else
                {
                    colorPosition = ((int)(depth * 16)).Clamp(4, 15);
                }
                return viewModel.Darkened((byte)(16 - colorPosition));
            }
            return viewModel;
        }

        /// <summary>
        /// Spawns at the map centre on its surface, with no segment preference.
        /// </summary>
        public void Add(Agent agent)
        {
            Add(agent, DefaultSpawnStartPoint(), -1);
        }

        /// <summary>
        /// The start point sits on the column's surface, taken from the height map. Returns the
        /// segment id spawned into, or -1.
        /// </summary>
        public int Add(Agent agent, int x, int y, int desiredSegmentId)
        {
            Location startPoint = new Location(x, y, heightMap[x + (y * Size.Width)]);
            return Add(agent, startPoint, desiredSegmentId);
        }

        public int AddFaunaAt(Animal animal, int x, int y, int desiredSegmentId)
        {
            Location startPoint = new Location(x, y, heightMap[x + (y * Size.Width)]);
            return AddFaunaAt(animal, startPoint, desiredSegmentId);
        }

        /// <summary>
        /// Places the agent in the same segment as another agent and at least minDistance away when
        /// possible. Example: minDistance 5 means any location with squared distance 25 or more
        /// qualifies.
        /// </summary>
        public void AddAccessibleBy(Agent agent, ThingId otherAgentId, int minDistance)
        {
            var minDistanceSquared = minDistance * minDistance;
            var otherLocation = AgentLocation(otherAgentId);
            if (otherLocation == Location.Anywhere)
            {
                otherLocation = DefaultSpawnStartPoint();
            }
            var otherRegion = RegionContaining(otherLocation);
            var preferredSegmentId = otherRegion.Segment.Id;
            // The distance rule applies only to this first attempt. The fallbacks below drop it.
            int segmentId = Add(agent, otherLocation, (location) => Location.EuclidDistanceSquared(otherLocation, location) >= minDistanceSquared && IsGoodScriptSpawnLocation(location, preferredSegmentId));
            if (segmentId == -1)
            {
                segmentId = Add(agent, otherLocation, (location) => IsAcceptableScriptSpawnLocation(location, preferredSegmentId));
                if (segmentId == -1)
                {
                    // The last resort runs the full spawn ladder with no segment preference.
                    Add(agent, otherLocation);
                }
            }
        }

        public void Add(Agent agent, Location startPoint)
        {
            Add(agent, startPoint, -1);
        }

        public void AddAtAcceptable(Agent agent, Location startPoint)
        {
            Add(agent, startPoint, IsAcceptableSpawnLocation);
        }

        /// <summary>
        /// Tries four predicates from strictest to loosest and stops at the first that finds a
        /// spot: good script spot, acceptable script spot, good spot, acceptable spot. Each search
        /// covers the whole map, spiralling out from startPoint. Returns the segment id, or -1 when
        /// all four fail.
        /// </summary>
        int Add(Agent agent, Location startPoint, int desiredSegmentId)
        {
            var segmentId = Add(agent, startPoint, (loc => IsGoodScriptSpawnLocation(loc, desiredSegmentId)));
            if (segmentId == -1)
            {
                segmentId = Add(agent, startPoint, (loc => IsAcceptableScriptSpawnLocation(loc, desiredSegmentId)));
                if (segmentId == -1)
            {
                    segmentId = Add(agent, startPoint, IsGoodSpawnLocation);
                    if (segmentId == -1)
                    {
                        segmentId = Add(agent, startPoint, IsAcceptableSpawnLocation);
                    }
                }
            }
            return segmentId;
        }

        public void AddFaunaAt(Animal animal, Location startPoint)
        {
            AddFaunaAt(animal, startPoint, -1);
        }

        public void AddFaunaAtAcceptable(Animal animal, Location startPoint)
        {
            AddFaunaAt(animal, startPoint, IsAcceptableSpawnLocation);
        }

        /// <summary>
        /// Same four-step fallback as the agent version, placing an animal instead.
        /// </summary>
        int AddFaunaAt(Animal animal, Location startPoint, int desiredSegmentId)
        {
            var segmentId = AddFaunaAt(animal, startPoint, (loc => IsGoodScriptSpawnLocation(loc, desiredSegmentId)));
            if (segmentId == -1)
            {
                segmentId = AddFaunaAt(animal, startPoint, (loc => IsAcceptableScriptSpawnLocation(loc, desiredSegmentId)));
                if (segmentId == -1)
                {
                    segmentId = AddFaunaAt(animal, startPoint, IsGoodSpawnLocation);
                    if (segmentId == -1)
                    {
                        segmentId = AddFaunaAt(animal, startPoint, IsAcceptableSpawnLocation);
                    }
                }
            }
            return segmentId;
        }

        /// <summary>
        /// The whole map is searched, spiralling out from startPoint.
        /// </summary>
        int Add(Agent agent, Location startPoint, Func<Location, bool> isAcceptableSpawnLocation)
        {
            if (FindSpawnLocation(startPoint, Size.Width, Size.Height, isAcceptableSpawnLocation, out Location spawnLocation))
            {
                agents.Add(agent, spawnLocation);
                return RegionContaining(spawnLocation).Segment.Id;
            }
            return -1;
        }

        /// <summary>
        /// The animal's location is set before it is added to fauna.
        /// </summary>
        int AddFaunaAt(Animal animal, Location startPoint, Func<Location, bool> isAcceptableSpawnLocation)
        {
            if (FindSpawnLocation(startPoint, Size.Width, Size.Height, isAcceptableSpawnLocation, out Location spawnLocation))
            {
                animal.Location = spawnLocation;
                fauna.Add(animal, Size);
                return RegionContaining(spawnLocation).Segment.Id;
            }
            return -1;
        }

        /// <summary>
        /// Spirals clockwise outward from the centre of a searchWidth by searchHeight window
        /// centred on startPoint. Each column in the map is tested at a few heights near its
        /// surface, and the first acceptable location ends the search. Returns false when nothing
        /// in the window passes.
        /// </summary>
        bool FindSpawnLocation(Location startPoint, int searchWidth, int searchHeight, Func<Location, bool> isAcceptableSpawnLocation, out Location spawnLocation)
        {
            // A start point outside the map is replaced with the map centre.
            if (!startPoint.IsWithin(Size))
            {
                startPoint = DefaultSpawnStartPoint();
            }
            var preferredZ = startPoint.Z;
            // Example: start x 10 with width 24 gives startX -2. Window offsets that land off the
            // map are rejected inside IsAcceptable.
            int startX = startPoint.X - (searchWidth / 2);
            int startY = startPoint.Y - (searchHeight / 2);
            Location foundLocation = Location.Zero;
            spawnLocation = Location.Zero;

            bool IsAcceptable(int x, int y)
            {
                var worldX = startX + x;
                var worldY = startY + y;
                if (worldX >= 0 && worldX < Size.Width && worldY >= 0 && worldY < Size.Height)
                {
                    var index = worldX + (worldY * Size.Width);
                    // Checks from one above the surface down two levels. Example: surface 10 in a
                    // 32-deep map gives depths 11, 10, 9.
                    int startDepth = (int)Math.Min(Size.Depth - 1, heightMap[index] + 1), stopDepth = Math.Max(0, startDepth - 2);
                    List<int> depthsToCheck = new List<int>();
                    for (var depth = startDepth; depth >= stopDepth; --depth)
                    {
                        depthsToCheck.Add(depth);
                    }
                    // The start point's own z is moved to the front. It is tried first in every
                    // column even when it lies outside the three-level band, because Insert adds
                    // it whether or not Remove found it.
                    depthsToCheck.Remove(preferredZ);
                    depthsToCheck.Insert(0, preferredZ);

                    foreach (var worldZ in depthsToCheck)
                    {
                        var test = new Location(worldX, worldY, worldZ);                        
                        if (isAcceptableSpawnLocation(test))
                        {
                            foundLocation = test;
                            return true;
                        }
                    }
                }
                return false;
            }
            if (Mathematics.Spiral.LoopClockwiseFromCentre(searchWidth, searchHeight, IsAcceptable))
            {
                spawnLocation = foundLocation;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Strictest spot: not Top and not Open terrain, a good spawn spot, in the requested
        /// segment (or any segment for -1), completely dry, and with every in-map cardinal
        /// neighbour floored and navigable.
        /// </summary>
        bool IsGoodScriptSpawnLocation(Location location, int desiredSegmentId)
        {
            var flags = TerrainFlagsAt(location);
            return ((flags & TerrainFlags.Top) != TerrainFlags.Top) &&
                ((flags & TerrainFlags.Open) != TerrainFlags.Open) &&
                IsGoodSpawnLocation(location) &&
                (desiredSegmentId == -1 || RegionContaining(location).Segment.Id == desiredSegmentId) &&
                (water.AmountAt(location) == ushort.MinValue) &&
                AdjacentsAreTraversable(location);
        }

        /// <summary>
        /// Neighbours outside the map are skipped, so edge and corner locations are judged only on
        /// their in-map sides.
        /// </summary>
        bool AdjacentsAreTraversable(Location location)
        {
            return Directions.Cardinals.Select(d => location + d).Where(adj => adj.IsWithin(Size))
                .All(adjacent =>
                    {
                        var flags = TerrainFlagsAt(adjacent);
                        return (flags & TerrainFlags.Floored) == TerrainFlags.Floored && (flags & TerrainFlags.Navigable) == TerrainFlags.Navigable;
                    });
        }

        /// <summary>
        /// A good spawn spot that also lies in the requested segment, or in any segment when -1 is
        /// requested.
        /// </summary>
        bool IsAcceptableScriptSpawnLocation(Location location, int desiredSegmentId)
        {
            return IsGoodSpawnLocation(location) &&
                (desiredSegmentId == -1 || RegionContaining(location).Segment.Id == desiredSegmentId);
        }

        /// <summary>
        /// An acceptable spot that no agent or animal occupies.
        /// </summary>
        bool IsGoodSpawnLocation(Location location)
        {
            return IsAcceptableSpawnLocation(location) &&
                !IsLocationOccupied(location);
        }

        /// <summary>
        /// Loosest spot: floored, navigable, belonging to some segment, and with water below 8, the
        /// amount at which TerrainFlagsAt marks a location as filled.
        /// </summary>
        bool IsAcceptableSpawnLocation(Location location)
        {
            var flags = TerrainFlagsAt(location);
            return (flags & TerrainFlags.Floored) == TerrainFlags.Floored && 
                (flags & TerrainFlags.Navigable) == TerrainFlags.Navigable &&
                RegionContaining(location).Segment.Id != -1 &&
                (water.AmountAt(location) < 8);
        }

        /// <summary>
        /// One simulation tick. Subsystems are updated before DoTransactions, so transactions
        /// queued during this tick take effect in the same tick. Jobs are resolved after the
        /// transactions, and the checksum is taken last so it reflects the final state of the tick.
        /// </summary>
        public void Update(FixedPoint deltaSeconds, ulong tick)
        {
            // Must come first so that every system below sees this tick's random value.
            random.GenerateForTick();

            items.Update(this);
            flora.Update(deltaSeconds, weather);
            fauna.Update(deltaSeconds, this);
            stocks.Update(this);
            agents.Update(deltaSeconds, tick, this);
            marked.Update(agents.All);
            
            // Example: WaterRefresh 7.4 rounds to 7, so water updates when tick % 7 == 0. The low
            // byte of the tick random value is passed in.
            ulong updateFrequency = (ulong)Math.Round((double)WaterRefresh);
            if (tick % updateFrequency == 0)
            {
                water.Update(deltaSeconds, (byte)random.TickRandom);
            }
            buildings.Update(deltaSeconds, tick, this);
            DoTransactions();
            jobProvider.ResolveCompletedJobs(this);

            JobIndicatorsByLocation = agents.JobIndicatorsByLocation();

            UpdateTime(deltaSeconds);
            // Also fills ChecksumComponents for per-component comparison.
            Checksum = CalculateChecksum();
        }

        /// <summary>
        /// Visible locations gather information from every subsystem. A hidden location that is not
        /// a revealed cavern, but that has a visible neighbour in any direction, just gets the
        /// cursor tip "Cavern".
        /// </summary>
        public Information CollateInformation(Location from, UIEventHandling uiHandler, GameControlling controller, string localTribeId)
        {
            var informationItems = new List<InformationItem>();
            string cursorTip = null;
            if (IsVisible(from))
            {
                informationItems.Add(agents.CollateInformation(from));
                informationItems.Add(fauna.CollateInformation(from));
                // Stockpile information, when present, takes the place of building information.
                var stockpileInformation = stocks.CollateInformation(localTribeId, from);
                if (!string.IsNullOrEmpty(stockpileInformation.Info))
                {
                    informationItems.Add(stockpileInformation);
                }
                else
                {
                    informationItems.Add(buildings.CollateInformation(from, this));
                }
                var itemInformation = items.CollateInformation(from);
                var transportInformation = transport.CollateInformation(from);
                // When there is transport information, it becomes the item entry's text, and the
                // vehicle tiles are added after the item tiles.
                if (!string.IsNullOrEmpty(transportInformation.Info))
                {
                    var tiles = new List<ViewModelPart>(itemInformation.Tiles);
                    tiles.AddRange(transportInformation.Tiles);
                    itemInformation = new InformationItem(transportInformation.Info, tiles, 32);
                }
                informationItems.Add(itemInformation);
                informationItems.Add(flora.CollateInformation(from));
                informationItems.Add(water.CollateInformation(from));
                informationItems.Add(land.CollateInformation(from));
                cursorTip = jobProvider.CursorTip(from);
            }
            else if (!caverns.IsVisible(from) && Directions.All.Select(direction => from + direction).Any(neighbour => neighbour.IsWithin(Size) && IsVisible(neighbour)))
            {
                cursorTip = "Cavern";
            }
            return new Information(cursorTip, informationItems);
        }

        /// <summary>
        /// Same as AddWorkJobsIn without a handler, plus user feedback: when nothing was added, the
        /// tool's instructions are shown and a different sound plays.
        /// </summary>
        public IEnumerable<Location> AddWorkJobsIn(JobVolume workVolume, UIEventHandling localUiHandler)
        {
            var addedProxies = AddedWorkJobsIn(workVolume);
            if (addedProxies.Count == 0)
            {
                Tool tool = Tools.Tool.Tools[(int)workVolume.ToolId];
                localUiHandler.ShowMessage(UserMessage.CannotTarget, tool.Instructions(workVolume.Building));
                audio.PlaySound("UI/areaSelectNone");
            }
            else
            {
                audio.PlaySound("UI/areaSelect");
            }
            return addedProxies.Select(proxy => proxy.Location);
        }

        /// <summary>
        /// Returns only the locations of newly created proxies. Existing proxies that were merely
        /// edited are not included.
        /// </summary>
        public IEnumerable<Location> AddWorkJobsIn(JobVolume workVolume)
        {
            return AddedWorkJobsIn(workVolume).Select(proxy => proxy.Location);
        }

        public void RemoveJobsAndStockpilesIn(string tribeId, Location min, Location max, UIEventHandling localUiHandler)
        {
            if (RemoveJobsAndStockpilesIn(tribeId, min, max))
            {
                audio.PlaySound("UI/areaSelect");
            }
            else
            {
                audio.PlaySound("UI/areaSelectNone");
                localUiHandler.ShowMessage(UserMessage.CannotTarget,
                    Tools.Tool.Tools[(int)UserToolId.RemoveJobs].Instructions(ThingId.Anything));
            }
        }

        /// <summary>
        /// Returns true when any job or any stockpile designation in the box was removed. Buildings
        /// are told about removed jobs only when some were removed.
        /// </summary>
        public bool RemoveJobsAndStockpilesIn(string tribeId, Location min, Location max)
        {
            HashSet<Location> removed = new HashSet<Location>();
            jobProvider.RemoveJobsIn(tribeId, min, max, removed, this);
            // The job provider fills `removed` with the locations whose jobs it dropped.
            bool anyBuildings = removed.Count > 0;
            if (anyBuildings)
            {
                buildings.OnJobsRemoved(removed, jobProvider, this);
            }
            var stocksAnyChanges = stocks.RemoveDesignationsIn(tribeId, min, max, this);
            return anyBuildings || stocksAnyChanges;
        }

        /// <summary>
        /// Combines the flags of building, plant and land at the location. It adds FilledWater when
        /// the water amount is 8 or more, and Floating when caverns do not report the location as
        /// visible.
        /// </summary>
        public TerrainFlags TerrainFlagsAt(Location location)
        {

            var buildingFlags = buildings.BuildingAt(location)?.TerrainFlags ?? TerrainFlags.None;
            var plantFlags = (flora.PlantAt(location)?.Flags ?? 0);
            var landFlags = land.TerrainAt(location).Flags;
            // The null checks let this run while the load constructor is still assigning water and
            // caverns, since Fluid and Caverns are built with or after this world.
            var floorFlags = (water?.AmountAt(location) ?? 0) >= 8 ? TerrainFlags.FilledWater : TerrainFlags.None;
            var floatingFlags = (caverns?.IsVisible(location) ?? false) == false ? TerrainFlags.Floating : TerrainFlags.None;
            var terrainFlags = buildingFlags | plantFlags | landFlags | floorFlags | floatingFlags;
            // A building's own flags win in two cases: if the building is not navigable, the
            // location is not navigable whatever the land says; and if the building fills the
            // elevation view, the location is not Floored.
            if (buildingFlags != TerrainFlags.None)
            {
                if ((buildingFlags & TerrainFlags.Navigable) != TerrainFlags.Navigable)
                {
                    terrainFlags &= ~TerrainFlags.Navigable;
                }
                if ((buildingFlags & TerrainFlags.ElevationFilling) == TerrainFlags.ElevationFilling)
                {
                    terrainFlags &= ~TerrainFlags.Floored;
                }
            }
            return terrainFlags;
        }

        /// <summary>
        /// Water of 8 or more blocks the location, and any water at all makes it a source.
        /// </summary>
        public void GetFluidStatus(Location location, out bool isBlocked, out bool isWaterSource)
        {
            var amount = WaterLevelAt(location);
            isBlocked = amount >= 8;
            isWaterSource = amount > 0;
        }

        public Location AgentVisibleLocation(ThingId agentId, int cameraZ)
        {
            return VisibleLocation(AgentLocation(agentId), cameraZ);
        }

        public Location AgentLocation(ThingId agentId)
        {
            return agents.AgentLocation(agentId);
        }

        /// <summary>
        /// Only the first id in the list is looked up. Returns Location.Anywhere when that animal
        /// is not found.
        /// </summary>
        public Location AnimalsVisibleLocation(List<string> animalIds, int z)
        {
            var locations = fauna.AnimalLocations(new List<string> { animalIds.FirstOrDefault() }).ToList();
            if (locations.Count > 0)
            {
                var aLocation = locations.First();
                return VisibleLocation(new Location(aLocation.X, aLocation.Y, aLocation.Z), z);
            }
            return Location.Anywhere;
        }

        public string AgentName(ThingId agentId)
        {
            return agents.AgentName(agentId);
        }

        public Building BuildingAt(Location location)
        {
            return buildings.BuildingAt(location);
        }

        public JobProxy JobProxyAt(Location location)
        {
            return jobProvider.JobProxyAt(location);
        }

        /// <summary>
        /// Unlike CanBeUsed, this also passes the building and the start and end of the selected
        /// volume to the tool.
        /// </summary>
        public bool ToolCanBeUsed(UserToolId toolId, Location at, ThingId building, Location volumeStart, Location volumeEnd)
        {
            Tool tool = Fentato.Dwergheim.Simulation.Tools.Tool.Tools[(int)toolId];
            return tool.CanBeUsedWithin(at, building, this, volumeStart, volumeEnd);
        }

        public void UpdateAvailableTools(List<UserToolId> toolIds)
        {
            AvailableTools = toolIds;
        }

        /// <summary>
        /// Builds a saveable snapshot. Pending transactions and in-progress jobs are first driven
        /// to a settled state, and the random generator is reseeded as part of saving.
        /// </summary>
        public WorldState State()
        {
            // Warfare state is captured before CeaseTransitoryProcesses changes agents and
            // animals.
            var warfareState = warfare.State();
            CeaseTransitoryProcesses();
            // Seed stores whatever ResetWithNewSeed returns, and that call also reseeds the live
            // generator. Job provider state maps agent ids to unique ids, so jobs can be
            // reattached after load.
            WorldState state = new WorldState
            {
                InitialSeed = random.InitialSeed,
                TerrainSeed = terrainSeed,
                Seed = random.ResetWithNewSeed(),
                Land = land.State(),
                Flora = flora.State(),
                Fauna = fauna.State(),
                Buildings = buildings.State(),
                Items = items.State(),
                Agents = agents.State(),
                JobProvider = jobProvider.State(Agents.AgentIdsToUniqueIds()),
                Time = time.State(),
                Water = water.State(),
                Name = Name,
                Marks = marked.State(),
                Transport = transport.State(),
                Spawner = spawner.State(),
                Warfare = warfareState
            };
            // Stockpiles and hidden locations are added after the object initialiser runs.
            state.Stockpiles.AddRange(stocks.State());
            state.HiddenLocations.AddRange(caverns.State());
            return state;
        }

        public List<AgentViewModel> BuildAgentListViewModels(string tribeId)
        {
            return agents.BuildViewModels(tribeId);
        }

        public AgentViewModel BuildAgentViewModel(ThingId agentId)
        {
            return agents.BuildAgentViewModel(agentId);
        }

        /// <summary>
        /// When the legend belongs to a real agent, items on the ground at the agent's location are
        /// added to it, except items flagged as Injury or Files.
        /// </summary>
        public LegendDisplay AgentLegend(ThingId agentId)
        {
            var legend = agents.Legend(agentId);
            if (legend.AgentId != ThingId.Anything)
            {
                var location = agents.AgentLocation(agentId);
                var itemsAtLocation = ItemsAt(location);
                if (itemsAtLocation != null)
                {
                    var groundItems = legend.Inventory.GroundItems;
                    foreach (var item in itemsAtLocation)
                    {
                        if (!item.IsAny(ItemFlags.Injury | ItemFlags.Files))
                        {
                            groundItems.Add(item.DisplayModel());
                        }
                    }
                }
            }
            return legend;
        }

        public TimeDisplay TimeDisplay()
        {
            return time.DisplayModel(time.DateTime.Date.Year);
        }
        /// <summary>
        /// Falls back to the current calendar year when the tribe has no story year.
        /// </summary>
        public TimeDisplay TimeDisplay(string tribeId)
        {
            return time.DisplayModel(agents.TribeStoryYear(tribeId) ?? time.DateTime.Date.Year);
        }

        /// <summary>
        /// The building's context buttons are used together with every available tool that can be
        /// used on a building here. Select is always put first.
        /// </summary>
        public ContextDisplay ContextDisplay(Location at, GameControlling controller)
        {
            var tools = new List<UserToolId>();
            var buttons = buildings.ContextButtons(at, controller, this);
            foreach (UserToolId tool in AvailableTools)
            {
                if (Tools.Tool.Tools[(int)tool].CanBeUsed(at, ThingId.Building, this))
                {
                    tools.Add(tool);
                }
            }
            tools.Insert(0, UserToolId.Select);
            return new ContextDisplay(tools, buttons);
        }

        /// <summary>
        /// Wraps the action so the job provider receives a function that always returns true.
        /// </summary>
        public void AddListenerForJobLocation(string tribeId, Location jobLocation, Action onSuccess)
        {
            jobProvider.AddJobSucceededListener(tribeId, jobLocation, () => { onSuccess(); return true; });
        }

        /// <summary>
        /// Agent buttons come before the building buttons.
        /// </summary>
        public ContextDisplay ContextDisplay(Location at, string tribeId, GameControlling controller)
        {
            var baseDisplay = ContextDisplay(at, controller);
            var agentButtons = agents.ContextButtons(at, tribeId, controller, this);
            agentButtons.AddRange(baseDisplay.Buttons);
            return new ContextDisplay(
                baseDisplay.Tools,
                agentButtons
            );
        }

        public StoryDisplay AgentStoryForDate(ThingId agentId, DwergDate displayDate)
        {
            return agents.AgentStoryForDate(agentId, displayDate);
        }

        /// <summary>
        /// Pending work is settled before reseeding, so the new seed applies from a settled state.
        /// </summary>
        public void ResetWithSeed(int seed)
        {
            CeaseTransitoryProcesses();
            random.ResetWithNewSeed(seed);
        }

        public List<AgentState> AgentStatesFromTribe(string tribeId)
        {
            return agents.TribeState(tribeId);
        }

        /// <summary>
        /// XOR of land, flora, item, building, job, time and water checksums. Agents, animals and
        /// transport are left out. Water here is freshly calculated rather than read from the
        /// stored Checksum property.
        /// </summary>
        public ulong CalculateChecksumWithoutAgentsOrFauna()
        {
            var landChecksum = land.Checksum;
            var floraChecksum = flora.Checksum;
            var itemChecksum = items.Checksum;
            var buildingChecksum = buildings.Checksum;
            var jobChecksum = jobProvider.CalculateChecksum(Size);
            var timeChecksum = time.Checksum();
            var waterChecksum = water.CalculateChecksum();
            return landChecksum ^ floraChecksum ^ itemChecksum ^ buildingChecksum ^ jobChecksum ^ timeChecksum ^ waterChecksum;
        }

        public List<StoryState> StoryStateForTribe(string tribeId)
        {
            return agents.StoryStateForTribe(tribeId);
        }

        public bool IsHostileAt(Location location, string tribeId)
        {
            return HostileToOrEnemyOfTribeAt(location, tribeId) != null;
        }

        public ThingId DoorStateAt(Location location, string tribeId)
        {
            return buildings.DoorStateAt(location, tribeId, this);
        }

        public void SetLocalTribeStories(string localTribeId, List<StoryState> localTribeStories)
        {
            agents.SetTribeStories(localTribeId, localTribeStories);
        }

        /// <summary>
        /// Order matters: completed jobs are removed and resolved, in-progress jobs are recreated
        /// as proxies, and cancelled jobs are cleared, all before the pets are removed. The tribe
        /// itself is removed last, because TribePetIds reads the tribe's agent states.
        /// </summary>
        public void RemoveTribe(string tribeId)
        {
            agents.RemoveCompletedJobs(tribeId, this);
            jobProvider.ResolveCompletedJobs(this);
            jobProvider.RecreateAllJobsInProgress(tribeId, this);
            agents.RemoveCancelledJobs(tribeId, this);
            fauna.RemoveAnimalsById(TribePetIds(tribeId));
            agents.RemoveTribe(tribeId);
        }

        /// <summary>
        /// Collects the unique ids bonded to the tribe's agents through PetBond bonds. Duplicates
        /// collapse because the result is a set.
        /// </summary>
        HashSet<string> TribePetIds(string tribeId)
        {
            var agentStatesForTribe = AgentStatesFromTribe(tribeId);
            var tribePetIds = new HashSet<string>();
            foreach (var agentState in agentStatesForTribe)
            {
                foreach (var petBond in agentState.BonderBonds.Where(bond => bond.Type == ThingId.PetBond))
                {
                    tribePetIds.Add(petBond.BondedUniqueId);
                }
            }
            return tribePetIds;
        }

        public ThingId TribeLeaderId(string tribeId)
        {
            return agents.TribeLeaderId(tribeId);
        }
        /// <summary>
        /// Finishes setup after agents and animals exist. Relationships are rebuilt, agents are
        /// linked to actors by unique id, warfare is restored from the saved state when there is
        /// one, move jobs are recreated, and starting audio is played.
        /// </summary>
        public void DoPostSpawn(bool isGameWithDedicatedServer, WorldState worldState)
        {
            useFixedConversationSoundLength = isGameWithDedicatedServer;
            agents.UpdateRelationships();
            var acting = new Dictionary<string, Acting>();
            fauna.GetAnimalsById(acting);
            agents.GetAgentsByUniqueId(acting);
            agents.DoPostSpawn(acting, this);
            if (worldState?.Warfare != null)
            {
                warfare.DoPostSpawn(worldState.Warfare, new Actors(agents, fauna));
            }
            jobProvider.RecreateMoveJobs(agents.AgentUniqueIdsToIds(), this);
            PlayStartingAudio();
        }

        public void ChangeAgentTribe(ThingId agentId, string newTribeId, Tribal tribe)
        {
            agents.ChangeAgentTribe(agentId, newTribeId, tribe, DateTime);
        }

        /// <summary>
        /// Adapts a count-based completion test to the list-based listener form.
        /// </summary>
        public void AddJobProxyListener(string tribeId, ToolBuilding tool, Func<int, bool> isListenerFinished)
        {
            AddJobProxyListener(tribeId, tool, (List<LocatedJobProxy> locatedJobProxies) => isListenerFinished(locatedJobProxies.Count));
        }

        /// <summary>
        /// Registering again for the same tribe and tool replaces the earlier listener.
        /// </summary>
        void AddJobProxyListener(string tribeId, ToolBuilding tool, Func<List<LocatedJobProxy>, bool> isListenerFinished)
        {
            if ( !jobProxyListeners.TryGetValue(tribeId, out var dict))
            {
                dict = new Dictionary<ToolBuilding, Func<List<LocatedJobProxy>, bool>>();
                jobProxyListeners.Add(tribeId, dict);
            }
            dict[tool] = isListenerFinished;
        }

        /// <summary>
        /// Sets up job-succeeded checks in up to three ways. The first is a proxy listener that
        /// watches proxies created from now on. The second and third cover proxies that already
        /// exist: for a workshop with a template, every Build proxy of each template building;
        /// otherwise, existing proxies of this tool. Each located proxy gets a per-location
        /// callback, and the listener is removed once isJobSucceededListenerSatisfied returns true.
        /// </summary>
        public void AddJobSucceededListener(string tribeId, ToolBuilding tool, JobSucceededListener isJobSucceededListenerSatisfied)
        {
            // This outer function always returns false, so it stays registered in
            // jobProxyListeners and keeps attaching callbacks to new proxies until a callback
            // removes it.
            AddJobProxyListener(tribeId, tool, (List<LocatedJobProxy> locatedJobProxies) =>
            {
                foreach (var proxyListing in locatedJobProxies)
                {
                    var location = proxyListing.Location;
                    var proxy = proxyListing.Proxy;
                    // The callback returns true once it has handled a success for the same tool it
                    // was registered with. It returns false when the tribe's listener is gone or
                    // the location now holds a proxy with a different tool.
                    jobProvider.AddJobSucceededListener(tribeId, location, () =>
                    {
                        // Finding the tribe's listener gone means another callback already
                        // finished it.
                        if (jobProxyListeners.TryGetValue(tribeId, out var proxies))
                        {
                            // reusing tribe jobs, and you exsited in there before, but there has been a recreation,
                            // so check if our current proxy is different than the new one, cancel this listener.

                            var toolBuilding = tool;
                            // Mining-type tools are stored under the Mine key, matching
                            // ActionJobProxyListeners.
                            if (tool.Tool.IsMiningTool())
                            {
                                toolBuilding = new ToolBuilding(UserToolId.Mine, tool.Building);
                            }
                            proxies.TryGetValue(toolBuilding, out var toolValue);
                            if (toolValue != null)
                            {
                                // The tool of the proxy now at the location is compared with the
                                // tool captured when the callback was set up. A mismatch means the
                                // location was re-designated for a different tool.
                                var jobProxy = JobProxyAt(location);
                                var existingTool = jobProxy?.JobGroup?.ToolId;
                                var recreatedTool = proxy.JobGroup.ToolId;

                                // is it the same tool?
                                if (existingTool == recreatedTool)
                                {
                                    var testLocation = location;
                                    // this was the original tool so lets fire our test.
                                    if (tool.Tool == UserToolId.Forge || tool.Tool == UserToolId.Workshop)
                                    {
                                        var workshop = buildings.BuildingAt(location)?.Workshop;
                                        if (workshop != null)
                                        {
                                            // For a forge, the test is made at the workshop's
                                            // output location instead of the job location.
                                            if (tool.Tool == UserToolId.Forge)
                                            {
                                                testLocation = buildings.BuildingAt(location).Workshop.OutputLocation();
                                            }
                                            else if (tool.Tool == UserToolId.Workshop)
                                            {
                                                // For a workshop of a different kind than requested,
                                                // the success counts as handled without testing.
                                                if (workshop.Id != tool.Building)
                                                {
                                                    return true;
                                                }
                                            }
                                        }
                                    }
                                    // Only a satisfied test removes the listener, and it drops the
                                    // tribe entry too once that entry is empty.
                                    if (isJobSucceededListenerSatisfied(testLocation))
                                    {
                                        proxies.Remove(toolBuilding);
                                        if (proxies.Count == 0)
                                        {
                                            jobProxyListeners.Remove(tribeId);
                                        }
                                    }
                                    return true;
                                }
                            }
                        }
                        return false;
                    });
                }
            return false;
            });
            // For a workshop with a known template, existing Build proxies of each building in the
            // template are watched, since the workshop is built from those parts.
            if (tool.Tool == UserToolId.Workshop && Fentato.Dwergheim.Models.WorkshopTemplate.Templates.TryGetValue(tool.Building, out var template))
            {
                foreach (ThingId id in template.Buildings)
                {
                    ToolBuilding buildTool = new ToolBuilding(UserToolId.Build, id);
                    // This workbench is part of a template.
                    jobProvider.AddExistingProxySuccessListener(tribeId, buildTool, (List<LocatedJobProxy> locatedJobProxies) =>
                        {
                            // Same per-location check as above, applied to existing Build proxies
                            // for this template building.
                            foreach (var proxyListing in locatedJobProxies)
                            {
                                var location = proxyListing.Location;
                                var proxy = proxyListing.Proxy;
                                jobProvider.AddJobSucceededListener(tribeId, location, () =>
                                {
                                    if (jobProxyListeners.TryGetValue(tribeId, out var proxies))
                                    {
                                        // reusing tribe jobs, and you exsited in there before, but there has been a recreation,
                                        // so check if our current proxy is different than the new one, cancel this listener.

                                        var toolBuilding = tool;
                                        if (tool.Tool.IsMiningTool())
                                        {
                                            toolBuilding = new ToolBuilding(UserToolId.Mine, tool.Building);
                                        }
                                        proxies.TryGetValue(toolBuilding, out var toolValue);
                                        if (toolValue != null)
                                        {
                                            var jobProxy = JobProxyAt(location);
                                            var existingTool = jobProxy?.JobGroup?.ToolId;
                                            var recreatedTool = proxy.JobGroup.ToolId;

                                            // is it the same tool?
                                            if (existingTool == recreatedTool)
                                            {
                                                var testLocation = location;
                                                // this was the original tool so lets fire our test.
                                                if (tool.Tool == UserToolId.Forge || tool.Tool == UserToolId.Workshop)
                                                {
                                                    var workshop = buildings.BuildingAt(location)?.Workshop;
                                                    if (workshop != null)
                                                    {
                                                        if (tool.Tool == UserToolId.Forge)
                                                        {
                                                            testLocation = buildings.BuildingAt(location).Workshop.OutputLocation();
                                                        }
                                                        else if (tool.Tool == UserToolId.Workshop)
                                                        {
                                                            if (workshop.Id != tool.Building)
                                                            {
                                                                return true;
                                                            }
                                                        }
                                                    }
                                                }
                                                if (isJobSucceededListenerSatisfied(testLocation))
                                                {
                                                    proxies.Remove(toolBuilding);
                                                    if (proxies.Count == 0)
                                                    {
                                                        jobProxyListeners.Remove(tribeId);
                                                    }
                                                }
                                                return true;
                                            }
                                        }
                                    }
                                    return false;
                                });
                            }

                            return false;
                        });
                }
            }
            else
            {
                // This job proxy listener is based on a workbench proxy job with a tool which then may need to be found in
                // the proxies list.
                jobProvider.AddExistingProxySuccessListener(tribeId, tool, (List<LocatedJobProxy> locatedJobProxies) =>
                {
                    // Same per-location check, applied to existing proxies of this tool.
                    foreach (var proxyListing in locatedJobProxies)
                    {
                        var location = proxyListing.Location;
                        var proxy = proxyListing.Proxy;
                        jobProvider.AddJobSucceededListener(tribeId, location, () =>
                        {
                            if (jobProxyListeners.TryGetValue(tribeId, out var proxies))
                            {
                                // reusing tribe jobs, and you exsited in there before, but there has been a recreation,
                                // so check if our current proxy is different than the new one, cancel this listener.

                                var toolBuilding = tool;
                                if (tool.Tool.IsMiningTool())
                                {
                                    toolBuilding = new ToolBuilding(UserToolId.Mine, tool.Building);
                                }
                                proxies.TryGetValue(toolBuilding, out var toolValue);
                                if (toolValue != null)
                                {
                                    var jobProxy = JobProxyAt(location);
                                    var existingTool = jobProxy?.JobGroup?.ToolId;
                                    var recreatedTool = proxy.JobGroup.ToolId;

                                    // is it the same tool?
                                    if (existingTool == recreatedTool)
                                    {
                                        var testLocation = location;
                                        // this was the original tool so lets fire our test.
                                        if (tool.Tool == UserToolId.Forge || tool.Tool == UserToolId.Workshop)
                                        {
                                            var workshop = buildings.BuildingAt(location)?.Workshop;
                                            if (workshop != null)
                                            {
                                                if (tool.Tool == UserToolId.Forge)
                                                {
                                                    testLocation = buildings.BuildingAt(location).Workshop.OutputLocation();
                                                }
                                                else if (tool.Tool == UserToolId.Workshop)
                                                {
                                                    if (workshop.Id != tool.Building)
                                                    {
                                                        return true;
                                                    }
                                                }
                                            }
                                        }
                                        if (isJobSucceededListenerSatisfied(testLocation))
                                        {
                                            proxies.Remove(toolBuilding);
                                            if (proxies.Count == 0)
                                            {
                                                jobProxyListeners.Remove(tribeId);
                                            }
                                        }
                                        return true;
                                    }
                                }
                            }
                            return false;
                        });
                    }
                    return false;
                });
            }
        }

        /// <summary>
        /// Returns whether the stockpile was placed. Sound and the failure message are produced
        /// only for the local player.
        /// </summary>
        public bool AddStockpile(string guid, ThingId stockpileType, string tribeId, Location from, Location to, bool isLocal, UIEventHandling localUiHandler)
        {
            var isValidLocation = stocks.AddStockpile(guid, stockpileType, tribeId, from, to, this);
            if (isLocal)
            {
                if (isValidLocation)
                {
                    audio.PlaySound("UI/areaSelect");
                }
                else
                {
                    Tool tool = Tools.Tool.Tools[(int)UserToolId.Stockpile];
                    localUiHandler.ShowMessage(UserMessage.CannotTarget, tool.Instructions(ThingId.Anything));
                    audio.PlaySound("UI/areaSelectNone");
                }
            }
            return isValidLocation;
        }

        /// <summary>
        /// The area search starts from the tribe leader's location.
        /// </summary>
        public void MarkArea(string tribeId, ToolBuilding tool, TerrainFlags terrainFlags, int width, int height, string name)
        {
            var tribeLeaderId = TribeLeaderId(tribeId);
            var startLocation = AgentLocation(tribeLeaderId);
            marked.MarkArea(tribeId, startLocation, tool, terrainFlags, width, height, name);
        }

        /// <summary>
        /// False when no default spawn location exists, and otherwise defers to Marked starting
        /// from that location.
        /// </summary>
        public bool HasMarkableArea(UserToolId toolId, TerrainFlags terrainFlags, int width, int height)
        {
            return FindDefaultSpawnLocation(out Location startLocation) && marked.HasMarkableArea(startLocation, toolId, terrainFlags, width, height);
        }

        /// <summary>
        /// Spawns one animal per found location, which may be fewer than count. Names are used in
        /// order, with descriptive names generated once the list runs out. Every animal is tagged
        /// with the herd id, and the unique ids are returned.
        /// </summary>
        public List<string> AddFauna(string herdId, ThingId animalId, int count, List<string> names, Location agentStartLocation, string spawnPositionType, ThingId spawnRelativeToAgentId)
        {
            var spawnLocations = FindSpawnLocations(count, agentStartLocation, spawnPositionType, spawnRelativeToAgentId);
            var animalIds = new List<string>();
            for (int i = 0; i < spawnLocations.Count; ++i)
            {
                string name;
                if (i < names.Count)
                {
                    name = names[i];
                }
                else
                {
                    // The generated name uses the animal's index within this call.
                    name = AnimalState.DescriptiveAnimalName(animalId, i);
                }
                var animal = AddFaunaAt(animalId, spawnLocations[i], name);
                animal.HerdId = herdId;
                animalIds.Add(animal.UniqueId);
            }
            return animalIds;
        }

        /// <summary>
        /// Returns an empty string when no spawn location was found.
        /// </summary>
        public string AddVehicle(string tribeId, ThingId vehicle, Location agentStartLocation, string spawnPositionType, ThingId spawnRelativeToAgentId)
        {
            var spawnLocations = FindSpawnLocations(1, agentStartLocation, spawnPositionType, spawnRelativeToAgentId);
            var addedVehicleId = "";
            if (spawnLocations.Count > 0)
            {
                var spawnLocation = spawnLocations[0];
                var vehicleState = Fentato.Dwergheim.Models.VehicleState.CreateVehicle(tribeId, vehicle, spawnLocation);
                addedVehicleId = vehicleState.UniqueId;
                transport.Add(vehicleState, Size);
            }
            return addedVehicleId;
        }

        /// <summary>
        /// Places count items made from one state at a single spawn location. Unlike transactional
        /// item changes, it updates the network and stockpiles directly, and only when the location
        /// had no items before.
        /// </summary>
        public void AddItems(string tribeId, ThingId itemId, ThingId itemMaterial, int count, Location agentStartLocation, string spawnPositionType, ThingId spawnRelativeToAgentId)
        {
            var spawnLocations = FindSpawnLocations(1, agentStartLocation, spawnPositionType, spawnRelativeToAgentId);
            if (spawnLocations.Count > 0)
            {
                var spawnLocation = spawnLocations[0];
                // Checked before adding, since it decides whether the network must learn about a
                // new item location.
                var itemsExist = AnyItemsAt(spawnLocation);
                var itemList = new List<Item>();
                var itemState = ItemState.MakeItem(itemId, itemMaterial, spawnLocation);
                for (int i = 0; i < count; i++)
                {
                    var item = Item.FromState(itemState);
                    itemList.Add(item);
                    items.Add(item);
                }
                if (!itemsExist)
                {
                    network.UpdateNetworkForNewItemLocations(new HashSet<Location>() { spawnLocation });
                    stocks.UpdateForRegionItemChanges(new HashSet<Region> { RegionContaining(spawnLocation) }, null);
                }
                var segmentId = RegionContaining(spawnLocation).Segment.Id;
                // Items in a location with no segment do not reopen proxies waiting for
                // provisions, but agents are still allowed to look for need jobs.
                if (segmentId != -1)
                {
                    if (itemList.Count > 0)
                    {
                        jobProvider.AllowAccessToNoProvisionProxies(new Dictionary<int, List<Item>> { { segmentId, itemList } });
                    }
                }
                agents.AllowNeedJobsFor(Provision.Anything);
            }
        }

        public void SetWorkshopEnabled(string tribeId, string guid, bool isEnabled)
        {
            buildings.SetWorkshopEnabled(tribeId, guid, isEnabled, this);
        }

        /// <summary>
        /// An existing listener for the same id is replaced. When no such animal exists, the action
        /// runs at once and nothing is stored.
        /// </summary>
        public void AddDeathListener(string scriptId, Action onDeath)
        {
            if (fauna.AnimalsById(new List<string> { scriptId }).FirstOrDefault() != null)
            {
                deathListeners[scriptId] = onDeath;
            }
            else
            {
                onDeath();
            }
        }

        /// <summary>
        /// The location returned by the agent collection is used to notify listeners for the drop
        /// tool. An invalid location notifies nothing.
        /// </summary>
        public void AgentDropItem(ThingId agentId, ItemState item, int preferredItemIndex)
        {
            var pickupLocation = agents.DropItem(agentId, item, preferredItemIndex, this);
            ActionInventoryJobProxyListeners(UserToolId.DropItem, agentId, pickupLocation);
        }

        public void AgentEquipItem(ThingId agentId, ItemState item, int preferredItemIndex, bool isEquipping)
        {
            var pickupLocation = agents.EquipItem(agentId, item, isEquipping, preferredItemIndex, this);
            ActionInventoryJobProxyListeners(UserToolId.EquipItem, agentId, pickupLocation);
        }

        public void AgentPickUpItem(ThingId agentId, ItemState item, int preferredItemIndex)
        {
            var pickupLocation = agents.PickUpItem(agentId, item, preferredItemIndex, this);
            ActionInventoryJobProxyListeners(UserToolId.PickUpItem, agentId, pickupLocation);
        }

        public Location GetFailedJobLocation(ThingId reasonId, ThingId subTypeId)
        {
            return jobProvider.GetFailedJobLocation(reasonId, subTypeId);
        }

        /// <summary>
        /// Dispatches by Id range to items, animals or buildings. Any other Id completes
        /// immediately with null.
        /// </summary>
        public void StartFindFor(ThingId thing, ThingId material, ThingId subType, FindCompletionListener onFindCompleted)
        {
            if (thing >= ThingId.MinimumItemId && thing <= ThingId.MaximumItemId)
            {
                items.StartFindFor(Provision.ForFind(thing, material, subType), onFindCompleted);
            }
            else if (thing >= ThingId.MinimumAnimalId && thing <= ThingId.MaximumAnimalId)
            {
                fauna.StartFindFor(thing, onFindCompleted);
            }
            else if (thing >= ThingId.MinimumBuildingId && thing <= ThingId.MaximumBuildingId)
            {
                buildings.StartFindFor(thing, material, onFindCompleted);
            }
            else
            {
                onFindCompleted(null);
            }
        }

        /// <summary>
        /// The unique id comes from GuidForLocation, so it depends on this tick and the location.
        /// </summary>
        public Animal AddFaunaAt(ThingId animalId, Location location, string name)
        {
            AnimalState state = AnimalState.CreateAnimal(
                GuidForLocation(location), animalId, name,
                location);

            return fauna.Add(state, Size);
        }

        /// <summary>
        /// True only when a default spawn location exists and lies in a segment that touches a map
        /// edge.
        /// </summary>
        public bool DefaultSpawnHasAccessibleEdge()
        {
            return FindDefaultSpawnLocation(out Location spawnLocation) && network.IsInAnyEdgeSegment(spawnLocation);
        }

        public void SetAnimalInstincts(List<string> animalIds, InstinctCreating instinctFactory, Location destination, int priority, Action onCompleted)
        {
            fauna.SetAnimalInstincts(animalIds, instinctFactory, destination, priority, onCompleted, this);
        }

        public List<string> GetAnimalIdsInHerd(string herdId)
        {
            return fauna.GetAnimalIdsInHerd(herdId);
        }

        public IEnumerable<Location> AnimalLocations(List<string> animalIds)
        {
            return fauna.AnimalLocations(animalIds);
        }

        public void AddBonds(ThingId agentId, ThingId bondType, List<string> animalIds)
        {
            var animals = fauna.AnimalsById(animalIds);
            var agent = agents.AgentById(agentId);
            foreach (Animal animal in animals)
            {
                var bond = Bond.MakeBond(bondType, agent, animal);
                agent.AddAsBonder(bond);
                animal.AddAsBonded(bond);
            }
        }

        public IEnumerable<AnimalState> PetStatesFromTribe(string tribeId)
        {
            var tribePetIds = TribePetIds(tribeId);
            return fauna.AnimalsById(tribePetIds.ToList()).Select(animal => animal.State());
        }

        bool IsVisible(Location location)
        {
            return network.IsVisible(location);
        }

        /// <summary>
        /// Adjusts an agent's z for the camera. Example: surface 10, agent at 12: a camera at 20
        /// gives 14 (at most four above the surface), a camera at 12 gives 12, and a camera at 5
        /// gives 10. Agents below the surface keep their own z.
        /// </summary>
        Location VisibleLocation(Location location, int cameraZ)
        {
            if (location == Location.Anywhere)
            {
                return Location.Anywhere;
            }
            byte worldZ = heightMap[location.X + (location.Y * Size.Width)];
            int actualZ = location.Z;
            if (actualZ >= worldZ)
            {
                if (cameraZ >= worldZ)
                {
                    actualZ = cameraZ > worldZ + 4 ? worldZ + 4 : cameraZ;
                }
                else
                {
                    actualZ = worldZ;
                }
            }
            return new Location(location.X, location.Y, actualZ);
        }

        /// <summary>
        /// "edge" searches the map border. "beside" grows outward from the given agent. Any other
        /// type returns an empty list.
        /// </summary>
        List<Location> FindSpawnLocations(int count, Location agentStartLocation, string spawnPositionType, ThingId spawnRelativeToAgentId)
        {
            var spawnLocations = new List<Location>();
            if (spawnPositionType == "edge")
            {
                spawnLocations = FindMapEdgeSpawnLocations(count, agentStartLocation, spawnRelativeToAgentId);
            }
            else if (spawnPositionType == "beside")
            {
                var nextSpawnLocation = agents.AgentLocation(spawnRelativeToAgentId);
                if (nextSpawnLocation != Location.Anywhere)
                {
                    HashSet<Location> searchedFrom = new HashSet<Location>();
                    // Each pass adds the accessible neighbours of the current location, then moves
                    // to the first found location not yet searched from. It stops after count * 2
                    // passes or once count locations are found.
                    for (int i = 0; spawnLocations.Count < count && i < count * 2; ++i)
                    {
                        foreach (Location adjacent in FindAccessibleLocationsAdjacentTo(nextSpawnLocation))
                        {
                            if (!spawnLocations.Contains(adjacent))
                            {
                                spawnLocations.Add(adjacent);
                            }
                        }
                        searchedFrom.Add(nextSpawnLocation);
                        nextSpawnLocation = spawnLocations.FirstOrDefault(l => !searchedFrom.Contains(l));
                    }
                    // A pass can add up to a whole ring of neighbours, so the list is trimmed to
                    // count.
                    if (spawnLocations.Count > count)
                    {
                        spawnLocations = spawnLocations.Take(count).ToList();
                    }
                }
            }
            return spawnLocations;
        }

        /// <summary>
        /// When no agent is named, the segment of the default spawn location near
        /// agentStartLocation is used. Otherwise the named agent's segment is used. -1, meaning any
        /// segment, is used when neither is found.
        /// </summary>
        public List<Location> FindMapEdgeSpawnLocations(int count, Location agentStartLocation, ThingId spawnRelativeToAgentId)
        {
            int segmentId = -1;
            if (spawnRelativeToAgentId == ThingId.Anything)
            {
                if (FindDefaultSpawnLocation(agentStartLocation, out Location agentLocation))
                {
                    segmentId = RegionContaining(agentLocation).Segment.Id;
                }
            }
            else
            {
                var agentLocation = agents.AgentLocation(spawnRelativeToAgentId);
                if (agentLocation != Location.Anywhere)
                {
                    segmentId = RegionContaining(agentLocation).Segment.Id;
                }
            }
            return FindMapEdgeSpawnLocations(count, segmentId);
        }
        bool FindDefaultSpawnLocation(out Location spawnLocation)
        {
            return FindDefaultSpawnLocation(DefaultSpawnStartPoint(), out spawnLocation);
        }

        /// <summary>
        /// Prefers an unoccupied spot and falls back to an occupied acceptable one, searching the
        /// whole map from startPoint.
        /// </summary>
        bool FindDefaultSpawnLocation(Location startPoint, out Location spawnLocation)
        {
            return FindSpawnLocation(startPoint, Size.Width, Size.Height, IsGoodSpawnLocation, out spawnLocation) || FindSpawnLocation(startPoint, Size.Width, Size.Height, IsAcceptableSpawnLocation, out spawnLocation);
        }

        /// <summary>
        /// Centre of the map on its surface. Example: 64 by 48 gives (32, 24, height map entry).
        /// </summary>
        Location DefaultSpawnStartPoint()
        {
            int x = Size.Width / 2, y = Size.Height / 2;
            return new Location(x, y, heightMap[x + (y * Size.Width)]);
        }

        /// <summary>
        /// Builds a one-location job volume and proxy for the agent's tribe and the inventory tool,
        /// so inventory actions reach the same listeners as designated jobs.
        /// </summary>
        void ActionInventoryJobProxyListeners(UserToolId inventoryTool, ThingId agentId, Location pickupLocation)
        {
            if (pickupLocation.IsValid)
            {
                var jobGroup = new JobGroup(agents.AgentById(agentId).TribeId, inventoryTool);
                var jobVolume = new JobVolume(jobGroup, pickupLocation);
                var jobProxy = new JobProxy(jobGroup);
                var locatedJob = new LocatedJobProxy(pickupLocation, jobProxy);
                ActionJobProxyListeners(jobVolume, new List<LocatedJobProxy>() { locatedJob });
            }
        }

        /// <summary>
        /// Looks up the tribe's listener for the volume's tool and building, with mining tools
        /// grouped under Mine. The listener is called with the new proxies, and removed when it
        /// returns true. The tribe entry is dropped once it is empty.
        /// </summary>
        void ActionJobProxyListeners(JobVolume workVolume, List<LocatedJobProxy> addedProxies)
        {

            if (jobProxyListeners.TryGetValue(workVolume.TribeId, out Dictionary<ToolBuilding, Func<List<LocatedJobProxy>, bool>> locatedJobSucceededListeners))
            {
                Func<List<LocatedJobProxy>, bool> action;
                ToolBuilding proxyType = new ToolBuilding(workVolume.ToolId, workVolume.Building);
                if (workVolume.ToolId.IsMiningTool())
                {
                    // for mining, forest, stones and clay are all grouped under mining type.
                    proxyType = new ToolBuilding(UserToolId.Mine, proxyType.Building);
                    locatedJobSucceededListeners.TryGetValue(proxyType, out action);
                }
                else
                {
                    locatedJobSucceededListeners.TryGetValue(proxyType, out action);
                }
                if (action != null && action(addedProxies))
                {
                    locatedJobSucceededListeners.Remove(proxyType);
                    if (locatedJobSucceededListeners.Count == 0)
                    {
                        jobProxyListeners.Remove(workVolume.TribeId);
                    }
                }
            }
        }

        /// <summary>
        /// Only proxies whose tool reports them accessible get a job and go into the queue. The
        /// rest wait until DoTransactions passes merged segments to
        /// AllowAccessToInaccessibleProxies.
        /// </summary>
        void CreateJobsForAccessibleProxies(JobVolume workVolume, List<LocatedJobProxy> addedProxies)
        {
            foreach (var locatedProxy in addedProxies)
            {
                if (Tools.Tool.Tools[(int)locatedProxy.Proxy.JobGroup.ToolId].IsAccessible(locatedProxy.Location, this))
                {
                    locatedProxy.Proxy.CreateJob(locatedProxy.Location, this);
                    jobProvider.Enqueue(locatedProxy.Proxy);
                }
            }
        }

        /// <summary>
        /// Scans every column from the top down and records the first location that is not exactly
        /// Floored or that holds water. A column with no such location keeps its earlier value,
        /// which is zero right after allocation.
        /// </summary>
        void GenerateHeightMap()
        {
            for (int y = 0; y < Size.Height; y++)
            {
                for (int x = 0; x < Size.Width; x++)
                {
                    for (int z = Size.Depth - 1; z >= 0; z--)
                    {
                        Location location = new Location(x, y, z);
                        var solidFlags = TerrainFlagsAt(location);

                        if (solidFlags != TerrainFlags.Floored || water.AmountAt(location) > 0)
                        {
                            heightMap[x + y * Size.Width] = (byte)z;
                            if (z > highestPoint)
                            {
                                highestPoint = z;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// XOR of ten component checksums. The tick random value is stored in ChecksumComponents
        /// but left out of the combined value.
        /// </summary>
        ulong CalculateChecksum()
        {
            var landChecksum = land.Checksum;
            var floraChecksum = flora.Checksum;
            var faunaChecksum = fauna.Checksum;
            var transportChecksum = transport.Checksum;
            var itemChecksum = items.Checksum;
            var buildingChecksum = buildings.Checksum;
            var agentChecksum = agents.CalculateChecksum(Size);
            var jobChecksum = jobProvider.CalculateChecksum(Size);
            var timeChecksum = time.Checksum();
            var waterChecksum = water.Checksum;
            ChecksumComponents[(int)SimulationComponent.Land] = landChecksum;
            ChecksumComponents[(int)SimulationComponent.Flora] = floraChecksum;
            ChecksumComponents[(int)SimulationComponent.Fauna] = faunaChecksum;
            ChecksumComponents[(int)SimulationComponent.Transport] = transportChecksum;
            ChecksumComponents[(int)SimulationComponent.Item] = itemChecksum;
            ChecksumComponents[(int)SimulationComponent.Building] = buildingChecksum;
            ChecksumComponents[(int)SimulationComponent.Agent] = agentChecksum;
            ChecksumComponents[(int)SimulationComponent.Job] = jobChecksum;
            ChecksumComponents[(int)SimulationComponent.Time] = timeChecksum;
            ChecksumComponents[(int)SimulationComponent.Water] = waterChecksum;
            // Stored so the tick random value can still be compared per component.
            ChecksumComponents[(int)SimulationComponent.TickRandom] = (ulong)RandomForTick;
            return landChecksum ^ floraChecksum ^ faunaChecksum ^ transportChecksum ^ itemChecksum ^ buildingChecksum ^ agentChecksum ^ jobChecksum ^ timeChecksum ^ waterChecksum;
        }

        /// <summary>
        /// Drives the world to a settled state with sound muted. Transactions are drained,
        /// conversations ended, completed jobs resolved, in-progress jobs turned back into proxies,
        /// and cancelled or unproxied jobs cleared. Animals then settle and transactions are
        /// drained again, and the audio and the conversation length setting are put back.
        /// </summary>
        void CeaseTransitoryProcesses()
        {
            var oldUseFixedSoundLength = useFixedConversationSoundLength;
            var oldAudio = audio;
            // The null player keeps every sound from playing while ceasing, and the zero fixed
            // length lets conversations end immediately.
            audio = new NullDwergheimAudioPlayer();
            useFixedConversationSoundLength = true;
            fixedConversationSoundLength = FixedPoint.Zero;
            // Transactions can queue further transactions, so this loops until every queue checked
            // by AreAnyTransactions is empty.
            while (AreAnyTransactions())
            {
                DoTransactions();
            }
            agents.ConcludeConversations(this);
            agents.RemoveCompletedJobs(this);
            jobProvider.ResolveCompletedJobs(this);
            jobProvider.RecreateAllJobsInProgress(this);
            agents.CancelNonProxiedJobs(this);
            agents.RemoveCancelledJobs(this);
            fauna.CeaseTransitoryProcesses(this);
            // A second drain is needed because ending jobs and settling animals queue new
            // transactions.
            while (AreAnyTransactions())
            {
                DoTransactions();
            }
            items.CeaseTransitoryProcesses();
            buildings.CeaseTransitoryProcesses();

            useFixedConversationSoundLength = oldUseFixedSoundLength;
            // The fixed length is reset to the dedicated-server constant, and the flag and the
            // audio player are restored to their earlier values.
            fixedConversationSoundLength = ConversationSoundLengthInDedicatedServerGame;
            audio = oldAudio;
        }

        /// <summary>
        /// Only these six queues are checked.
        /// </summary>
        bool AreAnyTransactions()
        {
            return agents.HasTransactions ||
                buildings.HasTransactions ||
                flora.HasTransactions ||
                fauna.HasTransactions ||
                items.HasTransactions ||
                land.HasTransactions;
        }

        /// <summary>
        /// Starts ambient audio for the current time of day and season.
        /// </summary>
        void PlayStartingAudio()
        {
            Season season = time.DateTime.Date.Season;
            TimeOfDay timeOfDayStart = time.DateTime.GetTimeOfDay();
            audio.PlayStartingAudio(timeOfDayStart, season);
        }

        /// <summary>
        /// Advances the clock and tells audio about time-of-day, day and season changes. It also
        /// reports progress through the current day or night as percentages, with the phase not
        /// under way reported as 100.
        /// </summary>
        void UpdateTime(FixedPoint deltaSeconds)
        {
            var timeOfDayStart = time.DateTime.GetTimeOfDay();
            var seasonStart = time.DateTime.Date.Season;
            var dayStart = time.DateTime.Date.Day;

            time.Update(deltaSeconds);

            var seasonEnd = time.DateTime.Date.Season;
            var timeOfDayEnd = time.DateTime.GetTimeOfDay();
            var dayEnd = time.DateTime.Date.Day;
            FixedPoint t = time.DateTime.Time;
            float dayProportion = 100f;
            float nightProportion = 100f;
            if (t < DwergDateTime.DaylightDuration)
            {
                // Example: halfway through daylight gives dayProportion 50 and nightProportion
                // 100. A quarter of the way through the night gives dayProportion 100 and
                // nightProportion 25.
                dayProportion = (t / DwergDateTime.DaylightDuration).FloatValue * 100;
            }
            else
            {
                nightProportion = ((t - DwergDateTime.DaylightDuration) / DwergDateTime.NightDuration).FloatValue * 100;
            }
            audio.UpdateForTime(new DwergheimAudioTimeUpdate(timeOfDayStart, timeOfDayEnd, dayStart != dayEnd, seasonStart, seasonEnd, dayProportion, nightProportion));
        }
    }
}
