/*
 * Models one simulated dwarf. It holds characteristics, skills, needs, knowledge, preferences,
 * relationships, items, mood, health and a life story, and advances them once per tick through
 * Update. Update handles three cases: falling, drowning, or a normal tick that refreshes every
 * subsystem, scans for hostiles and then runs or searches for a job. Most world changes are queued
 * as transactions whose callbacks later move the agent or apply damage, so Location and health
 * change only when the world applies them. Eating, learning, socialising, fighting and finishing
 * work all adjust mood, and story events usually use the measured mood change as their
 * significance. State and the AgentState constructor save and restore all of this, and DoPostSpawn
 * and the relationship methods relink other actors once every agent exists.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Simulation.Combat;
using Fentato.Dwergheim.Simulation.Conversations;
using Fentato.Dwergheim.Simulation.Conversations.Statements;
using Fentato.Dwergheim.Simulation.Entities.Agents.Personalities;
using Fentato.Dwergheim.Simulation.Entities.Agents.Stories;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.Dwergheim.Simulation.Jobs;
using Fentato.Dwergheim.Simulation.Jobs.JobFactories;
using Fentato.Dwergheim.Simulation.Tools;
using Fentato.Dwergheim.Simulation.Tribalism;
using Fentato.Dwergheim.Simulation.Transactions;
using Fentato.Dwergheim.Simulation.Transactions.AgentTransactions;
using Fentato.MathExtensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Bonds = Fentato.Dwergheim.Simulation.Entities.Fauna.Bonds;

namespace Fentato.Dwergheim.Simulation.Entities.Agents
{
    internal partial class Agent : Entity, IEquatable<Agent>, Acting
    {
        /// <summary>
        /// Health baseline that CalculateMaxHealth adds to the characteristic bonus.
        /// </summary>
        internal static readonly FixedPoint BaseHealth = Values.HalfMax;

        /// <summary>
        /// One unseeded System.Random shared by all agents and used only for voice volume and
        /// pitch. Those values therefore differ between runs and do not come from the world's
        /// per-tick random.
        /// </summary>
        private static readonly Random gameInvariantRandom = new Random();
        /// <summary>
        /// Seconds an agent must go without walking animation before UpdateIdle starts an idle
        /// animation.
        /// </summary>
        private static readonly FixedPoint IdleAfter = FixedPoint.FromInt(15);
        /// <summary>
        /// Per-frame durations in seconds for the default idle animation. They sum to 0.75, so each
        /// idle animation lasts three quarters of a second before a new 15 second wait begins.
        /// </summary>
        private static readonly FixedPoint[] IdleAnimationTiming = new FixedPoint[]
        {
            FixedPoint.FromFloat(0.1f),
            FixedPoint.FromFloat(0.2f),
            FixedPoint.FromFloat(0.15f),
            FixedPoint.FromFloat(0.3f),
        };
        /// <summary>
        /// Per-frame durations for the longer idle animation used by the AgentDwarfRightDownIdle
        /// pose. There are six frames summing to 1.05 seconds, so the idle start tile needs five
        /// consecutive tiles after it.
        /// </summary>
        private static readonly FixedPoint[] LongIdleAnimationTiming = new FixedPoint[]
        {
            FixedPoint.FromFloat(0.05f),
            FixedPoint.FromFloat(0.1f),
            FixedPoint.FromFloat(0.15f),
            FixedPoint.FromFloat(0.2f),
            FixedPoint.FromFloat(0.25f),
            FixedPoint.FromFloat(0.3f),
        };
        /// <summary>
        /// Health lost per second while standing in liquid. Update multiplies it by deltaSeconds,
        /// so a 0.5 second tick costs 7.5.
        /// </summary>
        private static readonly FixedPoint DrowningDamageRate = FixedPoint.FromInt(15);
        /// <summary>
        /// Scales how much the severity of a blow adds to the kill-or-injure weighting in
        /// AdjustMoodForCausingInjury.
        /// </summary>
        private static readonly FixedPoint InflictInjuryMoodFactor = FixedPoint.FromFloat(0.3f);
        /// <summary>
        /// Story significance per point of damage taken, applied negatively in TakeDamage: 100
        /// damage records -0.2.
        /// </summary>
        private static readonly FixedPoint SufferInjuryMoodFactor = FixedPoint.FromFloat(0.002f);
        /// <summary>
        /// Weight of this agent's attitude toward the target's kind when it judges an injury it
        /// caused.
        /// </summary>
        private static readonly FixedPoint InflictInjuryPreferenceMoodFactor = FixedPoint.FromFloat(0.1f);
        /// <summary>
        /// Weight of the gap between a fixed characteristic level and this agent's Empathy. Both
        /// melee injuries and butchering use it.
        /// </summary>
        private static readonly FixedPoint InflictInjuryEmpathyMoodFactor = FixedPoint.FromFloat(0.1f);
        /// <summary>
        /// Weight of the attitude toward a butchered creature in AffectForButchering, twice the
        /// melee preference weight.
        /// </summary>
        private static readonly FixedPoint ButcherPreferenceMoodFactor = FixedPoint.FromFloat(0.2f);

        /// <summary>
        /// Display titles indexed by the value HighestBit returns for the responsibility flags.
        /// Index 0 is also used when the result is negative, so every bit the flags can carry needs
        /// an entry here or Title throws.
        /// </summary>
        internal static readonly string[] Titles = new string[]
        {
            "Peasant",
            "Builder",
            "Miner",
            "Forester",
            "Farmer",
            "Hauler",
            "Crafter",
            "Stoker",
            "Butcher"
        };

        /// <summary>
        /// Scale for characteristic, skill and relationship values. Dividing by 90 turns a value
        /// into a ratio, so a value of 90 contributes a factor of one and 45 halves a result.
        /// </summary>
        internal const int RateDenominator = 90;

        /// <summary>
        /// Identity kept across save and load. Relationships, bonds and the present-agent list
        /// match agents by this string rather than by reference or Id.
        /// </summary>
        internal readonly string UniqueId;

        /// <summary>
        /// Keyed by characteristic id. Reads go through CharacteristicValue, which lowers values
        /// for injuries, while CalculateMaxHealth reads the unadjusted values.
        /// </summary>
        private readonly Dictionary<ThingId, Characteristic> characteristics = new Dictionary<ThingId, Characteristic>();
        /// <summary>
        /// Keyed by skill id. The skill getters index it directly, so a missing skill throws; that
        /// is why the loading constructor fills in every id from Skill.Skills.
        /// </summary>
        private readonly Dictionary<ThingId, Skill> skills = new Dictionary<ThingId, Skill>();
        /// <summary>
        /// Filled by the constructors: the seven fixed needs for a new agent, or whichever needs
        /// the save lists.
        /// </summary>
        private readonly Dictionary<ThingId, Need> needs = new Dictionary<ThingId, Need>();
        /// <summary>
        /// Carried items in the order they were given. ItemThatCan and the weapon lookups return
        /// the first match, so this order decides which tool is credited in stories and learning.
        /// </summary>
        private readonly List<Item> items = new List<Item>();
        /// <summary>
        /// An entry can hold a null Agent after loading until UpdateRelationships resolves it by
        /// unique id.
        /// </summary>
        private readonly List<Relationship> relationships = new List<Relationship>();
        private readonly Dictionary<ThingId, Knowledge> knowledge = new Dictionary<ThingId, Knowledge>();
        private readonly Dictionary<ThingId, Preference> preferences = new Dictionary<ThingId, Preference>();
        /// <summary>
        /// Clamps its own value (see ImproveMood and LowerMood), so callers that need the real
        /// change read MoodValue before and after adjusting it.
        /// </summary>
        private readonly Mood mood;
        /// <summary>
        /// Holds the current value, a maximum supplied by CalculateMaxHealth, and the skeleton
        /// whose injuries lower characteristics.
        /// </summary>
        private readonly Health health;
        /// <summary>
        /// Live bonds in which this agent is the bonder. State saves them and MakeBondsFromState
        /// rebuilds them.
        /// </summary>
        private readonly List<Bonds.Bond> bonderBonds = new List<Bonds.Bond>();
        /// <summary>
        /// Saved bonds whose other actor has not been found yet. MakeBondsFromState removes the
        /// entries it resolves, and State saves the rest again unchanged.
        /// </summary>
        private readonly HashSet<BondState> bonderStates = new HashSet<BondState>();
        /// <summary>
        /// Covers a 15 by 15 area and is given Examine as its callback. UpdateAwareness only drives
        /// it while the current job is below priority 176.
        /// </summary>
        private readonly VicinityAwareness awareness;

        internal readonly Personality Personality;
        /// <summary>
        /// Starts as NullStory. It becomes a real Story when the agent first joins a tribe or when
        /// CreateStory loads a saved one.
        /// </summary>
        private Storytelling story;
        /// <summary>
        /// The job being performed. Null means UpdateJob will search for one on this agent's turn.
        /// </summary>
        private Workable job;
        /// <summary>
        /// Bit flags of assigned responsibilities. They decide Title, which tools may be equipped
        /// and which equipment DropUnneededEquipment discards.
        /// </summary>
        private ResponsibilityFlags responsibilities;
        /// <summary>
        /// Seconds spent without walking since the last idle animation. It is parked at
        /// FixedPoint.MinValue while an idle animation plays, so the wait cannot trigger again
        /// mid-animation.
        /// </summary>
        private FixedPoint idleDelayTimer;
        /// <summary>
        /// Seconds into the current walking or idle animation. Zero means none is running, and
        /// MinPositive marks one that starts on the next tick.
        /// </summary>
        private FixedPoint animationTimer;
        /// <summary>
        /// Water level seen at the previous job search. SelfPreservationJob reacts only when the
        /// level rises above it.
        /// </summary>
        private byte previousWaterDepth;
        /// <summary>
        /// Records that the agent was asleep when its need jobs were cancelled. It is saved so
        /// DoPostSpawn can restart sleep after loading.
        /// </summary>
        private bool wasSleeping;
        /// <summary>
        /// True after a search found no job. Further searches then happen only on this agent's
        /// staggered tick.
        /// </summary>
        private bool isDelayingJobSearch;

        /// <summary>
        /// Awareness callback. If a hostile stands at the examined location, the agent attacks it
        /// with melee at priority 176 when it has an equipped weapon, or starts a brawl at priority
        /// 177 otherwise.
        /// </summary>
        private void Examine(Location location, ActivityInteractable world)
        {
            Acting acting = world.HostileToActorAt(location, this);
            if (acting != null)
            {
                if (HasItemThatCan(ItemFlags.Weapon | ItemFlags.Equipped))
                {
                    Log.Debug("Awareness: " + FirstName + " attacking " + acting.Name, 1);
                    world.AddJobFor(this, UserToolId.Melee, location, 176);
                }
                else
                {
                    // The brawl job targets the agent's own Location, not the examined one, and
                    // sits one priority above armed melee.
                    world.AddJobFor(this, UserToolId.Brawl, Location, 177);
                }
            }
        }

        /// <summary>
        /// Skips the scan at priority 176 and above. Examine and SignalUnderMeleeAttack both add
        /// jobs at 176 or 177, so a fighting agent does not queue new attack jobs every tick.
        /// </summary>
        private void UpdateAwareness(AgentInteractable world)
        {
            if (job == null || job.Priority < 176)
            {
                awareness.Update(Location, world);
            }
        }

        /// <summary>
        /// Throws if the characteristic id is not in the dictionary.
        /// </summary>
        public void ImproveCharacteristic(ThingId characteristic, FixedPoint gain, ThingId reason)
        {
            characteristics[characteristic].Improve(gain, reason);
        }

        internal void ImproveSkillCharacteristics(ThingId skillId, FixedPoint gain)
        {
            SkillInfluences.Improve(this, skillId, gain);
        }

        private void UpdateCharacteristics(FixedPoint deltaSeconds)
        {
            foreach (Characteristic characteristic in characteristics.Values)
            {
                characteristic.Update(deltaSeconds);
            }
        }

        /// <summary>
        /// Returns a conversation activity in which the performer asks this agent to jog. The
        /// request targets this agent's current Location and carries the performer's own job
        /// priority.
        /// </summary>
        public Activity DirectedToMoveAway(Location adjacentTo, ActivityInteractable world)
        {
            return new StartConversation(() => this, (performer) => new List<Statement>()
            {
                new Request(performer, this, UserToolId.Jog, Location, performer.JobPriority)
            });
        }

        /// <summary>
        /// Returns the id of the best-known subject if it is above Knowledge.Poor, otherwise
        /// ThingId.Invalid.
        /// </summary>
        internal ThingId StartConversationTopic()
        {
            Knowledge knowledge = HighestKnowledge();
            return knowledge == null ? ThingId.Invalid : knowledge.Id;
        }

        /// <summary>
        /// Starts a chat only when the social need is above Normal, the agent is not hauling or
        /// duelling, and the agent is not already conversing.
        /// </summary>
        private void StartIdleConversation(AgentInteractable world)
        {
            if (SocialNeed > Need.Normal &&
                job?.JobIndicator != JobIndicatorId.Haulage &&
                job?.JobIndicator != JobIndicatorId.Duel &&
                !world.IsConversing(this))
            {
                // Picks the first awake, non-duelling agent in the region whose relationship is
                // above Disrespect. RelationshipWith creates an entry for each candidate it checks
                // that had none, so this scan also introduces agents to each other.
                Agent other = world.AgentsInRegionAt(Location)
                                   .Where(a => a != this && a.IsSleeping == false && ! a.IsFighting)
                                   .FirstOrDefault(a => RelationshipWith(a).Value > Relationship.Disrespect);
                if (other != null)
                {
                    ConverseWithAgent transaction = new ConverseWithAgent(new Conversation(new List<Agent>() { this, other }), this, other);
                    // The empty callback means nothing here reacts to whether the conversation
                    // transaction succeeded.
                    world.AddAgentTransaction(transaction, (didSucceed) => { });
                }
            }
        }

        /// <summary>
        /// Maps the current health through response curve 14 of the shared Values table.
        /// </summary>
        internal FixedPoint WillToLive
        {
            get
            {
                return Values.RelationCurves[14](Health);
            }
        }

        internal string TribeId { get; private set; }

        internal Gender Gender { get; }

        internal bool IsLeader { get; set; }

        internal DwergDateTime LastConversationTime { get; set; }

        /// <summary>
        /// The explicit Acting members forward to this class's own properties, so other actors see
        /// the same values.
        /// </summary>
        ThingId Acting.Id
        {
            get
            {
                return Id;
            }
        }

        string Acting.UniqueId
        {
            get
            {
                return UniqueId;
            }
        }

        Location Acting.Location
        {
            get
            {
                return Location;
            }
        }

        string Acting.TribeId
        {
            get
            {
                return TribeId;
            }
        }

        string Acting.Name
        {
            get
            {
                return Name;
            }
        }

        Gender Acting.Gender
        {
            get
            {
                return Gender;
            }
        }

        /// <summary>
        /// Injury-adjusted strength plus speed, minus the weight carried. It goes negative once the
        /// load exceeds both.
        /// </summary>
        public FixedPoint CarryCapacity
        {
            get
            {
                return CharacteristicValue(ThingId.Strength) + CharacteristicValue(ThingId.Speed) - Encumbrance();
            }
        }

        public Tribal Tribe { get; set; }

        internal FixedPoint MoodValue
        {
            get
            {
                return mood.Value;
            }
        }

        public FixedPoint Health
        {
            get
            {
                return health.Value;
            }
        }

        public FixedPoint MaxHealth
        {
            get
            {
                return health.Max;
            }
        }

        internal float VoicePitch { get; }

        internal float VoiceVolume { get; }

        /// <summary>
        /// Uses the highest set responsibility bit as the index into Titles. Math.Max turns any
        /// negative result into index 0, "Peasant".
        /// </summary>
        internal string Title
        {
            get
            {
                int titlePosition = Math.Max(0, ((uint)responsibilities).HighestBit()); // so not unassigned
                return Titles[titlePosition];
            }
        }

        /// <summary>
        /// Alive means health strictly above zero.
        /// </summary>
        public bool IsAlive
        {
            get
            {
                return Health > FixedPoint.Zero;
            }
        }

        /// <summary>
        /// Set by Sleep and cleared only by Wake.
        /// </summary>
        public bool IsSleeping { get; private set; }

        /// <summary>
        /// Duelling means the current job carries the Duel indicator. StartIdleConversation uses
        /// this to pass over agents in duels.
        /// </summary>
        private bool IsFighting
        {
            get
            {
                return job?.JobIndicator == JobIndicatorId.Duel;
            }
        }

        /// <summary>
        /// The need getters index the dictionary directly, so a loaded agent whose save lacked one
        /// of these needs throws here.
        /// </summary>
        internal FixedPoint Hunger
        {
            get
            {
                return needs[ThingId.NeedHunger].Value;
            }
        }

        internal FixedPoint Thirst
        {
            get
            {
                return needs[ThingId.NeedThirst].Value;
            }
        }

        internal FixedPoint SocialNeed
        {
            get
            {
                return needs[ThingId.NeedSocialising].Value;
            }
        }

        public FixedPoint SleepNeed
        {
            get
            {
                return needs[ThingId.NeedSleeping].Value;
            }
        }

        /// <summary>
        /// Subtracts the skeleton's injury modifier but never drops below one and never rises above
        /// the uninjured value. Example: value 40 and modifier 50 give max(1, -10) = 1, so the
        /// result is 1. A modifier of -5 gives min(40, 45) = 40, so injuries cannot raise a
        /// characteristic.
        /// </summary>
        internal FixedPoint CharacteristicValue(ThingId characteristic)
        {
            return FixedPoint.Min(characteristics[characteristic].Value,
                                  FixedPoint.Max(FixedPoint.One, characteristics[characteristic].Value - health.Skeleton.InjuryModifier(characteristic)));
        }

        public FixedPoint Strength
        {
            get
            {
                return CharacteristicValue(ThingId.Strength);
            }
        }

        /// <summary>
        /// Weight beyond Strength is subtracted from speed, at most down to zero. Example: speed
        /// 30, strength 20 and load 35 give an overburden of 15 and a speed of 15; a load of 100 is
        /// clamped to 30 and gives 0.
        /// </summary>
        public FixedPoint Speed
        {
            get
            {
                FixedPoint fullSpeed = CharacteristicValue(ThingId.Speed);
                FixedPoint overBurden = FixedPoint.Clamp(Encumbrance() - Strength, FixedPoint.Zero, fullSpeed);
                return fullSpeed - overBurden;
            }
        }

        /// <summary>
        /// Same overburden rule as Speed, applied to agility.
        /// </summary>
        public FixedPoint Agility
        {
            get
            {
                FixedPoint fullAgility = CharacteristicValue(ThingId.Agility);
                FixedPoint overBurden = FixedPoint.Clamp(Encumbrance() - Strength, FixedPoint.Zero, fullAgility);
                return fullAgility - overBurden;
            }
        }

        internal FixedPoint Dexterity
        {
            get
            {
                return CharacteristicValue(ThingId.Dexterity);
            }
        }

        internal FixedPoint Reflexes
        {
            get
            {
                return CharacteristicValue(ThingId.Reflexes);
            }
        }

        internal FixedPoint Endurance
        {
            get
            {
                return CharacteristicValue(ThingId.Endurance);
            }
        }

        internal FixedPoint Constitution
        {
            get
            {
                return CharacteristicValue(ThingId.Constitution);
            }
        }

        internal FixedPoint Symmetry
        {
            get
            {
                return CharacteristicValue(ThingId.Symmetry);
            }
        }

        internal FixedPoint Sight
        {
            get
            {
                return CharacteristicValue(ThingId.Sight);
            }
        }

        internal FixedPoint Hearing
        {
            get
            {
                return CharacteristicValue(ThingId.Hearing);
            }
        }

        internal FixedPoint Touch
        {
            get
            {
                return CharacteristicValue(ThingId.Touch);
            }
        }

        internal FixedPoint Smell
        {
            get
            {
                return CharacteristicValue(ThingId.Smell);
            }
        }

        internal FixedPoint Taste
        {
            get
            {
                return CharacteristicValue(ThingId.Taste);
            }
        }

        internal FixedPoint Alertness
        {
            get
            {
                return CharacteristicValue(ThingId.Alertness);
            }
        }

        internal FixedPoint Perception
        {
            get
            {
                return CharacteristicValue(ThingId.Perception);
            }
        }

        internal FixedPoint Determination
        {
            get
            {
                return CharacteristicValue(ThingId.Determination);
            }
        }

        internal FixedPoint Aptitude
        {
            get
            {
                return CharacteristicValue(ThingId.Aptitude);
            }
        }

        internal FixedPoint Logic
        {
            get
            {
                return CharacteristicValue(ThingId.Logic);
            }
        }

        internal FixedPoint Intelligence
        {
            get
            {
                return CharacteristicValue(ThingId.Intelligence);
            }
        }

        internal FixedPoint Visualisation
        {
            get
            {
                return CharacteristicValue(ThingId.Visualisation);
            }
        }

        internal FixedPoint Wisdom
        {
            get
            {
                return CharacteristicValue(ThingId.Wisdom);
            }
        }

        internal FixedPoint Charisma
        {
            get
            {
                return CharacteristicValue(ThingId.Charisma);
            }
        }

        internal FixedPoint Empathy
        {
            get
            {
                return CharacteristicValue(ThingId.Empathy);
            }
        }

        internal FixedPoint Understanding
        {
            get
            {
                return CharacteristicValue(ThingId.Understanding);
            }
        }

        internal FixedPoint Aesthetics
        {
            get
            {
                return CharacteristicValue(ThingId.Aesthetics);
            }
        }

        /// <summary>
        /// Skills are returned as learned. Unlike characteristics, they carry no injury penalty.
        /// </summary>
        internal FixedPoint SkillValue(ThingId skill)
        {
            return skills[skill].Value;
        }

        internal FixedPoint Socialising
        {
            get
            {
                return skills[ThingId.SkillSocialising].Value;
            }
        }

        internal FixedPoint Medicine
        {
            get
            {
                return skills[ThingId.SkillMedicine].Value;
            }
        }

        internal FixedPoint Science
        {
            get
            {
                return skills[ThingId.SkillScience].Value;
            }
        }

        internal FixedPoint Artistry
        {
            get
            {
                return skills[ThingId.SkillArtistry].Value;
            }
        }

        internal FixedPoint Crafting
        {
            get
            {
                return skills[ThingId.SkillCrafting].Value;
            }
        }

        internal FixedPoint Mechanics
        {
            get
            {
                return skills[ThingId.SkillMechanics].Value;
            }
        }

        internal FixedPoint Building
        {
            get
            {
                return skills[ThingId.SkillBuilding].Value;
            }
        }

        internal FixedPoint Mining
        {
            get
            {
                return skills[ThingId.SkillMining].Value;
            }
        }

        internal FixedPoint Forestry
        {
            get
            {
                return skills[ThingId.SkillForestry].Value;
            }
        }

        internal FixedPoint Farming
        {
            get
            {
                return skills[ThingId.SkillFarming].Value;
            }
        }

        internal FixedPoint AnimalHandling
        {
            get
            {
                return skills[ThingId.SkillAnimalHandling].Value;
            }
        }

        internal FixedPoint Butchering
        {
            get
            {
                return skills[ThingId.SkillButchering].Value;
            }
        }

        internal FixedPoint Cooking
        {
            get
            {
                return skills[ThingId.SkillCooking].Value;
            }
        }

        internal FixedPoint Brewing
        {
            get
            {
                return skills[ThingId.SkillBrewing].Value;
            }
        }

        internal FixedPoint Melee
        {
            get
            {
                return skills[ThingId.SkillMelee].Value;
            }
        }

        internal FixedPoint Archery
        {
            get
            {
                return skills[ThingId.SkillArchery].Value;
            }
        }

        internal FixedPoint Musicianship
        {
            get
            {
                return skills[ThingId.SkillMusicianship].Value;
            }
        }

        /// <summary>
        /// Exposes the live list read-only. Changes go through Give, Remove and EquipItem.
        /// </summary>
        public IReadOnlyList<Item> Items
        {
            get
            {
                return items;
            }
        }

        /// <summary>
        /// Checks carried items whether equipped or not, and prefers a pick over an axe. Anything
        /// else falls back to the sword sound.
        /// </summary>
        public string AttackSound
        {
            get
            {
                if (HasItemThatCan(ItemFlags.Pick))
                {
                    return "InGame/SFX/dwergStrikePicks";
                }
                else if (HasItemThatCan(ItemFlags.Axe))
                {
                    return "InGame/SFX/dwergStrikeAxe";
                }
                else
                {
                    return "InGame/SFX/dwergStrikeSword";
                }
            }
        }

        public JobIndicatorId JobIndicatorId
        {
            get
            {
                if (job == null)
                {
                    return JobIndicatorId.None;
                }
                return job.JobIndicator;
            }
        }

        /// <summary>
        /// Builds a new indicator on each call, with an empty name when the agent has no job.
        /// </summary>
        public JobIndicator JobIndicator
        {
            get
            {
                if (job == null)
                {
                    return new JobIndicator(JobIndicatorId.None, "");
                }
                return new JobIndicator(job.JobIndicator, job.Name);
            }
        }

        /// <summary>
        /// Zero when idle. IdleJob compares this across agents, and DirectedToMoveAway passes it on
        /// as the request priority.
        /// </summary>
        public int JobPriority
        {
            get
            {
                return job?.Priority ?? 0;
            }
        }

        /// <summary>
        /// Creates a new agent with all seven needs at Need.Normal by delegating to the fuller
        /// constructor.
        /// </summary>
        internal Agent(ThingId id, string tribeId, string name, Gender gender, Location location, Tile tile, Dictionary<ThingId, Characteristic> characteristics, Dictionary<ThingId, Skill> skills, Dictionary<ThingId, Preference> preferences, Dictionary<ThingId, Knowledge> knowledge, Personality personality)
            : this(id, tribeId, name, gender, location, tile, characteristics, skills, preferences, knowledge, personality,
                  new Dictionary<ThingId, FixedPoint>
                  {
                      { ThingId.NeedRelaxation, Need.Normal },
                      { ThingId.NeedThirst, Need.Normal },
                      { ThingId.NeedHunger, Need.Normal },
                      { ThingId.NeedSleeping, Need.Normal },
                      { ThingId.NeedClothing, Need.Normal },
                      { ThingId.NeedSocialising, Need.Normal },
                      { ThingId.NeedPlaying, Need.Normal }
                  })
        {
        }

        /// <summary>
        /// needValues must contain all seven need ids, or the dictionary indexer throws. The passed
        /// dictionaries are stored by reference and replace the empty field initialisers, so later
        /// changes through either reference affect this agent.
        /// </summary>
        internal Agent(ThingId id, string tribeId, string name, Gender gender, Location location, Tile tile, Dictionary<ThingId, Characteristic> characteristics, Dictionary<ThingId, Skill> skills, Dictionary<ThingId, Preference> preferences, Dictionary<ThingId, Knowledge> knowledge, Personality personality, Dictionary<ThingId, FixedPoint> needValues)
            : base(id, name, location, tile)
        {
            // Each new agent gets a fresh GUID as its persistent identity.
            UniqueId = Guid.NewGuid().ToString();
            TribeId = tribeId;
            Gender = gender;
            this.characteristics = characteristics;
            this.skills = skills;
            this.preferences = preferences;
            this.knowledge = knowledge;
            Personality = personality;
            AnimatedTile = tile;
            mood = new Mood(Mood.Normal);
            story = new NullStory();
            needs.Add(ThingId.NeedRelaxation, new Need(ThingId.NeedRelaxation, needValues[ThingId.NeedRelaxation]));
            needs.Add(ThingId.NeedThirst, new Need(ThingId.NeedThirst, needValues[ThingId.NeedThirst]));
            needs.Add(ThingId.NeedHunger, new Need(ThingId.NeedHunger, needValues[ThingId.NeedHunger]));
            // Sleeping gets the SleepNeed subclass; every other need uses the base Need.
            needs.Add(ThingId.NeedSleeping, new SleepNeed(needValues[ThingId.NeedSleeping]));
            needs.Add(ThingId.NeedClothing, new Need(ThingId.NeedClothing, needValues[ThingId.NeedClothing]));
            needs.Add(ThingId.NeedSocialising, new Need(ThingId.NeedSocialising, needValues[ThingId.NeedSocialising]));
            needs.Add(ThingId.NeedPlaying, new Need(ThingId.NeedPlaying, needValues[ThingId.NeedPlaying]));
            // Health is given the CalculateMaxHealth method itself rather than a computed value.
            health = new Health(CalculateMaxHealth);
            VoiceVolume = (float)gameInvariantRandom.Next(0.15, 1.0);
            VoicePitch = (float)gameInvariantRandom.Next(0.9, 1.6);
            // A 15 by 15 scan area, with Examine as the callback for what it finds.
            awareness = new VicinityAwareness(15, 15, Examine);
        }

        internal Tile AnimatedTile { get; private set; }

        /// <summary>
        /// Rebuilds an agent from a save and fills gaps with defaults. An empty unique id gets a
        /// new GUID, zero voice volume gets random voice values, missing skills get default values,
        /// a missing mood object falls back to a raw legacy value, and zero health gives full
        /// health.
        /// </summary>
        internal Agent(AgentState state)
            : base(state.EntityState)
        {
            if (string.IsNullOrEmpty(state.UniqueId))
            {
                UniqueId = Guid.NewGuid().ToString();
            }
            else
            {
                UniqueId = state.UniqueId;
            }
            Gender = state.Gender;
            // A saved volume of exactly zero counts as absent voice data. Pitch is then drawn from
            // 0.85 to 1.6, slightly wider than the 0.9 lower bound used for new agents.
            if (state.VoiceVolume == 0)
            {
                VoiceVolume = (float)gameInvariantRandom.Next(0.15, 1.0);
                VoicePitch = (float)gameInvariantRandom.Next(0.85, 1.6);
            }
            else
            {
                VoiceVolume = state.VoiceVolume;
                VoicePitch = state.VoicePitch;
            }
            TribeId = state.TribeId;
            // A null saved time becomes a default DwergDateTime.
            LastConversationTime = state.LastConversationTime == null ? new DwergDateTime() : new DwergDateTime(state.LastConversationTime);
            AnimatedTile = state.EntityState.Tile;
            responsibilities = (ResponsibilityFlags)state.Responsibilities;
            Personality = new Personality(state.Personality);
            foreach (CharacteristicState characteristic in state.Characteristics)
            {
                characteristics.Add(characteristic.Id, new Characteristic(characteristic));
            }
            foreach (SkillState skill in state.Skills)
            {
                skills.Add(skill.Id, new Skill(skill));
            }
            // Skills missing from the save get Skill.Default values, so the skill getters, which
            // index without checking, do not throw.
            foreach (ThingId skillId in Skill.Skills)
            {
                if (!skills.ContainsKey(skillId))
                {
                    skills.Add(skillId, Skill.Default(skillId));
                }
            }
            foreach (PreferenceState preference in state.Preferences)
            {
                preferences.Add(preference.Id, new Preference(preference));
            }
            // A null Mood object means the mood is stored as a raw fixed-point number in
            // LegacyMood.
            if (state.Mood == null)
            {
                mood = new Mood(FixedPoint.FromRaw(state.LegacyMood));
            }
            else
            {
                mood = new Mood(state.Mood);
            }
            foreach (NeedState need in state.Needs)
            {
                if (need.Id == ThingId.NeedSleeping)
                {
                    needs.Add(need.Id, new SleepNeed(need));
                }
                else
                {
                    needs.Add(need.Id, new Need(need));
                }
            }
            foreach (ItemState item in state.Items)
            {
                items.Add(Item.FromState(item));
            }
            // Saves below Version 1 get their equip state recomputed. All Equipped flags are
            // cleared, then ShouldEquipNewItem is asked item by item in list order, so the first
            // free shield or weapon is equipped and later ones are not. Responsibilities are
            // restored before this point, which CanEquipTool depends on.
            if (state.Version < 1)
            {
                foreach (Item item in items)
                {
                    item.Flags = item.Flags & ~ItemFlags.Equipped;
                }
                foreach (Item item in items)
                {
                    if (ShouldEquipNewItem(item))
                    {
                        item.Flags |= ItemFlags.Equipped;
                    }
                }
            }
            foreach (KnowledgeState known in state.Knowledges)
            {
                Knowledge knowing = new Knowledge(known);
                knowledge.Add(knowing.Id, knowing);
            }
            // Bond states are kept raw here because the actors they name may not exist yet.
            // DoPostSpawn turns them into live bonds.
            bonderStates = new HashSet<BondState>(state.BonderBonds);

            // Zero saved health gives full fresh health. A save without skeleton data restores
            // only the health value. Otherwise the skeleton is rebuilt on the dwarf body template.
            if (state.Health == 0)
            {
                health = new Health(CalculateMaxHealth);
            }
            else if (state.Skeleton == null)
            {
                // Assumes a version 0 save
                health = new Health(FixedPoint.FromRaw(state.Health), CalculateMaxHealth);
            }
            else
            {
                Skeleton skeleton = new Skeleton(SkeletonTemplate.Skeletons[ThingId.BodyTemplateDwarf], state.Skeleton);
                health = new Health(FixedPoint.FromRaw(state.Health), CalculateMaxHealth, skeleton);
            }
            // The story starts empty here; CreateStory replaces it with the saved one.
            story = new NullStory();
            wasSleeping = state.WasSleeping;
            awareness = new VicinityAwareness(15, 15, Examine);
        }

        /// <summary>
        /// Must run after every actor exists, because bonds look up the other party in actorsById.
        /// An agent saved asleep whose sleep job was cancelled starts a new sleep job if SleepNeed
        /// is still above one.
        /// </summary>
        internal void DoPostSpawn(Dictionary<string, Acting> actorsById, AgentInteractable world)
        {
            MakeBondsFromState(actorsById);
            if (wasSleeping && !IsSleeping)
            {
                // Was asleep when a save game was captured, but not anymore
                // Restart sleep
                wasSleeping = false;
                if (SleepNeed > FixedPoint.One)
                {
                    SetJob(needs[ThingId.NeedSleeping].CreateSatisfactionJob(TribeId, world));
                }
            }
        }

        /// <summary>
        /// Snapshots everything the loading constructor reads and writes Version 1, so a reload
        /// skips the equip migration. Unresolved bond states are appended after the live bonds so
        /// they survive another save. Saving also resets the awareness tracker.
        /// </summary>
        internal AgentState State()
        {
            AgentState state = new AgentState()
            {
                UniqueId = UniqueId,
                Gender = Gender,
                TribeId = TribeId,
                EntityState = base.State(),
                Responsibilities = (uint)responsibilities,
                Personality = Personality.State(),
                Health = this.Health.RawValue,
                VoiceVolume = VoiceVolume,
                VoicePitch = VoicePitch,
                WasSleeping = wasSleeping,
                Mood = mood.State(),
                LastConversationTime = LastConversationTime.State(),
                Skeleton = health.Skeleton.State(),
                Version = 1,
            };
            foreach (Characteristic characteristic in characteristics.Values)
            {
                state.Characteristics.Add(characteristic.State());
            }
            foreach (Skill skill in skills.Values)
            {
                state.Skills.Add(skill.State());
            }
            foreach (Preference preference in preferences.Values)
            {
                state.Preferences.Add(preference.State());
            }
            foreach (Item item in items)
            {
                state.Items.Add(item.State());
            }
            foreach (Need need in needs.Values)
            {
                state.Needs.Add(need.State());
            }
            foreach (Relationship relationship in relationships)
            {
                state.Relationships.Add(relationship.State());
            }
            foreach (Knowledge knows in knowledge.Values)
            {
                state.Knowledges.Add(knows.State());
            }
            foreach (Bonds.Bond bond in bonderBonds)
            {
                state.BonderBonds.Add(bond.State());
            }
            state.BonderBonds.AddRange(bonderStates);
            awareness.Reset();
            return state;
        }

        public bool Equals(Agent other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            return this == obj;
        }

        /// <summary>
        /// Equality is reference identity, but the hash mixes Location and Name, so the hash value
        /// changes whenever the agent moves.
        /// </summary>
        public override int GetHashCode()
        {
            return Location.GetHashCode() ^ Name.GetHashCode();
        }

        /// <summary>
        /// Advances one step along route from index current. stepCount 2 makes a diagonal move
        /// through route[current+1] to route[current+2]; otherwise the move goes to
        /// route[current+1]. If more actors than maxOccupancy stand at the destination, no move is
        /// queued: hostiles there trigger a melee job and anyone else triggers a diversion.
        /// Otherwise the move is queued, and route progress and Location advance when the world
        /// applies it.
        /// </summary>
        public void AddMoveOneSpaceTransaction(System.Collections.ObjectModel.ReadOnlyCollection<Location> route, int current, int stepCount, ActivityInteractable world, Action<int> setRouteProgress, Action<Acting, bool, ActivityInteractable> finishedTraverseRoute, Action<Activity> setDiversion, int maxOccupancy)
        {
            Location location = route[current];
            int next = current + 1;
            AgentTransacting transaction;
            // Example: current 3 with stepCount 2 gives next 5 and a diagonal move via route[4] to
            // route[5]. The pre-increments leave current at 5, but only next is used afterwards.
            if (stepCount == 2)
            {
                ++next;
                transaction = new MoveAgentDiagonally(this, location, route[++current], route[++current]);
            }
            else
            {
                transaction = new MoveAgentOneSpace(this, location, route[++current]);
            }
            Location to = route[next];
            List<Acting> actors = world.ActorsAt(to);
            // Occupancy counts every actor at the destination, friendly or not.
            if (actors.Count > maxOccupancy)
            {
                bool hasHostiles = actors.Any(a => a.IsHostileTo(this));
                Activity diversion = null;
                // Non-hostiles will make be forced to find a way around
                if (hasHostiles)
                {
                    // Raises the melee job to at least 176, the level at which awareness scans
                    // stop.
                    world.AddJobFor(this, UserToolId.Melee, to, Math.Max(JobPriority, 176));
                }
                else
                {
                    // Looks past the blocked square for the first unoccupied route point, falling
                    // back to the final point if every later one is occupied. Example: on a
                    // 10-point route with next 4 and points 5 and 6 occupied, the diversion target
                    // is route[7].
                    int additionalStep = next + 1;
                    while (additionalStep < route.Count && world.IsLocationOccupied(route[additionalStep]))
                    {
                        ++additionalStep;
                    }
                    if (additionalStep == route.Count)
                    {
                        --additionalStep;
                    }
                    Location diversionDestination = route[additionalStep];

                    // The diversion tree combines two activity sequences toward that target:
                    // routing around and walking it, or asking the actors at the blocked square to
                    // move away, finding a combat route through and walking it.
                    FindRouteAround findRouteAround = new FindRouteAround(() => diversionDestination);
                    TraverseRoute traverseRouteAround = new TraverseRoute(() => diversionDestination, () => findRouteAround.Route, 0);
                    List<Activity> findRouteAroundActivities = new List<Activity>() { findRouteAround, traverseRouteAround };

                    AskActorsToMoveAway actorsMoveAway = new AskActorsToMoveAway(to, 1);
                    FindCombatRoute findRouteThrough = new FindCombatRoute(() => diversionDestination);
                    TraverseRoute traverseRouteThrough = new TraverseRoute(() => diversionDestination, () => findRouteThrough.Route, 1);
                    ActivityTree actorsMoveAwayTree = ActivityTree.Leaf(new List<Activity> { actorsMoveAway, findRouteThrough, traverseRouteThrough }, findRouteAroundActivities);

                    diversion = ActivityTree.Root(findRouteAroundActivities, actorsMoveAwayTree);
                }
                if (diversion != null)
                {
                    setDiversion(diversion);
                }
            }
            else
            {
                // The callback runs when the world applies the move. On success, progress and
                // Location advance, and reaching the last route index ends the traversal
                // successfully; a failed move ends it unsuccessfully.
                world.AddAgentTransaction(transaction, success =>
                {
                    if (success)
                    {
                        setRouteProgress(next);
                        Location = to;
                        if (next == route.Count - 1)
                        {
                            finishedTraverseRoute(this, true, world);
                        }
                    }
                    else
                    {
                        finishedTraverseRoute(this, false, world);
                    }
                });
            }
        }

        /// <summary>
        /// Fights back at the attacking actor's location unless the current job is already at
        /// priority 176 or more.
        /// </summary>
        public void SignalUnderMeleeAttack(Acting attacker, ActivityInteractable world)
        {
            if (job == null || job.Priority < 176)
            {
                world.AddJobFor(this, UserToolId.Melee, attacker.Location, 176);
            }
        }

        /// <summary>
        /// Hostility depends only on the other actor's id. Ids from Plant00 to Plant05, except
        /// Plant02, are hostile, which relies on those ids being contiguous in ThingId.
        /// </summary>
        public bool IsHostileTo(Acting actor)
        {
            return actor.Id >= ThingId.Plant00 && actor.Id <= ThingId.Plant05 && actor.Id != ThingId.Plant02;
        }

        public bool TakeDamage(FixedPoint amount, ThingId reason, string description, ActivityInteractable world)
        {
            return TakeDamage(amount, new List<ThingId>() { reason }, description, world);
        }

        /// <summary>
        /// Damage is queued, not applied here. The DamageAgent transaction carries the first
        /// reason, and the story records -(amount × 0.002). The return value predicts death by
        /// comparing amount with health before the transaction runs. An agent already at zero
        /// health takes nothing and gets false.
        /// </summary>
        public bool TakeDamage(FixedPoint amount, List<ThingId> reasons, string description, ActivityInteractable world)
        {
            if (Health > FixedPoint.Zero)
            {
                DamageAgent transaction = new DamageAgent(this, amount, reasons.FirstOrDefault());
                AddStoryEvent(reasons, description, -(amount * SufferInjuryMoodFactor));
                world.AddAgentTransaction(transaction, null);
                return amount >= Health;
            }
            return false;
        }

        /// <summary>
        /// Injury is computed relative to maximum health. 20 damage with a maximum of 80 passes
        /// 0.25 to the skeleton, and the skeleton's result is multiplied back by 80.
        /// </summary>
        public FixedPoint Injure(SkeletonPart bodyPart, FixedPoint damage)
        {
            return health.Skeleton.Injure(bodyPart, damage / health.Max, Characteristic.Characteristics) * health.Max;
        }

        /// <summary>
        /// Bonds in which this agent is the bonder are kept so State can save them.
        /// </summary>
        public void AddAsBonder(Bonds.Bond bond)
        {
            bonderBonds.Add(bond);
        }

        public void AddAsBonded(Bonds.Bond bond)
        {
            // Bonded agents don't have any special behaviour with respect to bonds
        }

        /// <summary>
        /// Uses raw characteristic values, ignoring injuries. Strength 30, endurance 24 and
        /// constitution 36 sum to 90 and add 15 to BaseHealth.
        /// </summary>
        private FixedPoint CalculateMaxHealth()
        {
            return BaseHealth +
                  ((characteristics[ThingId.Strength].Value +
                  characteristics[ThingId.Endurance].Value +
                  characteristics[ThingId.Constitution].Value) / FixedPoint.FromInt(6));
        }

        /// <summary>
        /// Applies the reduction to health immediately; TakeDamage instead queues a transaction.
        /// </summary>
        internal void ReduceHealth(FixedPoint amount, ThingId reason)
        {
            health.Reduce(amount, reason);
        }

        /// <summary>
        /// Per-tick entry point. A falling agent only falls this tick. A drowning agent updates
        /// needs and mood and takes damage. Otherwise every subsystem updates in turn. Health and
        /// story update in all three cases.
        /// </summary>
        internal void Update(FixedPoint deltaSeconds, ulong tick, int agentIndex, AgentInteractable world)
        {
            TerrainFlags belowFlags = world.TerrainFlagsAt(Location);
            // A fall suspends needs, mood, job and awareness for the tick. Location moves down
            // only if the world accepts the fall.
            if (IsFalling(belowFlags))
            {
                FallAgentOneSpace transaction = new FallAgentOneSpace(this);
                world.AddAgentTransaction(transaction, success =>
                {
                    if (success)
                    {
                        Location = Location.Below();
                    }
                });
            }
            else if (IsDrowning(belowFlags))
            {
                // Needs and mood keep changing while drowning, but the job is not advanced in this
                // branch.
                UpdateNeeds(deltaSeconds, world);
                mood.Update(deltaSeconds);
                TakeDamage(deltaSeconds * DrowningDamageRate, ThingId.NaturalResourceWater, "Drowning!", world);
            }
            else
            {
                // Needs update first, so a terminal need queues its fatal damage before anything
                // else this tick. UpdateJob runs before the sleep check, so any Sleep or Wake call
                // made during the job update already decides this tick's healing and animation.
                UpdateNeeds(deltaSeconds, world);
                UpdateRelationships(deltaSeconds);
                UpdateSkills(deltaSeconds);
                UpdateCharacteristics(deltaSeconds);
                UpdateKnowledge(deltaSeconds);
                UpdatePreferences(deltaSeconds);
                UpdateAwareness(world);
                UpdateJob(deltaSeconds, tick, agentIndex, world);
                if (IsSleeping)
                {
                    // Sleeping agents should heal quicker, but not when they're horribly hungry and thirtsy
                    if (Hunger < Need.Max && Thirst < Need.Max && Health < MaxHealth)
                    {
                        health.Increase(deltaSeconds * Agents.Health.SleepingRecoveryRate, ThingId.NeedSleeping);
                    }
                }
                else
                {
                    UpdateAnimation(deltaSeconds);
                    StartIdleConversation(world);
                }
                mood.Update(deltaSeconds);
            }
            // Health and story update even while falling or drowning.
            health.Update(deltaSeconds, IsSleeping);
            story.Update(deltaSeconds);
        }

        internal ViewModelPart CreateViewModel()
        {
            // The view draws AnimatedTile, which may be a walking or idle frame rather than the
            // base Tile.
            return new ViewModelPart(AnimatedTile, ColorPalette.Green, ViewModelFlags.None);
        }

        internal AgentViewModel CreateAgentViewModel()
        {
            return new AgentViewModel(FirstName, Gender, Id, Location, CreateViewModel(), false);
        }

        /// <summary>
        /// Offers one button, which opens this agent's legend.
        /// </summary>
        internal override List<ContextButton> ContextButtons(GameControlling controller, AgentInteractable world)
        {
            List<ContextButton> buttons = new List<ContextButton>()
            {
                new ContextButton(ThingId.CPLegend, (ui) => ShowLegend(ui, world), Name)
            };
            return buttons;
        }

        /// <summary>
        /// Leaders show as "Chief" whatever their responsibilities. presentAgentUniqueIds decides
        /// which relationships are listed as friends rather than strangers.
        /// </summary>
        internal LegendDisplay CreateLegend(IEnumerable<string> presentAgentUniqueIds)
        {
            return new LegendDisplay(
                Id,
                Name,
                IsLeader ? "Chief" : Title,
                CreateNeedsLegend(),
                CreateResponsibilitiesLegend(),
                CreateRelationshipsLegend(presentAgentUniqueIds),
                CreateSkillsLegend(),
                CreateCharacteristicsLegend(),
                CreateKnowledgeLegend(),
                CreatePreferencesLegend(),
                CreateStoryLegend(),
                CreatePersonalityLegend(),
                CreateHealthLegend(),
                CreateInventoryLegend()
            );
        }

        /// <summary>
        /// The first tribe joined replaces the empty NullStory with a real Story dated dateTime.
        /// The joining event has significance one.
        /// </summary>
        internal void JoinTribe(string newTribeId, Tribal tribe, DwergDateTime dateTime)
        {
            TribeId = newTribeId;
            if (story is NullStory)
            {
                story = new Story(dateTime);
            }
            FixedPoint joiningTribe = FixedPoint.One;
            AddStoryEvent(ThingId.BodyTemplateDwarf, "Joined " + tribe.Name, joiningTribe);
            Tribe = tribe;
        }

        internal void OnAgentDied(Agent deadAgent)
        {
            string description = $"{deadAgent.Name} died";
            FixedPoint significance = LowerMoodForDeath(deadAgent, description);
            if (deadAgent == this)
            {
                description = "I died";
                significance = Values.Max;
            }

            AddStoryEvent(ThingId.ActivityDeath, description, -significance);
        }

        /// <summary>
        /// Falling means that, with the Solid bit ignored, exactly the Filled flag remains. Any
        /// other bit, such as Liquid, stops the fall.
        /// </summary>
        private bool IsFalling(TerrainFlags flags)
        {
            return (flags & ~TerrainFlags.Solid) == TerrainFlags.Filled;
        }

        /// <summary>
        /// Drowning means every Liquid bit is set, regardless of other flags.
        /// </summary>
        private bool IsDrowning(TerrainFlags flags)
        {
            return (flags & TerrainFlags.Liquid) == TerrainFlags.Liquid;
        }

        /// <summary>
        /// Chooses AnimatedTile from the base Tile. Each branch resets to the base tile, then may
        /// overlay a frame. The frame index is found by subtracting frame durations from the timer,
        /// and it is added to the first frame's tile, so the frame tiles must be consecutive.
        /// </summary>
        private void UpdateAnimation(FixedPoint deltaSeconds)
        {
            if (this.Tile == Tile.AgentDwarfDown)
            {
                AnimatedTile = Tile.AgentDwarfDown;
                if (job?.IsWalking == true)
                {
                    FixedPoint[] animationFrames = new FixedPoint[]
                    {
                        FixedPoint.FromFloat(0.1f),
                        FixedPoint.FromFloat(0.1f),
                        FixedPoint.FromFloat(0.1f),
                        FixedPoint.FromFloat(0.1f),
                        FixedPoint.FromFloat(0.1f),
                        FixedPoint.FromFloat(0.1f)
                    };
                    // A finished cycle resets both timers, and no frame is overlaid this tick.
                    if (animationTimer.FloatValue >= animationFrames.Sum(x => x.FloatValue))
                    {
                        idleDelayTimer = FixedPoint.Zero;
                        animationTimer = FixedPoint.Zero;
                    }
                    else if (animationTimer > FixedPoint.Zero)
                    {
                        // Example: a timer of 0.25 passes two 0.1 second frames and leaves 0.05,
                        // so frame index 2 is shown. The total check above keeps the index below
                        // the frame count.
                        int previousFramePasses = 0;
                        for (FixedPoint leftOver = animationTimer; leftOver > animationFrames[previousFramePasses]; leftOver -= animationFrames[previousFramePasses])
                        {
                            ++previousFramePasses;
                        }
                        AnimatedTile = Tile.AgentDwarfFoot1 + previousFramePasses;
                        animationTimer += deltaSeconds;
                        if (animationTimer.FloatValue >= animationFrames.Sum(x => x.FloatValue))
                        {
                            idleDelayTimer = FixedPoint.Zero;
                            animationTimer = FixedPoint.Zero;
                        }
                    }
                    else
                    {
                        // Starts a cycle on the next tick, since a zero timer means no animation
                        // is running.
                        animationTimer = FixedPoint.MinPositive;
                    }

                }
                else
                {
                    UpdateIdle(deltaSeconds, Tile.AgentDwarfIdleDown1);
                }
            }
            else if (this.Tile == Tile.AgentDwarfWValk1Down)
            {
                // The second walking tile has four 0.1 second frames (0.4 seconds) and no idle
                // animation when the agent is not walking.
                AnimatedTile = Tile.AgentDwarfWValk1Down;
                if (job?.IsWalking == true)
                {
                    FixedPoint[] animationFrames = new FixedPoint[]
                    {
                        FixedPoint.FromFloat(0.1f),
                        FixedPoint.FromFloat(0.1f),
                        FixedPoint.FromFloat(0.1f),
                        FixedPoint.FromFloat(0.1f)
                    };
                    if (animationTimer.FloatValue >= animationFrames.Sum(x => x.FloatValue))
                    {
                        idleDelayTimer = FixedPoint.Zero;
                        animationTimer = FixedPoint.Zero;
                    }
                    else if (animationTimer > FixedPoint.Zero)
                    {
                        int previousFramePasses = 0;
                        for (FixedPoint leftOver = animationTimer; leftOver > animationFrames[previousFramePasses]; leftOver -= animationFrames[previousFramePasses])
                        {
                            ++previousFramePasses;
                        }
                        AnimatedTile = Tile.AgentDwarfWValk2Down + previousFramePasses;
                        animationTimer += deltaSeconds;
                        if (animationTimer.FloatValue >= animationFrames.Sum(x => x.FloatValue))
                        {
                            idleDelayTimer = FixedPoint.Zero;
                            animationTimer = FixedPoint.Zero;
                        }
                    }
                    else
                    {
                        animationTimer = FixedPoint.MinPositive;
                    }

                }
            }
            else if (this.Tile == Tile.AgentDwarfRightDownRest)
            {
                AnimatedTile = Tile.AgentDwarfRightDownRest;
                UpdateIdle(deltaSeconds, Tile.AgentDwarfRightDownRestAnim);
            }
            else if (this.Tile == Tile.AgentDwarfRightDownIdle)
            {
                AnimatedTile = Tile.AgentDwarfRightDownIdle;
                // This pose uses the longer six-frame timing.
                UpdateIdle(deltaSeconds, Tile.AgentDwarfRightDownIdleAnim, LongIdleAnimationTiming);
            }
            else if (this.Tile == Tile.AgentDwarfRightDownIdleLong)
            {
                AnimatedTile = Tile.AgentDwarfRightDownIdleLong;
                UpdateIdle(deltaSeconds, Tile.AgentDwarfRightDownIdleLongAnim);
            }
        }

        private void ShowLegend(UIEventHandling uiHandler, AgentInteractable world)
        {
            // Closes the context panel before showing the legend.
            uiHandler.HideContextPanel();
            LegendDisplay legend = CreateLegend(world.PresentAgentUniqueIds());
            uiHandler.ShowLegend(legend);
        }

        private NeedsDisplay CreateNeedsLegend()
        {
            // Order is important
            List<BarValues> needBars = new List<BarValues>();
            // The bar list and the life-threatening list are parallel: index i in each refers to
            // the same need.
            List<bool> lifeThreatening = new List<bool>();
            foreach (ThingId id in new ThingId[] { ThingId.NeedRelaxation, ThingId.NeedThirst, ThingId.NeedHunger, ThingId.NeedSleeping, ThingId.NeedClothing, ThingId.NeedSocialising, ThingId.NeedPlaying })
            {
                needBars.Add(needs[id].DisplayModel());
                lifeThreatening.Add(needs[id].IsLifeThreatening);
            }
            return new NeedsDisplay(mood.DisplayModel(), needBars, lifeThreatening);
        }

        /// <summary>
        /// Enum.GetValues returns the flags in ascending value order. Each non-None flag is paired
        /// with the next ThingId starting at ResponsibilityChief, so those ThingIds must be
        /// declared in the same order as the flags.
        /// </summary>
        private ResponsibilitiesDisplay CreateResponsibilitiesLegend()
        {
            List<ResponsibilityToggle> responsibilityToggles = new List<ResponsibilityToggle>();
            ThingId thingId = ThingId.ResponsibilityChief;
            foreach (ResponsibilityFlags responsibility in Enum.GetValues(typeof(ResponsibilityFlags)))
            {
                if (responsibility != ResponsibilityFlags.None)
                {
                    ResponsibilityToggle responsibilityToggle = new ResponsibilityToggle()
                    {
                        AgentId = Id,
                        Responsibility = thingId,
                        HasResponsibility = HasResponsibility(responsibility)
                    };
                    responsibilityToggles.Add(responsibilityToggle);
                    ++thingId;
                }
            }
            return new ResponsibilitiesDisplay(responsibilityToggles);
        }

        /// <summary>
        /// Unresolved relationships are listed as strangers. Resolved ones are friends when the
        /// other agent is present. Reading the reverse relationship through RelationshipWith
        /// creates one on the other agent if it had none. Both lists put the highest RelationshipTo
        /// first.
        /// </summary>
        private RelationshipsDisplay CreateRelationshipsLegend(IEnumerable<string> presentAgentUniqueIds)
        {
            List<RelationshipDisplay> friends = new List<RelationshipDisplay>();
            List<RelationshipDisplay> strangers = new List<RelationshipDisplay>();

            foreach (Relationship relationship in relationships)
            {
                if (relationship.Agent == null)
                {
                    // Agent not loaded yet (deserialising)
                    RelationshipDisplay populationDisplay = relationship.DisplayModel(null, false);
                    strangers.Add(populationDisplay);
                }
                else
                {
                    Relationship reverseRelationship = relationship.Agent.RelationshipWith(this);
                    bool sameTribe = TribeId == relationship.Agent.TribeId;
                    RelationshipDisplay populationDisplay = relationship.DisplayModel(reverseRelationship, sameTribe);
                    if (presentAgentUniqueIds.Contains(relationship.Agent.UniqueId))
                    {
                        friends.Add(populationDisplay);
                    }
                    else
                    {
                        strangers.Add(populationDisplay);
                    }
                }
            }
            friends.Sort((a, b) => b.RelationshipTo.CompareTo(a.RelationshipTo));
            strangers.Sort((a, b) => b.RelationshipTo.CompareTo(a.RelationshipTo));
            return new RelationshipsDisplay(friends, strangers);
        }

        /// <summary>
        /// Sorted by skill id so the order stays the same between displays.
        /// </summary>
        private SkillsDisplay CreateSkillsLegend()
        {
            List<BarValues> skillGauges = new List<BarValues>();
            foreach (Skill skill in skills.Values.OrderBy(skill => skill.Id))
            {
                skillGauges.Add(skill.DisplayModel());
            }
            return new SkillsDisplay(skillGauges);
        }

        /// <summary>
        /// Each gauge also receives the same injury modifier that CharacteristicValue subtracts.
        /// </summary>
        private CharacteristicsDisplay CreateCharacteristicsLegend()
        {
            List<BarValues> characteristicGauges = new List<BarValues>();
            foreach (Characteristic characteristic in characteristics.Values.OrderBy(characteristic => characteristic.Id))
            {
                characteristicGauges.Add(characteristic.DisplayModel(health.Skeleton.InjuryModifier(characteristic.Id)));
            }
            return new CharacteristicsDisplay(characteristicGauges);
        }

        /// <summary>
        /// Best-known subjects first.
        /// </summary>
        private KnowledgeDisplay CreateKnowledgeLegend()
        {
            List<KnowledgeItemDisplay> knowledgeDescriptions = new List<KnowledgeItemDisplay>();
            foreach (Knowledge knowing in knowledge.Values.OrderByDescending(knowing => knowing.Value.FloatValue))
            {
                KnowledgeItemDisplay knowledgeDescription = knowing.DisplayModel();
                knowledgeDescriptions.Add(knowledgeDescription);
            }
            return new KnowledgeDisplay(knowledgeDescriptions);
        }

        /// <summary>
        /// Indifferent preferences appear in neither list. Up to five archetype facets are appended
        /// to each side, then both lists are sorted ascending by Value.
        /// </summary>
        private PreferencesDisplay CreatePreferencesLegend()
        {
            List<PreferenceItemDisplay> liked = new List<PreferenceItemDisplay>();
            List<PreferenceItemDisplay> disliked = new List<PreferenceItemDisplay>();
            var likedPrefs = preferences.Values.Where(p => p.Attitude > Preference.Indifferent);
            var dislikedPreferences = preferences.Values.Where(p => p.Attitude < Preference.Indifferent);
            foreach (Preference likedPref in likedPrefs)
            {
                PreferenceItemDisplay preferenceDescription = likedPref.DisplayModel();
                liked.Add(preferenceDescription);
            }
            var likedFacs = ArchetypeFacetsAsPreferences(Personality.Beloved, Relationship.Positives);
            liked.AddRange(likedFacs);
            foreach (var dislikedPref in dislikedPreferences)
            {
                var preferenceDescription = dislikedPref.DisplayModel();
                disliked.Add(preferenceDescription);
            }
            var dislikedFacs = ArchetypeFacetsAsPreferences(Personality.Hated, Relationship.Negatives);
            disliked.AddRange(dislikedFacs);
            liked.Sort((a, b) => a.Value - b.Value);
            disliked.Sort((a, b) => a.Value - b.Value);
            return new PreferencesDisplay(liked, disliked);
        }

        private PersonalityDisplay CreatePersonalityLegend()
        {
            return new PersonalityDisplay(Personality.Facets.Select(i => Words.NameOf(i)).ToList(), Personality.State().Archetype);
        }

        private HealthDisplay CreateHealthLegend()
        {
            return health.DisplayModel();
        }

        /// <summary>
        /// Encumbered means carrying more than injury-adjusted Strength, while the displayed
        /// capacity adds the speed characteristic. Both weights are multiplied by the same 0.28
        /// factor for display.
        /// </summary>
        private InventoryDisplay CreateInventoryLegend()
        {
            var carryWeight = this.Strength;
            var canCarryWeight = carryWeight + this.CharacteristicValue(ThingId.Speed);
            var weight = this.Encumbrance();
            var encumbered = weight > carryWeight;
            return new InventoryDisplay(this.items.Select(item => item.DisplayModel()).ToList(), weight.FloatValue * 0.28f, canCarryWeight.FloatValue * 0.28f, encumbered);
        }

        // It only really makes sense to talk about being idle after we've stood still for a while
        private void UpdateIdle(FixedPoint deltaSeconds, Tile idleStartFrame)
        {
            UpdateIdle(deltaSeconds, idleStartFrame, IdleAnimationTiming);
        }

        /// <summary>
        /// Counts time spent idle. After IdleAfter seconds it sets animationTimer to MinPositive
        /// and parks idleDelayTimer at MinValue. Frames advance while the timer is below the total,
        /// and at the end both timers reset to start another wait. Example with the default timing:
        /// at 0.32 seconds, 0.32 passes 0.1 and then 0.22 passes 0.2, leaving 0.02, so frame index
        /// 2 is shown.
        /// </summary>
        private void UpdateIdle(FixedPoint deltaSeconds, Tile idleStartFrame, FixedPoint[] frameTiming)
        {
            idleDelayTimer += deltaSeconds;
            if (idleDelayTimer > IdleAfter)
            {
                idleDelayTimer = FixedPoint.MinValue;
                // Tiny but non-zero (to avoid being bumped out into IsWalking)
                animationTimer = FixedPoint.MinPositive;
            }
            // The total check keeps the frame loop's index inside frameTiming.
            if (animationTimer > FixedPoint.Zero)
            {
                if (animationTimer.FloatValue < frameTiming.Sum(x => x.FloatValue))
                {
                    int framePasses = 0;
                    for (FixedPoint leftOver = animationTimer; leftOver > frameTiming[framePasses]; leftOver -= frameTiming[framePasses])
                    {
                        ++framePasses;
                    }
                    AnimatedTile = idleStartFrame + framePasses;
                    animationTimer += deltaSeconds;
                    if (animationTimer.FloatValue >= frameTiming.Sum(x => x.FloatValue))
                    {
                        idleDelayTimer = FixedPoint.Zero;
                        animationTimer = FixedPoint.Zero;
                    }
                }
            }
        }

        /// <summary>
        /// Pairs each of the first five archetype facets with the value at the same index in
        /// values, so values needs at least that many entries. Values below Indifferent use the
        /// disliked wording; others use the liked wording.
        /// </summary>
        private List<PreferenceItemDisplay> ArchetypeFacetsAsPreferences(Archetype archetype, FixedPoint[] values)
        {
            var facetPrefs = new List<PreferenceItemDisplay>();
            for (var i = 0; i < 5 && i < archetype.Facets.Count; i++)
            {
                var facet = archetype.Facets[i];
                var current = values[i];

                var description = Preference.DisplayValue(current);

                var itemDesc = current < Preference.Indifferent ? Preference.DislikedDescriptions[description] : Preference.LikedDescriptions[description];
                itemDesc += " " + Words.NameOf(facet) + " people";

                var preferenceDescription = new PreferenceItemDisplay(facet, description, itemDesc);
                facetPrefs.Add(preferenceDescription);
            }

            return facetPrefs;
        }

        public void Give(Item item)
        {
            // Adds the item without changing its flags; equipping is decided separately.
            items.Add(item);
        }

        public void Remove(Item item)
        {
            items.Remove(item);
            // Items are (or will be) dropped if not currently equipped
            item.RemoveFlag(ItemFlags.Equipped);
        }

        /// <summary>
        /// Total weight of carried items, equipped or not; zero with nothing carried.
        /// </summary>
        public FixedPoint Encumbrance()
        {
            return items.Aggregate(FixedPoint.Zero, (total, item) => item.Weight + total);
        }

        /// <summary>
        /// Cancels the current job first, then sets a drop job; SetJob also clears the search
        /// delay.
        /// </summary>
        internal void DropItem(ItemState itemState, int preferredItemIndex, ActivityInteractable world)
        {
            CancelJob(world);
            SetJob(DropItemJobFactory.Instance.MakeJob(TribeId, itemState, preferredItemIndex, world));
        }

        /// <summary>
        /// Uses the item at preferredItemIndex if it matches, otherwise the first matching item,
        /// and does nothing if none matches. Before equipping, clashing items are unequipped: all
        /// weapons for a weapon, all shields for a shield, and overlapping armour for armour.
        /// </summary>
        internal void EquipItem(ItemState itemState, bool isEquipping, int preferredItemIndex, ActivityInteractable world)
        {
            CancelJob(world);
            Item equipItem = null;
            if (items.Count > preferredItemIndex && items[preferredItemIndex].MatchesState(itemState))
            {
                equipItem = items[preferredItemIndex];
            }
            else
            {
                // WORKAROUND for GUI item descriptions (terrain items have all their names in one string for now)
                equipItem = items.FirstOrDefault((item) => item.MatchesState(itemState));
            }
            if (equipItem != null)
            {
                if (isEquipping)
                {
                    if (equipItem.Is(ItemFlags.Weapon))
                    {
                        foreach (Item weapon in items.Where(i => i.Is(ItemFlags.Weapon)))
                        {
                            weapon.RemoveFlag(ItemFlags.Equipped);
                        }
                    }
                    if (equipItem.Is(ItemFlags.Shield))
                    {
                        foreach (Item shield in items.Where(i => i.Is(ItemFlags.Shield)))
                        {
                            shield.RemoveFlag(ItemFlags.Equipped);
                        }
                    }
                    // Keeps at most two equipped tools. If two or more other tools are equipped,
                    // all but the first are unequipped, leaving that one plus the new tool.
                    // Example: tools A and B are equipped and C is equipped next, so B is
                    // unequipped and A and C remain.
                    if (equipItem.Is(ItemFlags.Tool))
                    {
                        IEnumerable<Item> equippedTools = items.Where(i => i != equipItem && i.Is(ItemFlags.Tool | ItemFlags.Equipped));
                        if (equippedTools.Count() > 1)
                        {
                            foreach (Item tool in equippedTools.Skip(1))
                            {
                                tool.RemoveFlag(ItemFlags.Equipped);
                            }
                        }
                    }
                    if (equipItem.Is(ItemFlags.Armour))
                    {
                        foreach (Item conflictingArmourPiece in ConflictingArmourPieces(equipItem.Id))
                        {
                            conflictingArmourPiece.RemoveFlag(ItemFlags.Equipped);
                        }
                    }
                    equipItem.AddFlag(ItemFlags.Equipped);
                }
                else
                {
                    equipItem.RemoveFlag(ItemFlags.Equipped);
                }
            }
        }

        /// <summary>
        /// An equipped armour piece conflicts if it covers a body part the new piece also covers
        /// with a combined percentage above 99, or if its coverage list is identical. Example: 60%
        /// and 40% of the same part sum to 100 and conflict; 50% and 30% do not. Traits are read by
        /// indexer here, so both ids need entries.
        /// </summary>
        private IEnumerable<Item> ConflictingArmourPieces(ThingId newArmourPieceId)
        {
            ArmourTraits traits = ArmourTraits.Traits[newArmourPieceId];
            return items.Where(i => i.Is(ItemFlags.Armour | ItemFlags.Equipped) &&
                                    ( // Covers same area as this piece
                                        ArmourTraits.Traits[i.Id].Coverage.Any(cover => traits.Coverage.Any(equipCover => equipCover.BodyPart == cover.BodyPart && (equipCover.PercentageOfBodyPartCovered + cover.PercentageOfBodyPartCovered > 99))) ||
                                        // or is almost the same thing
                                        ArmourTraits.Traits[i.Id].Coverage.SequenceEqual(traits.Coverage)
                                    ));
        }

        /// <summary>
        /// Cancels the current job, then sets a pick-up job.
        /// </summary>
        internal void PickUpItem(ItemState itemState, int preferredItemIndex, ActivityInteractable world)
        {
            CancelJob(world);
            SetJob(PickUpItemJobFactory.Instance.MakeJob(TribeId, itemState, preferredItemIndex, world));
        }

        /// <summary>
        /// An item matches only when every bit in doSomething is set, so Weapon | Equipped means an
        /// equipped weapon. An empty mask matches every item, so the result is then true whenever
        /// anything is carried.
        /// </summary>
        internal bool HasItemThatCan(ItemFlags doSomething)
        {
            foreach (Item item in items)
            {
                if ((item.Flags & doSomething) == doSomething)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same matching rule; returns the first match in carry order, or null.
        /// </summary>
        internal Item ItemThatCan(ItemFlags doSomething)
        {
            foreach (Item item in items)
            {
                if ((item.Flags & doSomething) == doSomething)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// A provision with no item flags never counts as held; without this guard the empty mask
        /// would match any carried item.
        /// </summary>
        internal bool HasProvision(Provision provision)
        {
            return provision.ItemFlags != 0 && HasItemThatCan((ItemFlags)provision.ItemFlags);
        }

        /// <summary>
        /// Cancels the current job only if it is satisfying a need, first recording whether the
        /// agent was asleep so a later save can restart sleep. Then every need forgets its
        /// satisfaction job and the search delay is cleared.
        /// </summary>
        public void CancelNeedSatisfactionJobs(ActivityInteractable world)
        {
            if (IsPerformingNeedSatisfactionJob())
            {
                wasSleeping = IsSleeping;
                job.Cancel(world);
            }
            foreach (Need need in needs.Values)
            {
                need.ClearSatisfactionJob();
            }
            isDelayingJobSearch = false;
        }

        /// <summary>
        /// Removes a job flagged as cancelled. An unfinished job is reversed, the need it was
        /// satisfying is freed to create a new one, and the slot is cleared. Returns whether a job
        /// was removed.
        /// </summary>
        internal bool RemoveCancelledJob(ActivityInteractable world)
        {
            if (job?.WasCancelled == true)
            {
                if (!job.IsComplete)
                {
                    job.Reverse(this, world);
                }
                Need need = needs.Values.FirstOrDefault(need => need.SatisfactionJob == job);
                if (need != null)
                {
                    need.ClearSatisfactionJob();
                }
                SetJob(null);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Lets the job check its own completion; a finished job is reported to the world and
        /// cleared.
        /// </summary>
        internal bool RemoveCompletedJob(ActivityInteractable world)
        {
            if (job?.CheckForCompletion(this, world) == true)
            {
                OnJobCompleted(world);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Answers whether this agent could finish its current work and travel to job in less than
        /// estimatedJourneyTime. Travel time is block distance × OneStepDistance ×
        /// DurationFactorForEstimates ÷ Speed, so halving Speed doubles it. Agents that cannot meet
        /// the job's requirements, are asleep or are drowning are rejected.
        /// </summary>
        internal bool CanDoJobBefore(Workable job, AgentInteractable inWorld, FixedPoint estimatedJourneyTime)
        {
            if (!job.MeetsRequirementsFunc(this, Location) ||
                 IsSleeping ||
                 IsDrowning(inWorld.TerrainFlagsAt(Location)))
            {
                return false;
            }
            FixedPoint jobTravelTime = FixedPoint.FromInt(Location.BlockDistance(Location, job.Location)) * TraverseRoute.OneStepDistance * BaseActivity.DurationFactorForEstimates / Speed;
            if (jobTravelTime >= estimatedJourneyTime)
            {
                return false;
            }
            int estimatedProcessingTime = EstimatedUpdatesRemainingOnCurrentJob(inWorld);
            // Rejects an unknown remaining time (int.MaxValue) and any total too large for
            // FixedPoint before FromInt could overflow.
            if (estimatedProcessingTime == int.MaxValue || estimatedProcessingTime + jobTravelTime.IntValue >= FixedPoint.MaxValue.IntValue)
            {
                return false;
            }
            return FixedPoint.FromInt(estimatedProcessingTime) + jobTravelTime < estimatedJourneyTime;
        }

        /// <summary>
        /// A job that turns out to be complete is finished normally instead. Otherwise it is
        /// cancelled, reported as failed unless it was a need-satisfaction job, and removed, which
        /// also reverses it if unfinished.
        /// </summary>
        internal void CancelJob(ActivityInteractable world)
        {
            if (job != null)
            {
                if (!RemoveCompletedJob(world))
                {
                    job.Cancel(world);
                    // Must be checked before RemoveCancelledJob, which clears the need's link to
                    // the job.
                    if (!IsPerformingNeedSatisfactionJob())
                    {
                        world.JobFailed(job, Id);
                    }
                    RemoveCancelledJob(world);
                }
            }
            isDelayingJobSearch = false;
        }

        private bool IsPerformingNeedSatisfactionJob()
        {
            return job != null && needs.Values.FirstOrDefault((need) => need.SatisfactionJob == job) != null;
        }

        /// <summary>
        /// Every job change clears the search delay.
        /// </summary>
        private void SetJob(Workable newJob)
        {
            job = newJob;
            isDelayingJobSearch = false;
        }

        /// <summary>
        /// With no job, searches for one, but after a failed search only on ticks where tick modulo
        /// the agent count equals agentIndex: with 5 agents, agent 2 searches on ticks 2, 7 and 12.
        /// With a job, a cancelled one is removed; otherwise the job advances and is finished if
        /// complete.
        /// </summary>
        private void UpdateJob(FixedPoint deltaSeconds, ulong tick, int agentIndex, AgentInteractable world)
        {
            if (job == null)
            {
                bool searchForJob = true;
                if (isDelayingJobSearch)
                {
                    // Stagger starting searching for a job for each agent
                    if ((long)(tick % (ulong)world.Agents.All.Count) == agentIndex)
                    {
                        searchForJob = true;
                    }
                    else
                    {
                        searchForJob = false;
                    }
                }
                if (searchForJob)
                {
                    SetJob(FindHighestPriorityJob(tick, agentIndex, world));
                    if (job != null)
                    {
                        Log.Debug(Name + " is " + job.Name, 2);
                        isDelayingJobSearch = false;
                    }
                    else
                    {
                        isDelayingJobSearch = true;
                    }
                }
            }
            else if (!RemoveCancelledJob(world))
            {
                job.Update(deltaSeconds, this, world);
                if (job?.IsComplete == true)
                {
                    OnJobCompleted(world);
                }
            }
        }

        /// <summary>
        /// Both successes and failures are reported to the world. A failure also adds a story event
        /// weighted by Determination and mood.
        /// </summary>
        private void OnJobCompleted(ActivityInteractable world)
        {
            if (job.DidSucceed)
            {
                Log.Debug(string.Format("{0} did {1}", Name, job.Name), 2);
                world.JobSucceeded(job);
            }
            else
            {
                AddFailedJobStoryEvent(job.FailSentence);
                Log.Debug(string.Format("{0} could not {1}", Name, job.Name), 2);
                world.JobFailed(job, Id);
            }
            SetJob(null);
        }

        /// <summary>
        /// Priority order is self-preservation first, then the highest-priority pending need job,
        /// which the world may replace with another job. A conversing agent leaves the conversation
        /// for a job of priority 50 or more and otherwise drops the job. With no job, unneeded
        /// equipment is dropped, and on the agent's staggered tick it may step away from others.
        /// </summary>
        private Workable FindHighestPriorityJob(ulong tick, int agentIndex, AgentInteractable world)
        {
            Workable job = SelfPreservationJob(world);
            if (job != null)
            {
                return job;
            }
            // Check to see if we have living needs to satisfy
            List<Workable> needJobs = new List<Workable>();
            foreach (Need need in needs.Values)
            {
                if (need.SatisfactionJob != null)
                {
                    needJobs.Add(need.SatisfactionJob);
                }
            }
            needJobs.Sort((joba, jobb) => { return jobb.Priority.CompareTo(joba.Priority); });
            job = needJobs.FirstOrDefault();
            // Zero when no need has a pending job.
            int highestNeedJobPriority = job?.Priority ?? 0;

            // Check for other jobs
            job = world.FindJobFor(this, highestNeedJobPriority) ?? job;
            int highestJobPriority = job?.Priority ?? 0;

            // Prepare to actually do job
            if (world.IsConversing(this))
            {
                if (highestJobPriority >= 50)
                {
                    // Can't do a job while in a conversation
                    LeaveConversation transaction = new LeaveConversation(this);
                    world.AddAgentTransaction(transaction, null);
                    world.StartJob(job, Id);
                }
                else
                {
                    // Not worth starting
                    job = null;
                }
            }
            else if (job != null)
            {
                // Not in a conversation, so start straight away
                world.StartJob(job, Id);
            }
            // Check for another job
            if (job == null)
            {
                // These fallback jobs are returned without being passed to world.StartJob.
                job = DropUnneededEquipment(world);
                if (job == null && (long)(tick % (ulong)world.Agents.All.Count) == agentIndex)
                {
                    job = IdleJob(world);
                }
            }
            return job;
        }

        private Workable IdleJob(AgentInteractable world)
        {
            // Avoid stacking, but don't bother spacing out if the following job confers priority of at least 1
            List<Agent> otherAgents = world.AgentsAt(Location);
            // Moves only when sharing the square and every agent there, this one included, is at
            // priority zero. The move-away job itself has priority 1.
            if (otherAgents.Count > 1)
            {
                if (otherAgents.All(a => a.JobPriority == 0))
                {
                    JobGroup moveAway = new JobGroup(TribeId, UserToolId.None);
                    moveAway.Provisions.Add(new Provision(Id, ThingId.ToolMove));
                    return MoveAwayJobFactory.Instance.MakeJob(moveAway, Location, 1, world);
                }
            }
            return null;
        }

        /// <summary>
        /// Reacts only to rising water. A level above the last one seen and above 1 plays an alarm
        /// and returns a priority 177 job to seek dry land. Example: previous 1 and now 3 triggers;
        /// previous 3 and still 3 does not. The level is recorded on every call, and calls happen
        /// only during job searches.
        /// </summary>
        private Workable SelfPreservationJob(AgentInteractable world)
        {
            byte waterDepth = world.WaterLevelAt(Location);
            Workable job = null;
            if (waterDepth > previousWaterDepth && waterDepth > 1)
            {
                JobGroup moveAway = new JobGroup(TribeId, UserToolId.Surface, new List<Provision>() { Provision.ForItem(Id) });
                world.PlaySound("InGame/Dwerg/dwergAlarmed", Location, VoiceVolume, VoicePitch);
                job = SeekDryLandJobFactory.Instance.MakeJob(moveAway, Location, 177, world);
            }
            previousWaterDepth = waterDepth;
            return job;
        }

        /// <summary>
        /// For each responsibility the agent lacks, finds a carried item that has any of its
        /// equipment bits and is not equipped, and returns a job to drop it.
        /// Remove(ResponsibilityFlags) unequips such items, which makes them eligible here. Only
        /// the first such item is handled per search.
        /// </summary>
        private Workable DropUnneededEquipment(ActivityInteractable world)
        {
            // Drop unneeded responsibility tools
            foreach (ResponsibilityFlags responsibility in Enum.GetValues(typeof(ResponsibilityFlags)))
            {
                if (responsibility != ResponsibilityFlags.None && !HasResponsibility(responsibility))
                {
                    ItemFlags equipmentFlag;
                    if (ResponsibilityEquipmentFlags.Values.TryGetValue(responsibility, out equipmentFlag))
                    {
                        foreach (Item item in items)
                        {
                            if ((item.Flags & equipmentFlag) != ItemFlags.None && (item.Flags & ItemFlags.Equipped) == ItemFlags.None)
                            {
                                return DropUnneededEquipmentJobFactory.Instance.MakeJob(TribeId, item, world);
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Zero with no job. CanDoJobBefore rejects a job-reported int.MaxValue.
        /// </summary>
        private int EstimatedUpdatesRemainingOnCurrentJob(AgentInteractable inWorld)
        {
            if (job == null)
            {
                return 0;
            }
            return job.EstimatedUpdatesRemaining(this, inWorld);
        }

        /// <summary>
        /// The topic itself is recorded as the reason.
        /// </summary>
        internal void LearnKnowledge(ThingId id, FixedPoint gain)
        {
            LearnKnowledge(id, gain, id);
        }

        internal void LearnKnowledge(ThingId id, FixedPoint gain, ThingId reason)
        {
            LearnKnowledgeInternal(id, gain * KnowledgeGainRate(), reason);
        }

        /// <summary>
        /// Study uses Empathy and Understanding where ordinary learning uses Wisdom and Perception.
        /// </summary>
        internal void LearnStudyKnowledge(ThingId id, FixedPoint gain, ThingId reason)
        {
            LearnKnowledgeInternal(id, gain * StudyKnowledgeGainRate(), reason);
        }

        /// <summary>
        /// Missing knowledge returns a new Knowledge that is not stored in the dictionary.
        /// </summary>
        internal Knowledge GetKnowledge(ThingId id)
        {
            Knowledge knowing;
            if (knowledge.TryGetValue(id, out knowing))
            {
                return knowing;
            }
            else
            {
                return new Knowledge(id);
            }
        }

        internal FixedPoint KnowledgeOf(ThingId id)
        {
            return GetKnowledge(id).Value;
        }

        internal FixedPoint TeachingRate()
        {
            // Those with strongest socialising skill make the best teachers
            return EffectiveSkill(ThingId.SkillSocialising) / FixedPoint.FromInt(RateDenominator);
        }

        /// <summary>
        /// Existing knowledge learns more; a new topic starts at the gain. Either way, learning
        /// shifts mood according to the agent's attitude toward the topic.
        /// </summary>
        private void LearnKnowledgeInternal(ThingId id, FixedPoint gain, ThingId reason)
        {
            Knowledge knowing;
            if (knowledge.TryGetValue(id, out knowing))
            {
                knowing.Learn(gain, reason);
            }
            else
            {
                knowledge.Add(id, new Knowledge(id, gain));
            }
            // Knowing about things is enjoyable
            AdjustMoodForPreference(id, Preference.MoodChange * gain);
        }

        /// <summary>
        /// Averages five characteristics and divides by 90: all five at 45 sum to 225 and give 0.5.
        /// </summary>
        private FixedPoint KnowledgeGainRate()
        {
            return (Intelligence + Logic + Visualisation + Wisdom + Perception) / FixedPoint.FromInt(450); // 5 * RateDenominator
        }

        private FixedPoint StudyKnowledgeGainRate()
        {
            return (Intelligence + Logic + Visualisation + Empathy + Understanding) / FixedPoint.FromInt(450); // 5 * RateDenominator
        }

        /// <summary>
        /// Ties keep the earlier entry. The best entry must still exceed Knowledge.Poor, otherwise
        /// null is returned, as it is with no knowledge.
        /// </summary>
        private Knowledge HighestKnowledge()
        {
            if (knowledge.Count > 0)
            {
                Knowledge best = knowledge.Values.Aggregate((agg, next) => next.Value > agg.Value ? next : agg);
                if (best.Value > Knowledge.Poor)
                {
                    return best;
                }
            }
            return null;
        }

        private void UpdateKnowledge(FixedPoint deltaSeconds)
        {
            foreach (Knowledge knows in knowledge.Values)
            {
                knows.Update(deltaSeconds);
            }
        }

        /// <summary>
        /// Only topics with a stored preference affect mood. The change is (attitude − Indifferent)
        /// × change, so indifference changes nothing. The wording follows the real change after
        /// Mood clamps it, and changes within TinyChange either way record no story.
        /// </summary>
        internal void AdjustMoodForPreference(ThingId id, FixedPoint change)
        {
            Preference preference;
            if (preferences.TryGetValue(id, out preference))
            {
                var previousMood = MoodValue;
                mood.AdjustMood((preference.Attitude - Preference.Indifferent) * change, id);
                FixedPoint moodChange = MoodValue - previousMood;
                if (moodChange > Mood.TinyChange)
                {
                    string description;
                    if (moodChange >= Mood.LargeChange)
                    {
                        description = "Displayed Legendary Enjoyment of {0}.";
                    }
                    else if (moodChange >= Mood.MediumChange)
                    {
                        description = "Really enjoyed talking about {0}.";
                    }
                    else if (moodChange >= Mood.SmallChange)
                    {
                        description = "Felt some interest in {0}.";
                    }
                    else
                    {
                        description = "Got to know about {0}.";
                    }
                    AddStoryEvent(ThingId.ActivityLearn, string.Format(description, Words.NameOf(id)), moodChange);
                }
                else if (moodChange < -Mood.TinyChange)
                {
                    string description;
                    if (moodChange <= -Mood.LargeChange)
                    {
                        description = "Deeply upset by {0}.";
                    }
                    else if (moodChange <= -Mood.MediumChange)
                    {
                        description = "Is going to avoid {0} as much as they can.";
                    }
                    else if (moodChange <= -Mood.SmallChange)
                    {
                        description = "Got bored by {0}.";
                    }
                    else
                    {
                        description = "Ignored {0}.";
                    }
                    AddStoryEvent(ThingId.ActivityLearn, string.Format(description, Words.NameOf(id)), moodChange);
                }
            }
        }

        /// <summary>
        /// The base lift is LargeChange when mood is below Normal, else SmallChange, doubled in
        /// private. It is then scaled by the relationship, own Charisma and the other's Empathy,
        /// each over 90. Example: all three at 90 keep the base, and a relationship of 45 halves
        /// it.
        /// </summary>
        internal void AdjustMoodForExpressingFeelingTo(Agent other, bool isPrivate)
        {
            FixedPoint initialMoodChange = MoodValue < Mood.Normal ? Mood.LargeChange : Mood.SmallChange;
            if (isPrivate)
            {
                initialMoodChange *= FixedPoint.FromInt(2);
            }
            FixedPoint relationshipValue = RelationshipWith(other).Value / FixedPoint.FromInt(RateDenominator);
            FixedPoint selfCharismaValue = Charisma / FixedPoint.FromInt(RateDenominator);
            FixedPoint otherEmpathyValue = other.Empathy / FixedPoint.FromInt(RateDenominator);
            ImproveMood(initialMoodChange * relationshipValue * selfCharismaValue * otherEmpathyValue, ThingId.ActivityEmpathise);
        }

        /// <summary>
        /// Only lifts mood and records a story when the other agent's mood is at least Normal.
        /// </summary>
        internal void AdjustMoodForJokingWith(Agent other, bool isPrivate)
        {
            FixedPoint moodChange = MoodChangeForEmpathisingWith(other, isPrivate);
            if (other.MoodValue >= Mood.Normal)
            {
                AddStoryEventForJokingWith(moodChange, other);
                ImproveMood(moodChange, ThingId.ActivityJoke);
            }
        }

        /// <summary>
        /// Empathising with someone below Normal mood lowers own mood by the amount it would
        /// otherwise have raised it. The story receives the negated value so it reads as a bad
        /// conversation.
        /// </summary>
        internal void AdjustMoodForEmpathisingWith(Agent other, bool isPrivate)
        {
            FixedPoint moodChange = MoodChangeForEmpathisingWith(other, isPrivate);
            if (other.MoodValue < Mood.Normal)
            {
                AddStoryEventForEmpathising(-moodChange, other); // Negate because mood was expected to improve
                LowerMood(moodChange, ThingId.ActivityEmpathise);
            }
            else if (other.MoodValue >= Mood.Normal)
            {
                AddStoryEventForEmpathising(moodChange, other);
                ImproveMood(moodChange, ThingId.ActivityEmpathise);
            }
        }

        /// <summary>
        /// severity is damage over target max health, clamped to 0–1. A kill weighs 3; an injury
        /// weighs 0.5 + 0.3 × severity. inflictiveness is (Characteristic.Poor − Empathy) × 0.1,
        /// plus (Indifferent − attitude) × 0.1 when the agent has a preference for the target's id.
        /// Empathy above Poor makes it negative and lowers mood, while a disliked target pushes it
        /// up. Example: 20 damage against 80 max health gives severity 0.25 and weight 0.575.
        /// </summary>
        internal void AdjustMoodForCausingInjury(Acting target, FixedPoint damageAmount, bool didKill)
        {
            FixedPoint severity = FixedPoint.Clamp(damageAmount / target.MaxHealth, FixedPoint.Zero, FixedPoint.One);
            FixedPoint itsOkay = didKill ? FixedPoint.FromFloat(3.0f) : FixedPoint.FromFloat(0.5f) + (severity * InflictInjuryMoodFactor);
            FixedPoint inflictiveness = (Characteristic.Poor - Empathy) * InflictInjuryEmpathyMoodFactor;
            Preference preference;
            if (preferences.TryGetValue(target.Id, out preference))
            {
                inflictiveness += (Preference.Indifferent - preference.Attitude) * InflictInjuryPreferenceMoodFactor;
            }
            FixedPoint moodChange = inflictiveness * itsOkay;
            mood.AdjustMood(moodChange, ThingId.ActivityMelee);
        }

        /// <summary>
        /// Public insults count double. The strength is then scaled by the insulter's Charisma and
        /// own Empathy, each over 90, and the story is recorded before mood drops.
        /// </summary>
        internal void LowerMoodForBeingInsultedBy(Agent other, FixedPoint insultStrength, bool isPrivate)
        {
            FixedPoint personCharisma = other.Charisma / FixedPoint.FromInt(RateDenominator);
            FixedPoint selfEmpathy = Empathy / FixedPoint.FromInt(RateDenominator);
            if (!isPrivate)
            {
                insultStrength *= FixedPoint.FromInt(2);
            }
            insultStrength *= personCharisma * selfEmpathy;

            AddStoryEventForInsult(insultStrength, other);

            LowerMood(insultStrength, ThingId.ScienceInsult);
        }

        /// <summary>
        /// Jealousy grows with the threat's charisma lead, with weak ties to the threat and with
        /// strong ties to the contested agent. Example: equal charisma gives 1, relationship 0 with
        /// the threat gives 2, and relationship 90 with the other gives 1, so the factor is twice
        /// strengthOfFeeling. RelationshipWith creates any missing relationship here.
        /// </summary>
        internal void FeelJealousOf(Agent threat, Agent toRelationshipWith, FixedPoint strengthOfFeeling)
        {
            FixedPoint relativeStrength = threat.Charisma / FixedPoint.FromInt(RateDenominator) - Charisma / FixedPoint.FromInt(RateDenominator) + FixedPoint.One;
            FixedPoint relativeLoyalty = FixedPoint.FromInt(2) - RelationshipWith(threat).Value / FixedPoint.FromInt(RateDenominator);
            FixedPoint relativeLikeness = RelationshipWith(toRelationshipWith).Value / FixedPoint.FromInt(RateDenominator);

            FixedPoint jealousyFactor = strengthOfFeeling * relativeStrength * relativeLoyalty * relativeLikeness;

            RelationshipWith(threat).Deteriorate(jealousyFactor, ThingId.AgentRelationship);
            LowerMood(jealousyFactor, ThingId.AgentRelationship);
        }

        /// <summary>
        /// Failure costs SmallChange × (Values.Max − Determination) / 90, so more determined agents
        /// lose less mood.
        /// </summary>
        internal void AdjustMoodForJobCompletion(ThingId job, bool didSucceed)
        {
            if (didSucceed)
            {
                ImproveMood(Mood.MediumChange, job);
            }
            else
            {
                LowerMood(Mood.SmallChange * (Values.Max - Determination) / FixedPoint.FromInt(RateDenominator), job);
            }
        }

        /// <summary>
        /// MediumChange, doubled in private, times five ratios over 90: relationship, the other's
        /// Charisma, the other's Understanding, own Empathy and own Understanding. Any one of them
        /// at 45 halves the result.
        /// </summary>
        private FixedPoint MoodChangeForEmpathisingWith(Agent other, bool isPrivate)
        {
            FixedPoint result = Mood.MediumChange;
            if (isPrivate)
            {
                result *= FixedPoint.FromInt(2);
            }
            FixedPoint relationship = RelationshipWith(other).Value / FixedPoint.FromInt(RateDenominator);
            FixedPoint charisma = other.Charisma / FixedPoint.FromInt(RateDenominator);
            FixedPoint otherUnderstanding = other.Understanding / FixedPoint.FromInt(RateDenominator);
            FixedPoint understanding = Empathy / FixedPoint.FromInt(RateDenominator);
            FixedPoint selfUnderstanding = Understanding / FixedPoint.FromInt(RateDenominator);
            result *= relationship * charisma * otherUnderstanding * understanding * selfUnderstanding;

            return result;
        }

        private void AdjustMoodForSkillUse(ThingId id, FixedPoint change)
        {
            AdjustMoodForPreference(id, change);
            SkillInfluences.AdjustMoodForSkillCharacteristics(id, this, change);
        }

        /// <summary>
        /// Only a known agent lowers mood, by Mood.Death plus how far the relationship exceeds
        /// Indifferent. A loss of at least LongTermFactor also adds a lasting modifier with
        /// duration dampening.IntValue and size −dampening / LongTermFactor. Returns zero for
        /// strangers, so OnAgentDied then records zero significance.
        /// </summary>
        private FixedPoint LowerMoodForDeath(Agent deadAgent, string description)
        {
            FixedPoint dampening = FixedPoint.Zero;
            if (HasRelationshipWith(deadAgent))
            {
                FixedPoint personalDampening = RelationshipWith(deadAgent).Value - Relationship.Indifferent;
                dampening = Mood.Death + personalDampening;
                LowerMood(dampening, ThingId.ActivityDeath);
                if (dampening >= MoodModifier.LongTermFactor)
                {
                    int duration = dampening.IntValue;
                    FixedPoint size = -(dampening / MoodModifier.LongTermFactor);
                    MoodModifier modifier = new MoodModifier(ThingId.ActivityDeath, description, size, duration);
                    mood.AddModifier(modifier);
                }
            }
            return dampening;
        }

        private void ImproveMood(FixedPoint improvement, ThingId reason)
        {
            // Mustn't go beyond max mood (checked within)
            mood.AdjustMood(improvement, reason);
        }

        private void LowerMood(FixedPoint reduction, ThingId reason)
        {
            // Mustn't go below minimum mood (checked within)
            mood.AdjustMood(-reduction, reason);
        }

        public void Eat(Item item, FixedPoint amount)
        {
            // WillSatisfyNeed runs before Satiate so it sees the need level from before eating.
            WillSatisfyNeed(ThingId.NeedHunger, amount);
            AddStoryEventForEating(item);
            needs[ThingId.NeedHunger].Satiate(amount, item.Id);
        }

        public void Drink(Item item, FixedPoint amount)
        {
            WillSatisfyNeed(ThingId.NeedThirst, amount);
            AddStoryEventForDrinking(item.Id, item.Material);
            needs[ThingId.NeedThirst].Satiate(amount, item.Id);
        }

        /// <summary>
        /// Drinking water directly credits the water resource as the material, with no item id.
        /// </summary>
        public void DrinkWater(FixedPoint amount)
        {
            WillSatisfyNeed(ThingId.NeedThirst, amount);
            AddStoryEventForDrinking(ThingId.Invalid, ThingId.NaturalResourceWater);
            needs[ThingId.NeedThirst].Satiate(amount, ThingId.NaturalResourceWater);
        }

        /// <summary>
        /// Marks the agent asleep before satisfying the need; only Wake clears it.
        /// </summary>
        public void Sleep(FixedPoint amount)
        {
            IsSleeping = true;
            WillSatisfyNeed(ThingId.NeedSleeping, amount);
            needs[ThingId.NeedSleeping].Satiate(amount, ThingId.NeedSleeping);
        }

        public void Wake()
        {
            IsSleeping = false;
        }

        internal void SatiateSocial(FixedPoint amount)
        {
            WillSatisfyNeed(ThingId.NeedSocialising, amount);
            needs[ThingId.NeedSocialising].Satiate(amount, ThingId.NeedSocialising);
        }

        /// <summary>
        /// Desperate means at or above Need.Desperate.
        /// </summary>
        internal bool HasDesperateNeed()
        {
            foreach (Need need in needs.Values)
            {
                if (need.Value >= Need.Desperate)
                {
                    return true;
                }
            }
            return false;
        }

        internal bool HasLifeThreateningNeed()
        {
            foreach (Need need in needs.Values)
            {
                if (need.IsLifeThreatening)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first desperate need in the dictionary's enumeration, or Invalid.
        /// </summary>
        internal ThingId FirstDesperateNeedId()
        {
            foreach (Need need in needs.Values)
            {
                if (need.Value >= Need.Desperate)
                {
                    return need.Id;
                }
            }
            return ThingId.Invalid;
        }

        internal bool IsDesperate(ThingId needId)
        {
            return needs[needId].Value >= Need.Desperate;
        }

        internal void AllowNeedJobsFor(Provision failReason)
        {
            foreach (Need need in needs.Values)
            {
                need.AllowSatisfactionJobFor(failReason);
            }
        }

        internal FixedPoint NeedValue(ThingId need)
        {
            return needs[need].Value;
        }

        /// <summary>
        /// For each need: update it, shift mood by its modifier for the tick, warn when it first
        /// becomes life-threatening, and kill the agent when it becomes terminal.
        /// </summary>
        private void UpdateNeeds(FixedPoint deltaSeconds, AgentInteractable world)
        {
            foreach (KeyValuePair<ThingId, Need> needPair in needs)
            {
                ThingId needId = needPair.Key;
                Need need = needPair.Value;
                bool wasLifeThreatening = need.IsLifeThreatening;
                need.Update(TribeId, deltaSeconds, world);

                FixedPoint moodModifier = need.MoodModifier();
                if (moodModifier != FixedPoint.Zero)
                {
                    // The tick length used here is capped at Need.Max before it multiplies the
                    // modifier.
                    FixedPoint capped = FixedPoint.Min(Need.Max, deltaSeconds);
                    FixedPoint build = moodModifier * capped * Mood.NeedMoodModifierFactor;
                    mood.AdjustMood(build, needId);
                }

                // Fires only on the transition into a life-threatening state, adding a story event
                // and a mood modifier of duration 10.
                if (!wasLifeThreatening && need.IsLifeThreatening)
                {
                    AddStoryEvent(needId, "Dying of " + need.TerminalDescription + "!", -Mood.LifeThreateningNeedSignificance);
                    string description = "Suffered terrible " + need.TerminalDescription;
                    int duration = 10;
                    FixedPoint size = -Mood.LifeThreateningNeedMoodModifier;
                    MoodModifier modifier = new MoodModifier(needId, description, size, duration);
                    mood.AddModifier(modifier);
                }
                // A terminal need queues damage equal to the current health and stops processing
                // the remaining needs this tick.
                if (need.IsTerminal)
                {
                    TakeDamage(Health, need.Id, need.TerminalDescription, world);
                    return;
                }
            }
        }

        /// <summary>
        /// Only a need above Normal gives a lift. extent is the share of the need met, capped at
        /// one, and curve 5 turns the need's level relative to Need.Max into the lift factor.
        /// Example: a need of 60 satisfied by 30 gives extent 0.5.
        /// </summary>
        private void WillSatisfyNeed(ThingId needId, FixedPoint amount)
        {
            FixedPoint previousValue = needs[needId].Value;
            if (previousValue > Need.Normal)
            {
                FixedPoint extent = amount / previousValue;
                if (extent > FixedPoint.One)
                {
                    extent = FixedPoint.One;
                }
                FixedPoint need = previousValue / Need.Max; // 0 == satisfied, 1 == maximally desperate
                FixedPoint oppositeNeed = Values.RelationCurves[5].Invoke(need); // 1 == safe => no need => no improvement, 0 == desperate => huge need => big improvement
                ImproveMood(extent * oppositeNeed * Need.MoodImprovement, needId);
            }
        }

        /// <summary>
        /// Replaces any existing preference for id.
        /// </summary>
        internal void SetPreferenceFor(ThingId id, FixedPoint attitude)
        {
            preferences[id] = new Preference(id, attitude);
        }

        /// <summary>
        /// Shifts the attitude by attitude × Empathy / 90, creating the preference at Indifferent
        /// plus that amount if it did not exist; Empathy 45 halves the effect.
        /// </summary>
        internal void InspirePassionAbout(ThingId id, FixedPoint attitude, Agent inspirer)
        {
            FixedPoint improvment = attitude * Empathy / FixedPoint.FromInt(RateDenominator);
            Preference preference;
            if (preferences.TryGetValue(id, out preference))
            {
                preference.AdjustAttitude(improvment, ThingId.ScienceInspire);
            }
            else
            {
                preferences.Add(id, new Preference(id, Preference.Indifferent + improvment));
            }
            string passion = "Inspired by " + inspirer.Name + " about " + Words.PluralOf(id).ToLower();
            AddStoryEvent(new List<ThingId>() { ThingId.ScienceInspire, id }, passion, improvment);
        }

        /// <summary>
        /// Indifferent when no preference is stored.
        /// </summary>
        internal FixedPoint PreferenceFor(ThingId id)
        {
            Preference preference;
            if (preferences.TryGetValue(id, out preference))
            {
                return preference.Attitude;
            }
            return Preference.Indifferent;
        }

        internal bool Dislikes(ThingId id)
        {
            Preference preference;
            return preferences.TryGetValue(id, out preference) && preference.Attitude < Preference.Indifferent;
        }

        internal bool Likes(ThingId id)
        {
            Preference preference;
            return preferences.TryGetValue(id, out preference) && preference.Attitude > Preference.Indifferent;
        }

        internal bool WouldLaugh(ThingId about)
        {
            return Dislikes(about);
        }

        /// <summary>
        /// Picks with the world's per-tick random, so the choice is the same for every call within
        /// a tick; Invalid when nothing is disliked.
        /// </summary>
        internal ThingId RandomDislikedThing(AgentInteractable world)
        {
            List<ThingId> dislikeds = preferences.Values.Where(thing => thing.Attitude < Preference.Indifferent).Select(thing => thing.Id).ToList();
            if (dislikeds.Count > 0)
            {
                return dislikeds[world.RandomForTick % dislikeds.Count];
            }
            return ThingId.Invalid;
        }

        /// <summary>
        /// Intersects both agents' dislikes and picks one with the per-tick random; Invalid when
        /// there is no overlap.
        /// </summary>
        internal ThingId RandomMutuallyDislikedThing(Agent other, AgentInteractable world)
        {
            IEnumerable<ThingId> dislikeds = preferences.Values.Where(thing => thing.Attitude < Preference.Indifferent).Select(thing => thing.Id);
            IEnumerable<ThingId> othersDislikedThings = other.preferences.Values.Where(thing => thing.Attitude < Preference.Indifferent).Select(thing => thing.Id);
            List<ThingId> sharedDislikeds = dislikeds.Where(thing => othersDislikedThings.Contains(thing)).ToList();
            if (sharedDislikeds.Count > 0)
            {
                return sharedDislikeds[world.RandomForTick % sharedDislikeds.Count];
            }
            return ThingId.Invalid;
        }

        private void UpdatePreferences(FixedPoint deltaSeconds)
        {
            foreach (Preference preference in preferences.Values)
            {
                preference.Update(deltaSeconds);
            }
        }

        /// <summary>
        /// Entries without a unique id are kept only if an agent with the same name exists. Each
        /// Relationship is built with the full agent list.
        /// </summary>
        internal void CreateRelationships(AgentState state, List<Agent> agents)
        {
            foreach (RelationshipState relationship in state.Relationships)
            {
                if (string.IsNullOrEmpty(relationship.AgentUniqueId))
                {
                    // Useful when testing, very rarely useful during a game because live agents are discovered immediately
                    if (!agents.Select(a => a.Name).Contains(relationship.AgentName))
                    {
                        continue;
                    }
                }
                relationships.Add(new Relationship(relationship, agents));
            }
        }

        /// <summary>
        /// Fills in Agent for relationships left unresolved after loading, matching by UniqueId;
        /// those still unmatched stay null.
        /// </summary>
        internal void UpdateRelationships(IEnumerable<Agent> agents)
        {
            foreach (Relationship missing in relationships.Where(relationship => relationship.Agent == null))
            {
                Agent missingAgent = agents.FirstOrDefault(agent => agent.UniqueId == missing.AgentUniqueId);
                if (missingAgent != null)
                {
                    missing.Agent = missingAgent;
                }
            }
        }

        /// <summary>
        /// Looks up without creating, unlike RelationshipWith.
        /// </summary>
        internal bool HasRelationshipWith(Agent other)
        {
            return relationships.Find(r => r.Agent == other) != null;
        }

        /// <summary>
        /// Finds or creates: an unknown agent gets a new relationship added to the list, so merely
        /// reading a value also introduces the agent.
        /// </summary>
        internal Relationship RelationshipWith(Agent other)
        {
            Relationship relationship = relationships.Find(r => r.Agent == other);
            if (relationship == null)
            {
                relationship = new Relationship(other);
                relationships.Add(relationship);
            }
            return relationship;
        }

        /// <summary>
        /// Records meeting, with zero significance, only on first contact.
        /// </summary>
        internal void AddRelationship(Agent other)
        {
            if (!HasRelationshipWith(other))
            {
                AddStoryEvent(ThingId.SkillSocialising, $"Met {other.Name}", FixedPoint.Zero);
                relationships.Add(new Relationship(other));
            }
        }

        internal void ImproveRelationship(Agent other, FixedPoint gain)
        {
            ImproveRelationship(other, gain, ThingId.NeedSocialising);
        }

        /// <summary>
        /// Gain is first scaled by Empathy over 90. The relationship gets a bonus when mood is
        /// above Content, or a penalty when mood is below Discontented, floored at MinPositive so
        /// it always improves. Own mood rises by the unbonused gain, and the story wording follows
        /// the measured change.
        /// </summary>
        internal void ImproveRelationship(Agent other, FixedPoint gain, ThingId reason)
        {
            gain *= Empathy / FixedPoint.FromInt(RateDenominator);
            FixedPoint bonusGain = gain;
            if (MoodValue > Mood.Content)
            {
                bonusGain += Relationship.MoodChange * (MoodValue - Mood.Content);
            }
            else if (MoodValue < Mood.Discontented)
            {
                bonusGain = bonusGain - (Relationship.MoodChange * (Mood.Discontented - MoodValue));
                if (bonusGain < FixedPoint.MinPositive)
                {
                    bonusGain = FixedPoint.MinPositive;
                }
            }
            RelationshipWith(other).Improve(bonusGain, reason);
            FixedPoint start = MoodValue;
            ImproveMood(gain, ThingId.NeedSocialising);
            FixedPoint moodChange = MoodValue - start;
            if (moodChange > Mood.TinyChange)
            {
                string description;
                if (moodChange >= Mood.LargeChange)
                {
                    description = "Had a heart flutter over {0}.";
                }
                else if (moodChange >= Mood.MediumChange)
                {
                    description = "Had warm feelings for {0}.";
                }
                else if (moodChange >= Mood.SmallChange)
                {
                    description = "Felt much better about {0}.";
                }
                else
                {
                    description = "Got to know {0} a bit better.";
                }
                AddStoryEvent(ThingId.SkillSocialising, string.Format(description, other.FirstName), moodChange);
            }
        }

        internal void DeteriorateRelationship(Agent other, FixedPoint reduction)
        {
            DeteriorateRelationship(other, reduction, ThingId.NeedSocialising);
        }

        /// <summary>
        /// Mirror of ImproveRelationship: bad mood deepens the damage, good mood softens it down to
        /// MinPositive, and own mood falls by the unbonused reduction.
        /// </summary>
        internal void DeteriorateRelationship(Agent other, FixedPoint reduction, ThingId reason)
        {
            reduction *= Empathy / FixedPoint.FromInt(RateDenominator);
            FixedPoint bonusReduction = reduction;
            FixedPoint baseReduction = reduction;
            if (MoodValue < Mood.Discontented)
            {
                bonusReduction += Relationship.MoodChange * (Mood.Discontented - MoodValue);
            }
            else if (MoodValue > Mood.Content)
            {
                bonusReduction = bonusReduction - (Relationship.MoodChange * (MoodValue - Mood.Content));
                if (bonusReduction < FixedPoint.MinPositive)
                {
                    bonusReduction = FixedPoint.MinPositive;
                }
            }
            RelationshipWith(other).Deteriorate(bonusReduction, reason);
            FixedPoint start = MoodValue;
            LowerMood(baseReduction, ThingId.NeedSocialising);
            FixedPoint moodChange = MoodValue - start;
            if (moodChange < -Mood.TinyChange)
            {
                string description;
                if (moodChange <= -Mood.LargeChange)
                {
                    description = "Got really angry with {0}.";
                }
                else if (moodChange <= -Mood.MediumChange)
                {
                    description = "Was upset by {0}.";
                }
                else if (moodChange <= -Mood.SmallChange)
                {
                    description = "Was slighted by {0}.";
                }
                else
                {
                    description = "Would rather not see any more of {0}.";
                }
                AddStoryEvent(ThingId.SkillSocialising, string.Format(description, other.FirstName), moodChange);
            }
        }

        /// <summary>
        /// False when no relationship exists; otherwise true only when the value is strictly above
        /// amount.
        /// </summary>
        internal bool Likes(Agent other, FixedPoint amount)
        {
            Relationship knowledge = relationships.Find(r => r.Agent == other);
            if (knowledge == null)
            {
                return false;
            }
            return knowledge.Value > amount;
        }

        internal bool Dislikes(Agent other, FixedPoint amount)
        {
            Relationship knowledge = relationships.Find(r => r.Agent == other);
            if (knowledge == null)
            {
                return false;
            }
            return knowledge.Value < amount;
        }

        /// <summary>
        /// Matches by the Id of the resolved agent, so relationships whose Agent is null are never
        /// removed here.
        /// </summary>
        internal void RemoveRelationshipWith(ThingId agentId)
        {
            Relationship relationship = relationships.FirstOrDefault(r => r.Agent?.Id == agentId);
            if (relationship != null)
            {
                relationships.Remove(relationship);
            }
        }

        private void UpdateRelationships(FixedPoint deltaSeconds)
        {
            foreach (Relationship knows in relationships)
            {
                knows.Update(deltaSeconds);
            }
        }

        /// <summary>
        /// Turns saved bonds into live ones when the bonded actor is found by unique id, and tells
        /// the bonded side too. Found states are removed after the loop because changing a HashSet
        /// during its foreach throws.
        /// </summary>
        private void MakeBondsFromState(Dictionary<string, Acting> actorsById)
        {
            List<BondState> foundActors = new List<BondState>();
            foreach (BondState bondState in bonderStates)
            {
                Acting bonded;
                if (actorsById.TryGetValue(bondState.BondedUniqueId, out bonded))
                {
                    Bonds.Bond bond = Bonds.Bond.MakeBond(bondState.Type, this, bonded);
                    bonderBonds.Add(bond);
                    bonded.AddAsBonded(bond);
                    foundActors.Add(bondState);
                }
            }
            foreach (BondState bondState in foundActors)
            {
                bonderStates.Remove(bondState);
            }
        }

        internal void Toggle(ResponsibilityFlags responsibility, bool on)
        {
            if (on)
            {
                Assign(responsibility);
            }
            else
            {
                Remove(responsibility);
            }
        }

        internal void Assign(ResponsibilityFlags responsibility)
        {
            responsibilities |= responsibility;
        }

        /// <summary>
        /// Clearing a responsibility also unequips every item that has any of its equipment bits,
        /// which makes those items candidates for DropUnneededEquipment.
        /// </summary>
        internal void Remove(ResponsibilityFlags responsibility)
        {
            responsibilities &= ~responsibility;
            ItemFlags equipmentFlag;
            if (ResponsibilityEquipmentFlags.Values.TryGetValue(responsibility, out equipmentFlag))
            {
                foreach (Item item in items)
                {
                    if ((item.Flags & equipmentFlag) != ItemFlags.None)
                    {
                        item.RemoveFlag(ItemFlags.Equipped);
                    }
                }
            }
        }

        /// <summary>
        /// Requires every bit of responsibility, so None always counts as held.
        /// </summary>
        internal bool HasResponsibility(ResponsibilityFlags responsibility)
        {
            return (responsibilities & responsibility) == responsibility;
        }

        internal int ResponsibilityCount()
        {
            return responsibilities.Count();
        }

        /// <summary>
        /// Average of the characteristic influence for the skill and the skill's own value:
        /// influence 60 and skill 40 give 50.
        /// </summary>
        public FixedPoint EffectiveSkill(ThingId skillId)
        {
            return (SkillInfluences.UseInfluence(skillId, CharacteristicValue) + skills[skillId].Value) / FixedPoint.FromInt(2);
        }

        /// <summary>
        /// The skill rises by gain × SkillGainRate, while mood is adjusted using the unscaled gain.
        /// </summary>
        internal void GainSkill(ThingId skillId, FixedPoint gain, ThingId reason)
        {
            skills[skillId].Gain(gain * SkillGainRate(skillId), reason);
            AdjustMoodForSkillUse(skillId, Preference.MoodChange * gain);
        }

        /// <summary>
        /// The rate is (knowledge of the skill + characteristic learning influence) / 180. At or
        /// below Skill.Essential it is also scaled by Aptitude / 45. Example: knowledge 30 and
        /// influence 60 give 0.5, and Aptitude 90 doubles that to 1.
        /// </summary>
        private FixedPoint SkillGainRate(ThingId skillId)
        {
            FixedPoint knowledgeRate = KnowledgeOf(skillId);
            FixedPoint influencesLearning = SkillInfluences.LearningInfluence(skillId, CharacteristicValue);
            FixedPoint current = skills[skillId].Value;
            FixedPoint gainScale = (knowledgeRate + influencesLearning) / FixedPoint.FromInt(180);
            if (current <= Skill.Essential)
            {
                gainScale *= Aptitude / FixedPoint.FromInt(45);
            }
            return gainScale;
        }

        private void UpdateSkills(FixedPoint deltaSeconds)
        {
            foreach (Skill skill in skills.Values)
            {
                skill.Update(deltaSeconds);
            }
        }

        internal int StoryYear
        {
            get
            {
                return story.CurrentYear;
            }
        }

        internal void CreateStory(StoryState storyState)
        {
            if (storyState == null)
            {
                // Maybe an older save file that didn't have stories, or a test that doesn't bother defining them
                story = new NullStory();
            }
            else
            {
                story = new Story(storyState);
            }
        }

        internal StoryState StoryState()
        {
            return story.State(Id);
        }

        internal void AddStoryEvent(ThingId thingId, string description, FixedPoint significance)
        {
            AddStoryEvent(new List<ThingId> { thingId }, description, significance);
        }

        /// <summary>
        /// Each event records the agent's Location at the moment it is added.
        /// </summary>
        public void AddStoryEvent(List<ThingId> thingsInvolved, string description, FixedPoint significance)
        {
            StoryEvent storyEvent = new StoryEvent(thingsInvolved, significance, description, Location);
            story.AddEvent(storyEvent);
            Log.Debug("S:" + FirstName + ": " + description, 256);
        }

        /// <summary>
        /// Largest Likes value across company, starting from zero, so an empty group or one with
        /// only negative values gives zero.
        /// </summary>
        private FixedPoint MostLikedAmongst(IEnumerable<Agent> company)
        {
            return company.Aggregate(FixedPoint.Zero, (max, current) => max > Likes(current) ? max : Likes(current));
        }

        /// <summary>
        /// Routes end-of-job effects by skill, and the layout of details depends on it. Building:
        /// the building, then materials. Mining: a building id (zero when none), then the material.
        /// Farming and forestry: the subject, then the material. Crafting and butchering: the
        /// product or creature first. Fixed indexes throw if details is too short.
        /// </summary>
        public void AffectForFinishingJob(ThingId skill, List<ThingId> details, ItemFlags toolItemUsedFlags, bool didSucceed)
        {
            switch (skill)
            {
                case ThingId.SkillBuilding:
                    AffectForFinishingBuilding(details.FirstOrDefault(), details.Skip(1).ToList(), didSucceed);
                    break;
                case ThingId.SkillMining:
                    // A zero first detail means plain mining with no building.
                    bool isAddingABuilding = (uint)details.FirstOrDefault() != 0;
                    AffectForFinishingMining(isAddingABuilding, details.FirstOrDefault(), details[1], didSucceed);
                    break;
                case ThingId.SkillFarming:
                    FixedPoint farmingMoodScience = AffectForFarming(details[0], details[1], toolItemUsedFlags);
                    if (didSucceed)
                    {
                        // A story is recorded only for flags exactly equal to Sickle or Planter;
                        // skill and mood effects apply either way.
                        if (toolItemUsedFlags == ItemFlags.Sickle)
                        {
                            RecordHarvestingStoryEvent(details[0], details[1], farmingMoodScience);
                        }
                        else if (toolItemUsedFlags == ItemFlags.Planter)
                        {
                            RecordSowingStoryEvent(details[0], details[1], farmingMoodScience);
                        }
                    }
                    break;
                case ThingId.SkillForestry:
                    AffectForFinishingForestry(details[0], details[1], didSucceed);
                    break;
                case ThingId.SkillScience:
                case ThingId.SkillCrafting:
                    AffectForFinishingCrafting(skill, details[0], details.Skip(1).ToList());
                    break;
                case ThingId.SkillButchering:
                    AffectForFinishingButchering(skill, details[0], details.Skip(1).ToList());
                    break;
                default:
                    Log.Debug("Unexpected job skill", 1);
                    break;
            }
        }

        public void AffectForSuccessfulMeleeAttack(Acting target, FixedPoint damageAmount, bool didKill)
        {
            FixedPoint meleeMoodScience = AffectForMeleeAttack(target, damageAmount, didKill);
            RecordMeleeStoryEvent(target, didKill, meleeMoodScience);
        }

        /// <summary>
        /// Builds a duel job at priority 176 around a melee activity; an agent that already has a
        /// job throws.
        /// </summary>
        public void ContinueMelee(Acting target)
        {
            MeleeActivity melee = new MeleeActivity(this, (_) => target);
            List<Activity> activities = new List<Activity>() { melee };
            if (job == null)
            {
                SetJob(new Job(TribeId, "Melee Attack", "Failed to melee", 176, activities, 1, JobIndicatorId.Duel, (_, __) => true, target.Location, ItemFlags.None));
            }
            else
            {
                throw new Exception("Agents should only continue melees when being loaded from state.");
            }
        }

        /// <summary>
        /// Entertains each other agent within earshot, passing the whole group so each pairing can
        /// be compared with the rest.
        /// </summary>
        public void Entertain(FixedPoint deltaSeconds, ActivityInteractable world)
        {
            IEnumerable<Agent> company = world.Agents.OthersWithinEarshot(this, world);
            foreach (Agent companion in company)
            {
                Entertain(companion, deltaSeconds, company, world);
            }
        }

        /// <summary>
        /// Relationship gains come in three tiers. They are largest when both prefer each other
        /// over everyone present and everyone in the world, medium when both prefer each other over
        /// everyone present, and small when both merely like each other.
        /// </summary>
        private void Entertain(Agent companion, FixedPoint deltaSeconds, IEnumerable<Agent> company, ActivityInteractable world)
        {
            if (Likes(companion) > FixedPoint.Zero)
            {
                ImproveMood();
                companion.ImproveMood();
            }
            IEnumerable<Agent> otherCompany = company.Where(a => a != companion);
            if (Likes(companion) > MostLikedAmongst(otherCompany) && Likes(companion) > MostLikedAmongst(world.Agents.AllAgentsExcluding(companion)) &&
                companion.Likes(this) > companion.MostLikedAmongst(otherCompany) && companion.Likes(this) > companion.MostLikedAmongst(world.Agents.AllAgentsExcluding(this)))
            {
                ImproveRelationship(companion, deltaSeconds * Relationship.LargeChange * Likes(companion) * companion.Likes(this), ThingId.ScienceEntertain);
                companion.ImproveRelationship(this, deltaSeconds * Relationship.LargeChange * Likes(companion) * companion.Likes(this), ThingId.ScienceEntertain);
            }
            else if (Likes(companion) > MostLikedAmongst(otherCompany) && companion.Likes(this) > companion.MostLikedAmongst(otherCompany))
            {
                ImproveRelationship(companion, deltaSeconds * Relationship.MediumChange * Likes(companion) * companion.Likes(this), ThingId.ScienceEntertain);
                companion.ImproveRelationship(this, deltaSeconds * Relationship.MediumChange * Likes(companion) * companion.Likes(this), ThingId.ScienceEntertain);
            }
            else if (Likes(companion) > FixedPoint.Zero && companion.Likes(this) > FixedPoint.Zero)
            {
                ImproveRelationship(companion, deltaSeconds * companion.Personality.Extraversion * companion.Empathy * Relationship.SmallChange, ThingId.ScienceEntertain);
                companion.ImproveRelationship(this, deltaSeconds * EffectiveSkill(ThingId.SkillMusicianship) * companion.Empathy * Relationship.SmallChange, ThingId.ScienceEntertain);
            }
        }

        public void Idle(FixedPoint deltaSeconds, ActivityInteractable world)
        {
            IEnumerable<Agent> companion = world.Agents.OthersWithinEarshot(this, world);
            // Any agent within earshot ends idling here, so the random effects below apply only
            // when alone.
            if (companion.Count() > 0)
            {
                // Social activity
                return;
            }
            // Only two remainders of the per-tick random, out of 161, trigger anything.
            int simulationProgress = world.RandomForTick % 161;
            if (simulationProgress == 7 && companion.Count() > 2)
            {
                // Doing nothing can take you out of your shell
                LearnStudyKnowledge(ThingId.NeedSocialising, deltaSeconds * Knowledge.SmallGain, ThingId.ActivityIdle);
            }
            else if (simulationProgress == 3)
            {
                if (LikesVicinity(world))
                {
                    ImproveMood(deltaSeconds * Mood.MediumChange);
                }
                if (LikesCompany() && Is(ThingId.Extroversion) && companion.Count() > 3)
                {
                    // A good party
                    ImproveMood(deltaSeconds * FixedPoint.FromInt(companion.Count()) * Knowledge.SmallGain);
                }
            }
        }

        /// <summary>
        /// Skill and knowledge effects always apply; the story event is recorded only when the
        /// building succeeded.
        /// </summary>
        private void AffectForFinishingBuilding(ThingId building, List<ThingId> materials, bool didSucceed)
        {
            FixedPoint buildingMoodScience = AffectForBuilding(building, materials);
            if (didSucceed)
            {
                RecordBuildingStoryEvent(building, materials.FirstOrDefault(), buildingMoodScience);
            }
        }

        /// <summary>
        /// Skill, knowledge and completion mood always apply; the story event is recorded only on
        /// success.
        /// </summary>
        private void AffectForFinishingMining(bool isAddingABuilding, ThingId building, ThingId material, bool didSucceed)
        {
            FixedPoint miningMoodScience = AffectForMining(isAddingABuilding, building, material, didSucceed);
            if (didSucceed)
            {
                RecordMiningStoryEvent(isAddingABuilding, building, material, miningMoodScience);
            }
        }

        /// <summary>
        /// Gains always apply; the story is recorded only when the tree was chopped.
        /// </summary>
        private void AffectForFinishingForestry(ThingId tree, ThingId treeMaterial, bool didChop)
        {
            FixedPoint forestryMoodScience = AffectForForestry(tree, treeMaterial);
            if (didChop)
            {
                RecordForestryStoryEvent(tree, treeMaterial, forestryMoodScience);
            }
        }

        /// <summary>
        /// Crafting always records a story event.
        /// </summary>
        private void AffectForFinishingCrafting(ThingId skill, ThingId itemCrafted, List<ThingId> materials)
        {
            FixedPoint moodScience = AffectForCrafting(skill, itemCrafted, materials);
            RecordCraftingStoryEvent(skill, itemCrafted, materials, moodScience);
        }

        private void AffectForFinishingButchering(ThingId skill, ThingId creatureButchered, List<ThingId> details)
        {
            FixedPoint moodScience = AffectForButchering(skill, creatureButchered, details);
            RecordButcheringStoryEvent(skill, creatureButchered, details, moodScience);
        }

        /// <summary>
        /// Learning shifts mood through preferences, so the difference between starting and ending
        /// mood is returned and used as the story significance.
        /// </summary>
        private FixedPoint AffectForBuilding(ThingId building, List<ThingId> materials)
        {
            var startingMood = MoodValue;
            GainSkill(ThingId.SkillBuilding, Skill.MediumGain, ThingId.SkillBuilding);
            ImproveSkillCharacteristics(ThingId.SkillBuilding, Characteristic.MediumGain);
            LearnKnowledge(ThingId.SkillBuilding, Knowledge.MediumGain);
            LearnKnowledge(building, Knowledge.MediumGain, ThingId.SkillBuilding);
            foreach (ThingId material in materials)
            {
                LearnKnowledge(material, Knowledge.SmallGain, ThingId.SkillBuilding);
            }
            Item tool = ItemThatCan(ItemFlags.Hammer);
            if (tool != null)
            {
                LearnKnowledge(tool.Id, Knowledge.SmallGain, ThingId.SkillBuilding);
            }
            return MoodValue - startingMood;
        }

        // Assumes single material for now
        private void RecordBuildingStoryEvent(ThingId building, ThingId material, FixedPoint moodDelta)
        {
            List<ThingId> thingsInvolved = new List<ThingId>() { ThingId.SkillBuilding };
            Item tool = ItemThatCan(ItemFlags.Hammer);
            string buildingDescription = Words.IndefiniteArticleFor(building).ToLower();
            string buildingCategoryDescription = Words.NameOf(building).ToLower();
            string description = "Built " + buildingDescription + " " + buildingCategoryDescription;
            // BuildingWallType01 is described as ploughing and credits the planter instead of the
            // hammer.
            if (building == ThingId.BuildingWallType01)
            {
                description = "Ploughed " + buildingDescription + " " + buildingCategoryDescription;
                tool = ItemThatCan(ItemFlags.Planter);
            }
            // A zero material is left out of the wording but still listed among the things
            // involved.
            if ((int)material != 0)
            {
                description += " out of " + Words.NameOf(material).ToLower();
            }

            thingsInvolved.Add(building);
            thingsInvolved.Add(material);
            if (tool != null)
            {
                thingsInvolved.Add(tool.Id);
                description += " with my " + Words.NameOf(tool.Id).ToLower();
            }
            AddStoryEvent(thingsInvolved, description, moodDelta);
        }

        /// <summary>
        /// Unlike the other trades, mining also applies the job-completion mood change on success
        /// and on failure.
        /// </summary>
        private FixedPoint AffectForMining(bool isAddingABuilding, ThingId building, ThingId material, bool didSucceed)
        {
            var startingMood = MoodValue;
            GainSkill(ThingId.SkillMining, Skill.MediumGain, ThingId.SkillMining);
            ImproveSkillCharacteristics(ThingId.SkillMining, Characteristic.MediumGain);
            LearnKnowledge(ThingId.SkillMining, Knowledge.MediumGain);
            if (isAddingABuilding)
            {
                LearnKnowledge(building, Knowledge.SmallGain, ThingId.SkillMining);
            }
            LearnKnowledge(material, Knowledge.SmallGain, ThingId.SkillMining);
            Item tool = ItemThatCan(ItemFlags.Pick);
            if (tool != null)
            {
                LearnKnowledge(tool.Id, Knowledge.SmallGain, ThingId.SkillMining);
            }
            AdjustMoodForJobCompletion(ThingId.SkillMining, didSucceed);

            return MoodValue - startingMood;
        }

        // Assumes single material for now
        private void RecordMiningStoryEvent(bool isAddingABuilding, ThingId building, ThingId material, FixedPoint moodDelta)
        {
            List<ThingId> thingsInvolved = new List<ThingId>() { ThingId.SkillMining };
            Item pick = ItemThatCan(ItemFlags.Pick);
            string description;
            string materialDescription = Words.NameOf(material).ToLower();
            if (isAddingABuilding)
            {
                string buildingDescription = Words.IndefiniteArticleFor(building).ToLower();
                string buildingCategoryDescription = Words.NameOf(building).ToLower();

                thingsInvolved.Add(building);
                description = "Mined " + buildingDescription + " " + buildingCategoryDescription + " out of " + materialDescription;
            }
            else
            {
                description = "Mined " + materialDescription;
            }
            thingsInvolved.Add(material);
            if (pick != null)
            {
                thingsInvolved.Add(pick.Id);
                description += " with my " + Words.NameOf(pick.Id).ToLower();
            }
            AddStoryEvent(thingsInvolved, description, moodDelta);
        }

        private FixedPoint AffectForFarming(ThingId plantId, ThingId plantMaterial, ItemFlags itemTypeUsed)
        {
            var startingMood = MoodValue;
            GainSkill(ThingId.SkillFarming, Skill.SmallGain, ThingId.SkillFarming);
            ImproveSkillCharacteristics(ThingId.SkillFarming, Characteristic.SmallGain);
            LearnKnowledge(ThingId.SkillFarming, Knowledge.SmallGain);
            LearnKnowledge(plantId, Knowledge.MediumGain, ThingId.SkillFarming);
            LearnKnowledge(plantMaterial, Knowledge.MediumGain, ThingId.SkillFarming);
            Item tool = ItemThatCan(itemTypeUsed);
            if (tool != null)
            {
                LearnKnowledge(tool.Id, Knowledge.SmallGain, ThingId.SkillFarming);
            }
            return MoodValue - startingMood;
        }

        // Assumes single material for now
        private void RecordHarvestingStoryEvent(ThingId plantId, ThingId material, FixedPoint moodDelta)
        {
            List<ThingId> thingsInvolved = new List<ThingId>() { ThingId.SkillFarming, plantId, material };
            Item sickle = ItemThatCan(ItemFlags.Sickle);
            string materialDescription = Words.NameOf(material).ToLower();
            string plantDescription = Words.IndefiniteArticleFor(plantId).ToLower();
            string plantCategoryDescription = Words.NameOf(plantId).ToLower();
            string description = "Harvested " + materialDescription + " from " + plantDescription + " " + plantCategoryDescription;
            if (sickle != null)
            {
                thingsInvolved.Add(sickle.Id);
                description += " with my " + Words.NameOf(sickle.Id).ToLower();
            }
            AddStoryEvent(thingsInvolved, description, moodDelta);
        }

        // Assumes single material for now
        private void RecordSowingStoryEvent(ThingId plantId, ThingId material, FixedPoint moodDelta)
        {
            List<ThingId> thingsInvolved = new List<ThingId> { ThingId.SkillFarming, plantId, material };
            Item tool = ItemThatCan(ItemFlags.Planter);
            string description = "Sowed " + Words.NameOf(material).ToLower() + " seeds";
            if (tool != null)
            {
                thingsInvolved.Add(tool.Id);
                description += " with my " + Words.NameOf(tool.Id).ToLower();
            }
            AddStoryEvent(thingsInvolved, description, moodDelta);
        }

        private FixedPoint AffectForForestry(ThingId tree, ThingId treeMaterial)
        {
            var startingMood = MoodValue;
            GainSkill(ThingId.SkillForestry, Skill.MediumGain, ThingId.SkillForestry);
            ImproveSkillCharacteristics(ThingId.SkillForestry, Characteristic.MediumGain);
            LearnKnowledge(ThingId.SkillForestry, Knowledge.MediumGain);
            LearnKnowledge(tree, Knowledge.SmallGain, ThingId.SkillForestry);
            LearnKnowledge(treeMaterial, Knowledge.SmallGain, ThingId.SkillForestry);
            Item axe = ItemThatCan(ItemFlags.Axe);
            if (axe != null)
            {
                LearnKnowledge(axe.Id, Knowledge.SmallGain, ThingId.SkillForestry);
            }
            return MoodValue - startingMood;
        }

        // Assumes single material for now
        private void RecordForestryStoryEvent(ThingId tree, ThingId treeMaterial, FixedPoint moodDelta)
        {
            List<ThingId> thingsInvolved = new List<ThingId>() { ThingId.SkillForestry, tree, treeMaterial };
            Item axe = ItemThatCan(ItemFlags.Axe);
            string treeMaterialDescription = Words.IndefiniteArticleFor(treeMaterial).ToLower();
            string treeMaterialDescription1 = Words.NameOf(treeMaterial).ToLower();
            string treeDescription = Words.NameOf(tree).ToLower();
            string description = "Chopped down " + treeMaterialDescription + " " + treeMaterialDescription1 + " " + treeDescription;
            if (axe != null)
            {
                thingsInvolved.Add(axe.Id);
                description += " with my " + Words.NameOf(axe.Id).ToLower();
            }
            AddStoryEvent(thingsInvolved, description, moodDelta);
        }

        private FixedPoint AffectForCrafting(ThingId skill, ThingId itemCrafted, List<ThingId> materials)
        {
            FixedPoint startingMood = MoodValue;
            GainSkill(skill, Skill.MediumGain, skill);
            ImproveSkillCharacteristics(skill, Characteristic.MediumGain);
            LearnKnowledge(skill, Knowledge.MediumGain);
            LearnKnowledge(itemCrafted, Knowledge.MediumGain, skill);
            foreach (ThingId material in materials)
            {
                LearnKnowledge(material, Knowledge.SmallGain, skill);
            }
            return MoodValue - startingMood;
        }

        /// <summary>
        /// For CreatureSkinnableFriendly the real creature is the last detail, which is removed
        /// from a copy so it is not also learned as a product. Mood always shifts by 0.25 ×
        /// ((Characteristic.Average − Empathy) × 0.1 + (Indifferent − attitude) × 0.2), where the
        /// attitude term applies only when a preference for the creature exists.
        /// </summary>
        private FixedPoint AffectForButchering(ThingId skill, ThingId creatureButchered, List<ThingId> details)
        {
            FixedPoint startingMood = MoodValue;
            ThingId actualCreatureButchered = creatureButchered;
            List<ThingId> details1 = details;
            if (actualCreatureButchered == ThingId.CreatureSkinnableFriendly)
            {
                actualCreatureButchered = details.Last();
                details1 = new List<ThingId>(details);
                details1.RemoveAt(details.Count - 1);
            }
            GainSkill(skill, Skill.MediumGain, skill);
            ImproveSkillCharacteristics(skill, Characteristic.MediumGain);
            LearnKnowledge(skill, Knowledge.MediumGain);
            LearnKnowledge(actualCreatureButchered, Knowledge.MediumGain, skill);
            Item tool = ItemThatCan(ItemFlags.Skinner);
            if (tool != null)
            {
                LearnKnowledge(tool.Id, Knowledge.SmallGain, skill);
            }
            foreach (ThingId itemCrafted in details1)
            {
                LearnKnowledge(itemCrafted, Knowledge.SmallGain, skill);
            }
            FixedPoint itsOkay = FixedPoint.FromFloat(0.25f);
            FixedPoint inflictiveness = (Characteristic.Average - Empathy) * InflictInjuryEmpathyMoodFactor;
            Preference preference;
            if (preferences.TryGetValue(actualCreatureButchered, out preference))
            {
                inflictiveness += (Preference.Indifferent - preference.Attitude) * ButcherPreferenceMoodFactor;
            }
            FixedPoint moodChange = inflictiveness * itsOkay;
            mood.AdjustMood(moodChange, ThingId.SkillButchering);
            return MoodValue - startingMood;
        }

        /// <summary>
        /// Melee learning is small, and the weapon learned about is the fist when nothing is
        /// equipped.
        /// </summary>
        private FixedPoint AffectForMeleeAttack(Acting target, FixedPoint damageAmount, bool didKill)
        {
            FixedPoint startingMood = MoodValue;
            GainSkill(ThingId.SkillMelee, Skill.SmallGain, ThingId.SkillMelee);
            ImproveSkillCharacteristics(ThingId.SkillMelee, Characteristic.SmallGain);
            LearnKnowledge(ThingId.SkillMelee, Knowledge.TinyGain);
            ThingId weapon = Weapon();
            LearnKnowledge(weapon, Knowledge.TinyGain, ThingId.SkillMelee);
            LearnKnowledge(target.Id, Knowledge.SmallGain, ThingId.SkillMelee);
            AdjustMoodForCausingInjury(target, damageAmount, didKill);
            return MoodValue - startingMood;
        }

        /// <summary>
        /// Falls back to BodyPartsFist, so unarmed attacks still have an id.
        /// </summary>
        public ThingId Weapon()
        {
            Item weapon = WeaponItem();
            return weapon == null ? ThingId.BodyPartsFist : weapon.Id;
        }

        /// <summary>
        /// Attacking uses an equipped weapon first, then an equipped tool, then an equipped shield.
        /// </summary>
        public Item WeaponItem()
        {
            return ItemThatCan(ItemFlags.Weapon | ItemFlags.Equipped) ??
                   ItemThatCan(ItemFlags.Tool | ItemFlags.Equipped) ??
                   ItemThatCan(ItemFlags.Shield | ItemFlags.Equipped);
        }

        /// <summary>
        /// Parrying uses an equipped shield first, then an equipped weapon, then an equipped tool.
        /// </summary>
        public Item ParryItem()
        {
            return ItemThatCan(ItemFlags.Shield | ItemFlags.Equipped) ??
                   ItemThatCan(ItemFlags.Weapon | ItemFlags.Equipped) ??
                   ItemThatCan(ItemFlags.Tool | ItemFlags.Equipped);
        }

        /// <summary>
        /// Scores every target part, sorts highest first, keeps every part tied with the top score
        /// and picks one with randomForTick modulo their count. Example: an unarmoured injured part
        /// scores 9 + 6 = 15, and if the two leading history entries name that part it drops to 7.
        /// A target with no parts makes bodyPartScores[0] throw.
        /// </summary>
        public SkeletonPart ChooseTargetMeleeBodyPart(Acting target, IReadOnlyList<ThingId> attackHistory, int randomForTick)
        {
            List<BodyPartScore> bodyPartScores = new List<BodyPartScore>(target.SkeletonParts().Select(part => new BodyPartScore(part)));
            foreach(BodyPartScore bodyPartScore in bodyPartScores)
            {
                List<Armour> targetArmour = target.ArmourOn(bodyPartScore.Part);
                bodyPartScore.AdjustForArmour(targetArmour);
                bodyPartScore.AdjustForInjury();
                bodyPartScore.AdjustForAttackHistory(attackHistory);
            }
            bodyPartScores.Sort();
            List<BodyPartScore> bodyPartsWithBestScore = new List<BodyPartScore>();
            int bestScore = bodyPartScores[0].Score;
            foreach(BodyPartScore bodyPartScore in bodyPartScores)
            {
                if(bodyPartScore.Score != bestScore)
                {
                    break;
                }
                bodyPartsWithBestScore.Add(bodyPartScore);
            }
            int bodyPartIndex = randomForTick % bodyPartsWithBestScore.Count;
            return bodyPartsWithBestScore[bodyPartIndex].Part;
        }

        /// <summary>
        /// Scores how attractive a body part is to strike. CompareTo is reversed so that List.Sort
        /// puts the highest score first.
        /// </summary>
        private class BodyPartScore : System.IComparable<BodyPartScore>
        {
            internal readonly SkeletonPart Part;

            internal int Score { get; private set; }

            internal BodyPartScore(SkeletonPart part)
            {
                Part = part;
            }

            public int CompareTo(BodyPartScore other)
            {
                return other.Score.CompareTo(Score);
            }

            /// <summary>
            /// Unarmoured parts add 9. Armoured parts add the lowest piece score, so the
            /// best-protecting piece decides.
            /// </summary>
            internal void AdjustForArmour(List<Armour> armour)
            {
                if(armour.Count > 0)
                {
                    int score = int.MaxValue;
                    foreach(Armour armourPiece in armour)
                    {
                        int armourScore = ScoreForArmourPiece(armourPiece);
                        if(armourScore < score)
                        {
                            score = armourScore;
                        }
                    }
                    Score += score;
                }
                else
                {
                    Score += 9;
                }
            }

            internal void AdjustForInjury()
            {
                if(Part.IsInjured)
                {
                    Score += 6;
                }
            }

            /// <summary>
            /// Each leading history entry that names this part subtracts 4; the first entry naming
            /// a different part ends the count.
            /// </summary>
            internal void AdjustForAttackHistory(IReadOnlyList<ThingId> attackHistory)
            {
                foreach(ThingId bodyPart in attackHistory)
                {
                    if(bodyPart != Part.Template.BodyPart)
                    {
                        break;
                    }
                    Score -= 4;
                }
            }

            /// <summary>
            /// The base depends on armour type (9, 3, −3 or 0, and nothing for unlisted types),
            /// minus material strength / 30 in whole units. Example: type Invalid in a material of
            /// strength 60 scores 9 − 2 = 7.
            /// </summary>
            internal int ScoreForArmourPiece(Armour armour)
            {
                int pieceScore = 0;
                switch(armour.ArmourType)
                {
                    case ThingId.Invalid:
                        pieceScore += 9;
                        break;
                    case ThingId.ArmourFilterHelm:
                        pieceScore += 3;
                        break;
                    case ThingId.ArmourFilterShield:
                        pieceScore -= 3;
                        break;
                    case ThingId.ArmourFilterComplete:
                        break;
                }

                pieceScore -= (Material.Materials[(int)armour.ArmourMaterial].Strength / FixedPoint.FromInt(30)).IntValue;
                
                return pieceScore;
            }
        }

        public SkeletonPart RandomBodyPart(int randomForTick)
        {
            return health.Skeleton.RandomBodyPart(Location, randomForTick);
        }

        public IReadOnlyList<SkeletonPart> SkeletonParts()
        {
            return health.Skeleton.Parts();
        }

        /// <summary>
        /// Collects equipped armour whose traits cover the part's template body part, as crafted
        /// Armour objects. Items without traits, or for which Armour.Crafted returns null, are
        /// skipped.
        /// </summary>
        public List<Armour> ArmourOn(SkeletonPart bodyPart)
        {
            List<Armour> results = new List<Armour>();
            foreach (Item item in items.Where(item => item.Is(ItemFlags.Armour | ItemFlags.Equipped)))
            {
                ArmourTraits traits;
                if (ArmourTraits.Traits.TryGetValue(item.Id, out traits))
                {
                    if (traits.Coverage.Any(cover => cover.BodyPart == bodyPart.Template.BodyPart))
                    {
                        Armour armour = Armour.Crafted(item, bodyPart.Template.BodyPart);
                        if (armour != null)
                        {
                            results.Add(armour);
                        }
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Checked in order shield, armour, tool, weapon. It returns true for a shield or weapon
        /// when none of that kind is equipped, for armour that conflicts with nothing equipped, and
        /// for a tool the agent's responsibilities call for.
        /// </summary>
        public bool ShouldEquipNewItem(Item itemToEquip)
        {
            if (itemToEquip.Is(ItemFlags.Shield) && !HasItemThatCan(ItemFlags.Shield | ItemFlags.Equipped))
            {
                return true;
            }
            else if (itemToEquip.Is(ItemFlags.Armour) && CanEquipArmour(itemToEquip))
            {
                return true;
            }
            else if (itemToEquip.Is(ItemFlags.Tool) && CanEquipTool(itemToEquip))
            {
                return true;
            }
            else if (itemToEquip.Is(ItemFlags.Weapon) && !HasItemThatCan(ItemFlags.Weapon | ItemFlags.Equipped))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A tool qualifies only if a held responsibility maps to one of its tool flags, fewer than
        /// two tools are equipped, and no equipped item already has all of its tool flags.
        /// </summary>
        private bool CanEquipTool(Item item)
        {
            ItemFlags checkFlags = (item.Flags & ItemFlagExtensions.ToolFlags);
            bool responsibleForTool = false;
            foreach (KeyValuePair<ResponsibilityFlags, ItemFlags> toolCheck in ResponsibilityEquipmentFlags.Values)
            {
                ResponsibilityFlags toolResponsibility = toolCheck.Key;
                if ((toolCheck.Value & checkFlags) != ItemFlags.None && HasResponsibility(toolResponsibility))
                {
                    responsibleForTool = true;
                    break;
                }
            }
            if (responsibleForTool)
            {
                // Don't have unlimted equipment slots
                if (EquippedToolCount() < 2)
                {
                    // Don't duplicate tools
                    if (!HasItemThatCan(checkFlags | ItemFlags.Equipped))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private int EquippedToolCount()
        {
            return items.Aggregate(0, (count, item) => item.Is(ItemFlags.Tool | ItemFlags.Equipped) ? count + 1 : count);
        }

        /// <summary>
        /// Any conflicting equipped piece blocks equipping.
        /// </summary>
        private bool CanEquipArmour(Item item)
        {
            Item otherArmour = ConflictingArmourPieces(item.Id).FirstOrDefault();
            return otherArmour == null;
        }

        private void RecordCraftingStoryEvent(ThingId skill, ThingId itemCrafted, List<ThingId> materials, FixedPoint moodDelta)
        {
            List<ThingId> thingsInvolved = new List<ThingId>() { skill };
            string description = "Crafted " + Words.IndefiniteArticleFor(itemCrafted).ToLower() + " " + Words.NameOf(itemCrafted).ToLower() + " out of " + Words.ListedNames(materials).ToLower();
            thingsInvolved.Add(itemCrafted);
            thingsInvolved.AddRange(materials);
            AddStoryEvent(thingsInvolved, description, moodDelta);
        }

        /// <summary>
        /// For skinnable creatures the wording becomes tanning and names the last detail, while the
        /// article still comes from creatureButchered as passed.
        /// </summary>
        private void RecordButcheringStoryEvent(ThingId skill, ThingId creatureButchered, List<ThingId> details, FixedPoint moodDelta)
        {
            List<ThingId> thingsInvolved = new List<ThingId>() { skill };
            ThingId actualCreatureButchered = creatureButchered;
            string creatureButcheredName = Words.NameOf(creatureButchered).ToLower();
            string description;
            string creatureButcheredDescription = Words.IndefiniteArticleFor(creatureButchered).ToLower();
            if(actualCreatureButchered == ThingId.CreatureSkinnableFriendly)
            {
                actualCreatureButchered = details.Last();
                creatureButcheredName = Words.NameOf(actualCreatureButchered).ToLower();
                description = "Tanned " + creatureButcheredDescription + " " + creatureButcheredName + " skin";
            }
            else
            {
                description = "Butchered " + creatureButcheredDescription + " " + creatureButcheredName;
            }
            thingsInvolved.Add(actualCreatureButchered);

            Item tool = ItemThatCan(ItemFlags.Skinner);
            if (tool != null)
            {
                thingsInvolved.Add(tool.Id);
                description += " with my " + Words.NameOf(tool.Id).ToLower();
            }
            AddStoryEvent(thingsInvolved, description, moodDelta);
        }

        /// <summary>
        /// Only targets in the plant id range get an article before the name. The wording follows
        /// the mood change in the same bands used elsewhere, and changes within TinyChange keep the
        /// plain Killed or Injured form.
        /// </summary>
        private void RecordMeleeStoryEvent(Acting target, bool didKill, FixedPoint moodDelta)
        {
            List<ThingId> thingsInvolved = new List<ThingId>() { ThingId.SkillMelee };
            ThingId weapon = Weapon();
            string actorDescription = target.Name;
            string actorIndefiniteArticle = " ";
            if(target.Id >= ThingId.Plant00 && target.Id <= ThingId.Plant05)
            {
                actorIndefiniteArticle = " " + Words.IndefiniteArticleFor(target.Id).ToLower() + " ";
            }
            string weaponPronoun = "my " + Words.NameOf(weapon).ToLower();
            string causeSliceOfPii = didKill ? "killing" : "injuring";
            string showingSomePii = didKill ? "the death of" : "injury to";
            string mindlessDescription = didKill ? "Killed" : "Injured";
            string performingYourDeed = didKill ? "kill" : "injure";

            string description = mindlessDescription + actorIndefiniteArticle + actorDescription;
            if (moodDelta > Mood.TinyChange)
            {
                description = 
                    moodDelta >= Mood.LargeChange ? "Took great pleasure " + causeSliceOfPii + actorIndefiniteArticle + actorDescription :
                    moodDelta >= Mood.MediumChange ? "Enjoyed " + causeSliceOfPii + actorIndefiniteArticle + actorDescription :
                    moodDelta >= Mood.SmallChange ? "Satisfied to " + performingYourDeed + actorIndefiniteArticle + actorDescription :
                    mindlessDescription + actorIndefiniteArticle + actorDescription;
            }
            else if (moodDelta < -Mood.TinyChange)
            {
                description =
                    moodDelta <= -Mood.LargeChange ? "Deeply upset by causing " + showingSomePii + actorIndefiniteArticle + actorDescription :
                    moodDelta <= -Mood.MediumChange ? "Upset by causing " + showingSomePii + actorIndefiniteArticle + actorDescription :
                    moodDelta <= -Mood.SmallChange ? "Did not enjoy " + causeSliceOfPii + actorIndefiniteArticle + actorDescription :
                    mindlessDescription + actorIndefiniteArticle + actorDescription;
            }
            description += " with " + weaponPronoun;

            thingsInvolved.Add(target.Id);
            thingsInvolved.Add(weapon);
            AddStoryEvent(thingsInvolved, description, moodDelta);
        }

        internal StoryDisplay CreateStoryLegend()
        {
            return story.DisplayModel();
        }

        internal StoryDisplay CreateStoryLegend(DwergDate displayDate)
        {
            return story.DisplayModel(displayDate);
        }

        private void AddStoryEventForEating(Item item)
        {
            AddStoryEventForConsuming(item.Id, item.Material, ThingId.NeedHunger, "Enjoyed eating some tasty ", "Blech! Had to eat some horrible ");
        }

        /// <summary>
        /// Significance grows with the need's current level; returns the complaint statement for
        /// the conversation.
        /// </summary>
        internal Statement ComplainAbout(ThingId needId)
        {
            Need need = needs[needId];
            AddStoryEvent(ThingId.ActivityComplain, "Complained " + Words.AboutClause(needId), need.Value * Need.ComplaintSignificanceFactor);
            return new Complaint(this, needId);
        }

        private void AddStoryEventForDrinking(ThingId consumed, ThingId material)
        {
            AddStoryEventForConsuming(consumed, material, ThingId.NeedThirst, "Gulped down some delicious ", "Yuck! Had to drink some vile ");
        }

        /// <summary>
        /// Compares the combined attitude toward the item and its material with twice Indifferent,
        /// and records nothing on an exact match. Significance is TinyChange × difference / 90, and
        /// a zero material is left out of the wording.
        /// </summary>
        private void AddStoryEventForConsuming(ThingId consumed, ThingId material, ThingId needId, string preferredDescription, string dislikedDescription)
        {
            var consumedAttitude = PreferenceFor(consumed);
            var materialAttitude = PreferenceFor(material);
            var totalAttitude = consumedAttitude + materialAttitude;
            var baseline = Preference.Indifferent * FixedPoint.FromInt(2);
            if (totalAttitude != baseline)
            {
                var significance = (Preference.TinyChange * (totalAttitude - baseline)) / FixedPoint.FromInt(RateDenominator);
                string description;
                string materialSpeech = (int)material == 0 ? "" : Words.NameOf(material).ToLower() + " ";
                if (totalAttitude > baseline)
                {
                    description = preferredDescription;
                }
                else
                {
                    description = dislikedDescription;
                }
                description += materialSpeech + Words.NameOf(consumed).ToLower();
                AddStoryEvent(new List<ThingId>() { needId, consumed, material }, description, significance);
            }
        }

        /// <summary>
        /// Significance is JobFailure scaled by (Values.Max − Determination) / 90 and by (Mood.Max
        /// − mood) / 90. Agents low in determination and low in mood therefore record the heaviest
        /// failures. No things are listed as involved.
        /// </summary>
        private void AddFailedJobStoryEvent(string failSentence)
        {
            FixedPoint failureSignificance = Mood.JobFailure * ((Values.Max - Determination) / FixedPoint.FromInt(RateDenominator)) * ((Mood.Max - mood.Value) / FixedPoint.FromInt(RateDenominator));
            AddStoryEvent(new List<ThingId>(), failSentence, -failureSignificance);
        }

        /// <summary>
        /// Records a story only when the change exceeds SmallChange; larger changes pick stronger
        /// wording.
        /// </summary>
        private void AddStoryEventForJokingWith(FixedPoint moodChange, Agent other)
        {
            if (moodChange > Mood.SmallChange)
            {
                string adjective = "";
                string consequence = "We chortled.";
                if (moodChange > Mood.LargeChange)
                {
                    adjective = " hilarious";
                    consequence = "We laughed uproariously.";
                }
                else if (moodChange > Mood.MediumChange)
                {
                    adjective = " funny";
                    consequence = "We laughed heartily.";
                }
                string description = "Shared a" + adjective + " joke with " + other.Name + ". " + consequence;
                AddStoryEvent(new List<ThingId>() { ThingId.SkillSocialising, ThingId.ActivityJoke }, description, moodChange);
            }
        }

        /// <summary>
        /// Changes below −SmallChange describe a bad conversation; anything between ±SmallChange
        /// records nothing.
        /// </summary>
        private void AddStoryEventForEmpathising(FixedPoint moodChange, Agent other)
        {
            if (moodChange > Mood.SmallChange)
            {
                string adjective = "";
                string consequence = "They cheered me up a little.";
                if (moodChange > Mood.LargeChange)
                {
                    adjective = " great";
                    consequence = "They made me feel so much better.";
                }
                else if (moodChange > Mood.MediumChange)
                {
                    adjective = " good";
                    consequence = "They cheered me up a lot.";
                }
                string description = "Had a" + adjective + " conversation with " + other.Name + ". " + consequence;
                AddStoryEvent(new List<ThingId>() { ThingId.SkillSocialising, ThingId.ActivityEmpathise }, description, moodChange);
            }
            else if (moodChange < -Mood.SmallChange)
            {
                string adjective = " a tedious";
                string consequence = "";
                if (moodChange < -Mood.LargeChange)
                {
                    adjective = " an awful";
                    consequence = "They made me feel terrible.";
                }
                else if (moodChange < -Mood.MediumChange)
                {
                    adjective = " a tiresome";
                    consequence = "They depressed me.";
                }
                string description = "Had" + adjective + " conversation with " + other.Name + ". " + consequence;
                AddStoryEvent(new List<ThingId>() { ThingId.SkillSocialising, ThingId.ActivityEmpathise }, description, moodChange);
            }
        }

        /// <summary>
        /// Nothing is recorded at or below SmallChange; the story carries the strength negated.
        /// </summary>
        private void AddStoryEventForInsult(FixedPoint insultStrength, Agent other)
        {
            if (insultStrength > Mood.SmallChange)
            {
                string adjective = "Slighted";
                string consequence = "";
                if (insultStrength > Mood.LargeChange)
                {
                    adjective = "Greviously insulted";
                    consequence = "They made me feel awful.";
                }
                else if (insultStrength > Mood.MediumChange)
                {
                    adjective = "Offended";
                    consequence = "They hurt my feelings.";
                }
                string description = adjective + " by " + other.Name + ". " + consequence;
                AddStoryEvent(new List<ThingId>() { ThingId.SkillSocialising, ThingId.ScienceInsult }, description, -insultStrength);
            }
        }
    }
}
