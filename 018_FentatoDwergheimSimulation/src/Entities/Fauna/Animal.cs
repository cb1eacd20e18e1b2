using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Simulation.Combat;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Entities.Fauna.Bonds;
using Fentato.Dwergheim.Simulation.Entities.Fauna.Instincts;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.Dwergheim.Simulation.Transactions;
using Fentato.Dwergheim.Simulation.Transactions.FaunaTransactions;
using Fentato.Dwergheim.Simulation.Transactions.ItemTransactions;
using Fentato.Dwergheim.Simulation.Tribalism;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Entities.Fauna
{
    /// <summary>
    /// A creature of the wild or a tamed pet. It runs one instinct at a time in place of jobs:
    /// one set from outside (a herd move, a script), one its bonds ask for, one answering an
    /// attack, or else an occasional roam. It moves, fights and is hurt through the same
    /// activities, transactions and skeleton as agents, but has no needs, items or story.
    /// </summary>
    internal class Animal : Entity, IEquatable<Animal>, Acting
    {
        /// <summary>
        /// Answering an attack outranks any instinct below it, as an agent's melee job does.
        /// </summary>
        private const int AttackedPriority = 176;
        private const int RoamPriority = 10;
        /// <summary>
        /// An idle animal starts to roam on about one update in RoamChance, to a spot up to
        /// RoamRange blocks away on each axis.
        /// </summary>
        private const int RoamChance = 600;
        private const int RoamRange = 6;

        private static readonly IReadOnlyList<Item> NoItems = new List<Item>();

        private readonly Health health;
        private readonly Traits traits;
        private readonly List<Bond> bonds = new List<Bond>();
        private readonly List<Instinct> replacedInstincts = new List<Instinct>();
        private Instinct instinct;
        private Func<Animal, bool, bool> onInstinctCompleted;

        public string UniqueId { get; }
        internal string HerdId { get; set; }

        internal string DeathSound => traits.DeathSound;
        internal string InjuredSound => traits.InjuredSound;

        private Animal(AnimalState state) : base(state.EntityState)
        {
            // States made without an id get one from what they hold, so every peer names the
            // same animal alike.
            UniqueId = string.IsNullOrEmpty(state.UniqueId)
                ? $"{Id}-{Location.X}-{Location.Y}-{Location.Z}-{Name}"
                : state.UniqueId;
            HerdId = state.HerdId;
            TribeId = state.TribeId;
            traits = Traits.For(Id);

            SkeletonTemplate.Skeletons.TryGetValue(Id, out SkeletonTemplate template);
            template ??= SkeletonTemplate.Skeletons[ThingId.PlaceholderAnimal];
            Skeleton skeleton = state.Skeleton == null ? new Skeleton(template) : new Skeleton(template, state.Skeleton);
            // A stored health of 0 is read as absent and gives full health.
            FixedPoint value = state.Health == 0 ? traits.MaxHealth : FixedPoint.FromRaw(state.Health);
            health = new Health(value, () => traits.MaxHealth, skeleton);
        }

        internal static Animal FromState(AnimalState state)
        {
            return new Animal(state);
        }

        internal AnimalState State()
        {
            return new AnimalState
            {
                EntityState = base.State(),
                UniqueId = UniqueId,
                TribeId = TribeId,
                HerdId = HerdId,
                Health = health.Value.RawValue,
                Skeleton = health.Skeleton.State(),
            };
        }

        #region Acting

        ThingId Acting.Id => Id;
        Location Acting.Location => Location;
        string Acting.Name => Name;

        /// <summary>
        /// Injuries slow an animal, down to a crawl of one but never to a stop.
        /// </summary>
        public FixedPoint Speed => Hampered(traits.Speed, ThingId.Speed);
        public FixedPoint Strength => Hampered(traits.Strength, ThingId.Strength);
        public FixedPoint Agility => Hampered(traits.Agility, ThingId.Agility);
        public FixedPoint SleepNeed => FixedPoint.Zero;
        public string AttackSound => traits.AttackSound;
        public IReadOnlyList<Item> Items => NoItems;
        public bool IsAlive => Health > FixedPoint.Zero;
        public bool IsSleeping => false;
        /// <summary>
        /// The tribe of a pet; empty for a wild animal.
        /// </summary>
        public string TribeId { get; }
        public Tribal Tribe => null;
        public Gender Gender => Gender.NonBinary;
        public FixedPoint CarryCapacity => FixedPoint.Zero;
        public FixedPoint MaxHealth => health.Max;
        public FixedPoint Health => health.Value;

        public void Sleep(FixedPoint amount)
        {
        }

        public void Wake()
        {
        }

        /// <summary>
        /// A predator is hostile to agents, unless it has been tamed. Other animals are hostile to
        /// no one.
        /// </summary>
        public bool IsHostileTo(Acting actor)
        {
            return (traits.Flags & AnimalFlags.Predator) == AnimalFlags.Predator && bonds.Count == 0 && actor is Agent;
        }

        /// <summary>
        /// Animals have one skill, fighting.
        /// </summary>
        public FixedPoint EffectiveSkill(ThingId skillId)
        {
            return skillId == ThingId.BodyActivityMeleeAttack ? traits.Melee : FixedPoint.Zero;
        }

        public void AffectForFinishingJob(ThingId skill, List<ThingId> details, ItemFlags toolItemUsedFlags, bool didSucceed)
        {
        }

        public void ImproveCharacteristic(ThingId characteristic, FixedPoint gain, ThingId reason)
        {
        }

        public void DrinkWater(FixedPoint amount)
        {
        }

        public void Drink(Item item, FixedPoint amount)
        {
        }

        public void Eat(Item item, FixedPoint amount)
        {
        }

        /// <summary>
        /// A predator fights back, anything else runs from the attacker. An instinct at or above
        /// the attack priority (a fight already, or a herd move) carries on.
        /// </summary>
        public void SignalUnderMeleeAttack(Acting attacker, ActivityInteractable world)
        {
            if (instinct != null && instinct.Priority >= AttackedPriority)
            {
                return;
            }

            if ((traits.Flags & AnimalFlags.Predator) == AnimalFlags.Predator)
            {
                SetInstinct(RetaliateInstinctFactory.Instance.MakeInstinct(attacker.Location, AttackedPriority, world), null);
            }
            else
            {
                var flee = new FleeFromDangerInstinctFactory((location, w) => attacker.IsAlive ? new List<Location> { attacker.Location } : new List<Location>());
                SetInstinct(flee.MakeInstinct(Location, AttackedPriority, world), null);
            }
        }

        /// <summary>
        /// Animals carry nothing.
        /// </summary>
        public void Give(Item item)
        {
        }

        public void Remove(Item item)
        {
        }

        public void Entertain(FixedPoint deltaSeconds, ActivityInteractable world)
        {
        }

        public void Idle(FixedPoint deltaSeconds, ActivityInteractable world)
        {
        }

        /// <summary>
        /// Queues one step along a route, or a diagonal step when stepCount is 2, as an agent
        /// does. On a crowded space the animal gives up the route if anyone there is hostile to
        /// it, and otherwise tries a way around the crowd. Location and progress change only once
        /// the step succeeds.
        /// </summary>
        public void AddMoveOneSpaceTransaction(ReadOnlyCollection<Location> route, int current, int stepCount, ActivityInteractable world, Action<int> setRouteProgress, Action<Acting, bool, ActivityInteractable> finishedTraverseRoute, Action<Activity> setDiversion, int maxOccupancy)
        {
            Location location = route[current];
            int next = current + stepCount;
            Location to = route[next];
            bool isDestination = next == route.Count - 1;
            List<Acting> actors = world.ActorsAt(to);
            if (actors.Count > maxOccupancy)
            {
                if (actors.Any(actor => actor.IsHostileTo(this)))
                {
                    finishedTraverseRoute(this, false, world);
                    return;
                }

                // Looks ahead past occupied spaces for a free one to go around to; with none, the
                // end of the route.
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
                var findRouteAround = new FindRouteAround(() => diversionDestination);
                var traverseRouteAround = new TraverseRoute(() => diversionDestination, () => findRouteAround.Route, 0);
                setDiversion(new CompositeActivity(new List<Activity> { findRouteAround, traverseRouteAround }));
                return;
            }

            FaunaTransacting transaction = stepCount == 2
                ? new MoveAnimalDiagonally(this, location, route[current + 1], to, isDestination)
                : new MoveAnimalOneSpace(this, location, to, isDestination);
            world.AddFaunaTransaction(transaction, success =>
            {
                if (success)
                {
                    setRouteProgress(next);
                    Location = to;
                    if (isDestination)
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

        public bool TakeDamage(FixedPoint amount, ThingId reason, string description, ActivityInteractable world)
        {
            return TakeDamage(amount, new List<ThingId> { reason }, description, world);
        }

        /// <summary>
        /// Queues the damage as a transaction and reports whether it is expected to kill. An
        /// animal already dead is ignored.
        /// </summary>
        public bool TakeDamage(FixedPoint amount, List<ThingId> reasons, string description, ActivityInteractable world)
        {
            if (IsAlive)
            {
                world.AddFaunaTransaction(new DamageAnimal(this, amount, reasons.FirstOrDefault()), null);
                return amount >= Health;
            }
            return false;
        }

        /// <summary>
        /// The skeleton works in fractions of max health, as for agents.
        /// </summary>
        public FixedPoint Injure(SkeletonPart bodyPart, FixedPoint damage)
        {
            return health.Skeleton.Injure(bodyPart, damage / health.Max, Characteristic.Characteristics) * health.Max;
        }

        public void AddAsBonder(Bond bond)
        {
        }

        /// <summary>
        /// A bonded animal follows its bonds' instincts when it has nothing else to do, and is
        /// tame: hostile to no one.
        /// </summary>
        public void AddAsBonded(Bond bond)
        {
            bonds.Add(bond);
        }

        public void AffectForSuccessfulMeleeAttack(Acting target, FixedPoint damageAmount, bool didKill)
        {
        }

        /// <summary>
        /// Picks a saved fight up again after loading.
        /// </summary>
        public void ContinueMelee(Acting target)
        {
            SetInstinct(new Instinct("Attack", AttackedPriority, new List<Activity> { new MeleeActivity(this, _ => target) }), null);
        }

        /// <summary>
        /// Animals keep no story.
        /// </summary>
        public void AddStoryEvent(List<ThingId> thingsInvolved, string description, FixedPoint significance)
        {
        }

        /// <summary>
        /// What the victim of this animal's attack tells of it.
        /// </summary>
        public string MeleeAttackDescription()
        {
            return "Attacked by " + Name + "!";
        }

        public ThingId Weapon()
        {
            return traits.Weapon;
        }

        public Item WeaponItem()
        {
            return null;
        }

        public Item ParryItem()
        {
            return null;
        }

        /// <summary>
        /// Animals strike where they can, at random.
        /// </summary>
        public SkeletonPart ChooseTargetMeleeBodyPart(Acting target, IReadOnlyList<ThingId> attackHistory, int randomForTick)
        {
            return target.RandomBodyPart(randomForTick);
        }

        /// <summary>
        /// Only the natural cover of each part: hide, chitin or flesh.
        /// </summary>
        public List<Armour> ArmourOn(SkeletonPart bodyPart)
        {
            return health.Skeleton.ArmourOn(bodyPart);
        }

        public SkeletonPart RandomBodyPart(int randomForTick)
        {
            return health.Skeleton.RandomBodyPart(Location, randomForTick);
        }

        public IReadOnlyList<SkeletonPart> SkeletonParts()
        {
            return health.Skeleton.Parts();
        }

        public bool ShouldEquipNewItem(Item itemToEquip)
        {
            return false;
        }

        /// <summary>
        /// The animal is directed to a space next to the one it blocks.
        /// </summary>
        public Activity DirectedToMoveAway(Location adjacentTo, ActivityInteractable world)
        {
            return new InteractWithAnimal(() => this, () => adjacentTo);
        }

        public void CancelNeedSatisfactionJobs(ActivityInteractable world)
        {
        }

        #endregion

        /// <summary>
        /// Replaces the current instinct; onCompleted hears how it ended and may set the next one.
        /// A replaced instinct still running is cancelled on the next update.
        /// </summary>
        internal void SetInstinct(Instinct newInstinct, Func<Animal, bool, bool> onCompleted)
        {
            if (instinct != null && !instinct.IsComplete)
            {
                replacedInstincts.Add(instinct);
            }
            instinct = newInstinct;
            onInstinctCompleted = onCompleted;
        }

        /// <summary>
        /// Drops the current instinct without telling its listener.
        /// </summary>
        internal void CancelCurrentInstinct(ActivityInteractable world)
        {
            instinct?.Cancel(world);
            instinct = null;
            onInstinctCompleted = null;
        }

        internal void Update(FixedPoint deltaSeconds, AgentInteractable world)
        {
            foreach (Instinct replaced in replacedInstincts)
            {
                replaced.Cancel(world);
            }
            replacedInstincts.Clear();

            if (!IsAlive)
            {
                return;
            }

            // Animals keep no sleep cycle, so every injury heals with time alone.
            health.Update(deltaSeconds, true);

            if (instinct == null)
            {
                ChooseInstinct(world);
            }

            if (instinct != null)
            {
                instinct.Update(deltaSeconds, this, world);
                if (instinct.IsComplete)
                {
                    // Cleared before the listener runs, since it may set the next instinct.
                    Instinct completed = instinct;
                    Func<Animal, bool, bool> onCompleted = onInstinctCompleted;
                    instinct = null;
                    onInstinctCompleted = null;
                    onCompleted?.Invoke(this, completed.DidSucceed);
                }
            }
        }

        /// <summary>
        /// Called from the damage transaction. A hit that kills leaves a corpse, which can be
        /// butchered, and stops what the animal was doing.
        /// </summary>
        internal void ReduceHealth(FixedPoint amount, AgentInteractable world)
        {
            health.Reduce(amount, ThingId.Injury);
            if (!IsAlive)
            {
                CancelCurrentInstinct(world);
                var corpse = new Corpse(ThingId.CorpseAnimal, Name + "'s corpse", Location, Tile.Bones, Id);
                world.AddItemTransaction(new AddItem(corpse), null);
            }
        }

        public bool Equals(Animal other)
        {
            return ReferenceEquals(this, other);
        }

        public override bool Equals(object obj)
        {
            return ReferenceEquals(this, obj);
        }

        public override int GetHashCode()
        {
            return UniqueId.GetHashCode();
        }

        /// <summary>
        /// The first of: what a bond asks for, an attack on a hostile neighbour (predators only),
        /// or now and then a roam to a nearby spot.
        /// </summary>
        private void ChooseInstinct(AgentInteractable world)
        {
            foreach (Bond bond in bonds)
            {
                Instinct bondInstinct = bond.MakeInstinct(world);
                if (bondInstinct != null)
                {
                    SetInstinct(bondInstinct, null);
                    return;
                }
            }

            if ((traits.Flags & AnimalFlags.Predator) == AnimalFlags.Predator && bonds.Count == 0)
            {
                foreach (Location neighbour in world.NeighboursFor(Location))
                {
                    if (world.ActorsAt(neighbour).Any(actor => actor.IsAlive && IsHostileTo(actor)))
                    {
                        SetInstinct(RetaliateInstinctFactory.Instance.MakeInstinct(neighbour, AttackedPriority, world), null);
                        return;
                    }
                }
            }

            // The roll depends only on the location and the tick's random value, so every peer
            // makes the same choice. An animal on the surface roams over the surface.
            int roll = Location.PseudoRandom(world.RandomForTick) & int.MaxValue;
            if (roll % RoamChance == 0)
            {
                int span = 2 * RoamRange + 1;
                int x = Location.X + (roll / RoamChance) % span - RoamRange;
                int y = Location.Y + (roll / (RoamChance * span)) % span - RoamRange;
                if (x >= 0 && y >= 0 && x < world.Size.Width && y < world.Size.Height)
                {
                    int z = world.TerrainHeightAt(Location.X, Location.Y) == Location.Z ? world.TerrainHeightAt(x, y) : Location.Z;
                    SetInstinct(MoveHerdInstinctFactory.Instance.MakeInstinct(new Location(x, y, z), RoamPriority, world), null);
                }
            }
        }

        private FixedPoint Hampered(FixedPoint value, ThingId characteristic)
        {
            return FixedPoint.Min(value, FixedPoint.Max(FixedPoint.One, value - health.Skeleton.InjuryModifier(characteristic)));
        }

        /// <summary>
        /// What each kind of animal is like, on the 0 to 180 scale of agents' characteristics.
        /// Kinds not listed get the middling default.
        /// </summary>
        private class Traits
        {
            private static readonly Traits Default = new Traits(60, 40, 60, 50, 50, ThingId.Bite, AnimalFlags.None);

            private static readonly Dictionary<ThingId, Traits> ForKind = new Dictionary<ThingId, Traits>
            {
                [ThingId.Mouse] = new Traits(60, 5, 120, 10, 20, ThingId.Bite, AnimalFlags.None),
                [ThingId.Deer] = new Traits(120, 40, 110, 60, 30, ThingId.Horns, AnimalFlags.None),
                [ThingId.DireWolf] = new Traits(110, 60, 100, 80, 100, ThingId.Bite, AnimalFlags.Predator),
                [ThingId.Bear] = new Traits(80, 140, 50, 160, 110, ThingId.Claws, AnimalFlags.Predator),
                [ThingId.Flintworm] = new Traits(30, 40, 30, 60, 70, ThingId.Bite, AnimalFlags.Predator),
                [ThingId.Copperpede] = new Traits(50, 50, 70, 70, 80, ThingId.Bite, AnimalFlags.Predator),
            };

            internal readonly FixedPoint Speed;
            internal readonly FixedPoint Strength;
            internal readonly FixedPoint Agility;
            internal readonly FixedPoint MaxHealth;
            internal readonly FixedPoint Melee;
            internal readonly ThingId Weapon;
            internal readonly AnimalFlags Flags;
            internal readonly string AttackSound = "InGame/SFX/creatureStrike";
            internal readonly string DeathSound = "InGame/SFX/creatureDeath";
            internal readonly string InjuredSound = "InGame/SFX/creatureDamage";

            private Traits(int speed, int strength, int agility, int maxHealth, int melee, ThingId weapon, AnimalFlags flags)
            {
                Speed = FixedPoint.FromInt(speed);
                Strength = FixedPoint.FromInt(strength);
                Agility = FixedPoint.FromInt(agility);
                MaxHealth = FixedPoint.FromInt(maxHealth);
                Melee = FixedPoint.FromInt(melee);
                Weapon = weapon;
                Flags = flags;
            }

            internal static Traits For(ThingId kind)
            {
                return ForKind.TryGetValue(kind, out Traits traits) ? traits : Default;
            }
        }
    }
}
