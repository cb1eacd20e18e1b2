/*
 * Keeps the world's animals indexed by map location, each location mapping to the list of animals
 * standing there, and keeps a running XOR checksum of every animal's own checksum. Changes to
 * animals are queued as transactions and applied in one batch by DoFaunaTransactions, which also
 * folds each changed animal back into the checksum. Update ticks every animal, advances a find
 * that scans a few locations per tick, then sometimes runs the wandering spawner. The spawner is
 * told of each add and remove so it can track counts. Whenever a location key is added or removed,
 * a running find restarts from the first location.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Simulation.AI;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Entities.Fauna;
using Fentato.Dwergheim.Simulation.Entities.Fauna.Instincts;
using Fentato.Dwergheim.Simulation.Tools;
using Fentato.Dwergheim.Simulation.Transactions;
using Fentato.Dwergheim.Simulation.Transactions.FaunaTransactions;
using Fentato.MathExtensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// Holds animals per location, a queue of pending transactions, a per-tick search and the
    /// wandering spawner, all updated from the simulation tick.
    /// </summary>
    internal class Fauna : FaunaContaining
    {
        internal bool HasTransactions => transactions.Count > 0;
        /// <summary>
        /// XOR of each animal's Checksum(worldSize); because XOR is order-independent, dictionary
        /// order never affects it.
        /// </summary>
        internal ulong Checksum { get; private set; }

        /// <summary>
        /// Number of occupied locations UpdateFinder inspects per tick, so a find spreads its cost
        /// over several ticks.
        /// </summary>
        private const int FinderMaxSearchesPerUpdate = 25;

        private readonly WanderingSpawner spawner;
        /// <summary>
        /// Each entry pairs a transaction with an optional callback that receives its success; the
        /// list is emptied after every DoFaunaTransactions.
        /// </summary>
        private readonly List<Tuple<FaunaTransacting, Action<bool>>> transactions = new List<Tuple<FaunaTransacting, Action<bool>>>();
        /// <summary>
        /// Paths through Remove, Move and RemoveAnimalsById drop a location's key once its list
        /// empties, which AnimalAt relies on when it reads element 0.
        /// </summary>
        private readonly Dictionary<Location, List<Animal>> fauna = new Dictionary<Location, List<Animal>>();
        
        /// <summary>
        /// Set only by the generating constructor and cleared by Generate, so generation runs at
        /// most once.
        /// </summary>
        private TerrainGenerating terrainGenerator;

        // Find
        private Dictionary<Location, List<Animal>>.Enumerator finder;
        /// <summary>
        /// ThingId.Null means no find is in progress; UpdateFinder and RefreshFinder do nothing
        /// then.
        /// </summary>
        private ThingId findingAnimal;
        private FindCompletionListener onFindCompleted;

        internal Fauna(TerrainGenerating terrainGenerator)
        {
            spawner = new WanderingSpawner(WanderingSpawnerTemplate.Templates);
            this.terrainGenerator = terrainGenerator;
        }

        /// <summary>
        /// Restores from saved state; terrainGenerator stays null here, so Generate is a no-op for
        /// restored fauna.
        /// </summary>
        internal Fauna(FaunaState state, Size worldSize)
        {
            spawner = new WanderingSpawner(WanderingSpawnerTemplate.Templates);

            foreach (AnimalState animal in state.Animals)
            {
                // The private Add does not touch the checksum, so the saved checksum is taken as
                // is below.
                Add(animal);
            }

            Checksum = state.Checksum;

            // A stored checksum of zero is treated as absent and recomputed from the restored
            // animals.
            if (Checksum == 0)
            {
                CalculateInitialChecksum(worldSize);
            }
        }

        /// <summary>
        /// Unlike the public Add(Animal), the two overloads taking worldSize also XOR the new
        /// animal into the checksum.
        /// </summary>
        internal Animal Add(AnimalState state, Size worldSize)
        {
            Animal added = Add(state);
            Checksum ^= added.Checksum(worldSize);
            return added;
        }

        internal void Add(Animal animal, Size worldSize)
        {
            Add(animal);
            Checksum ^= animal.Checksum(worldSize);
        }

        internal void Generate(Size worldSize, byte[] heightMap, Func<Location, bool> isLocationOKForAnimals)
        {
            if (terrainGenerator != null)
            {
                var animalStates = new Dictionary<Location, List<AnimalState>>();
                // The generator fills animalStates keyed by location; only the state lists are
                // used, since each animal's own Location picks its key in Add.
                terrainGenerator.Generate(animalStates, heightMap, isLocationOKForAnimals);

                foreach (List<AnimalState> stateList in animalStates.Values)
                {
                    foreach (AnimalState state in stateList)
                    {
                        Animal animal = Animal.FromState(state);
                        Add(animal);
                    }
                }

                terrainGenerator = null;
                // The checksum is rebuilt from scratch because the Add calls above do not update
                // it.
                CalculateInitialChecksum(worldSize);
            }
        }

        internal FaunaState State()
        {
            var state = new FaunaState
            {
                Checksum = Checksum,
            };

            // Snapshots every animal in dictionary order together with the current checksum.
            foreach (var kvp in fauna)
            {
                foreach (Animal animal in kvp.Value)
                {
                    AnimalState animalState = animal.State();
                    state.Animals.Add(animalState);
                }
            }

            return state;
        }

        /// <summary>
        /// Adds without changing the checksum; callers that need the checksum kept must use an
        /// overload taking worldSize.
        /// </summary>
        public void Add(Animal animal)
        {
            if (!fauna.TryGetValue(animal.Location, out List<Animal> animals))
            {
                animals = new List<Animal>();
                fauna[animal.Location] = animals;

                // A new key changes the dictionary, which invalidates an enumerator held by a
                // running find, so the find is restarted from the start.
                RefreshFinder();
            }

            animals.Add(animal);

            spawner.OnAnimalAdded(animal.Id);
        }

        public bool Remove(Animal animal)
        {
            // Cheaply use the location of the animal as a first guess
            Location location = animal.Location;

            // Falls back to a full scan when the animal is not in the list at its own Location,
            // for example when its Location changed without going through Move.
            if (!fauna.TryGetValue(animal.Location, out List<Animal> animals) || !animals.Contains(animal))
            {
                animals = null;
                // But the location and the mapped position can differ...
                foreach (KeyValuePair<Location, List<Animal>> kvp in fauna)
                {
                    if (kvp.Value.Contains(animal))
                    {
                        animals = kvp.Value;
                        location = kvp.Key;

                        break;
                    }
                }
            }

            // Returns false and changes nothing when the animal is in no list.
            if (animals != null)
            {
                animals.Remove(animal);

                spawner.OnAnimalRemoved(animal.Id);

                if (animals.Count == 0)
                {
                    fauna.Remove(location);

                    RefreshFinder();
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Moves an animal between location lists; it refuses and returns false when from has no
        /// list or the animal is hostile to any agent or animal already at to.
        /// </summary>
        public bool Move(Animal animal, Location from, Location to, AgentInteractable world)
        {
            if (fauna.TryGetValue(from, out List<Animal> fromAnimals))
            {
                foreach (Agent agent in ((ToolInteractable)world).AgentsAt(to))
                {
                    if (animal.IsHostileTo(agent))
                    {
                        return false;
                    }
                }

                if (fauna.TryGetValue(to, out List<Animal> toAnimals))
                {
                    foreach (Animal toAnimal in toAnimals)
                    {
                        if (animal.IsHostileTo(toAnimal))
                        {
                            return false;
                        }
                    }
                }

                // Collects the need to restart the find so that emptying from and creating to
                // cause a single restart instead of two.
                bool refreshingFinder = false;

                fromAnimals.Remove(animal);

                if (fromAnimals.Count == 0)
                {
                    fauna.Remove(from);

                    refreshingFinder = true;
                }

                // toAnimals is still null here only when to had no list, because TryGetValue sets
                // its out value to null on a miss.
                if (toAnimals == null)
                {
                    toAnimals = new List<Animal>();
                    fauna[to] = toAnimals;

                    refreshingFinder = true;
                }

                toAnimals.Add(animal);

                if (refreshingFinder)
                {
                    RefreshFinder();
                }

                return true;
            }

            return false;
        }

        // Animal instincts
        public void SetAnimalInstincts(List<string> animalIds, InstinctCreating instinctFactory, Location destination, int priority, Action onCompleted, AgentInteractable world)
        {
            // Declared before assignment so the retry lambda below can pass itself to SetInstinct
            // when it reissues the instinct.
            Func<Animal, bool, bool> onInstinctComplete = null;
            List<Animal> movingAnimals = AnimalsById(animalIds);

            // Countdown shared by the off-map callbacks; with three animals, onCompleted fires
            // when the third one finishes.
            int movingCount = movingAnimals.Count;

            // Check if the destination is off the map, if so, we do some removal
            if (destination == Location.OffMap)
            {
                // Off-map moves queue a RemoveAnimal transaction for each finishing animal whether
                // or not it succeeded; with no matching animals the countdown never runs and
                // onCompleted is not called.
                onInstinctComplete = (animal, _) =>
                {
                    var removeAnimal = new RemoveAnimal(animal);
                    AddTransaction(removeAnimal, null);

                    if (--movingCount <= 0)
                    {
                        onCompleted?.Invoke();
                    }

                    return true;
                };
            }
            else
            {
                // Captured by every animal's callback, so onCompleted fires once, on the first
                // success across the whole group.
                bool hasAnyCompleted = false;

                onInstinctComplete = (completingAnimal, success) =>
                {
                    // Are we done here?
                    if (success)
                    {
                        if (!hasAnyCompleted)
                        {
                            hasAnyCompleted = true;
                            onCompleted?.Invoke();
                        }

                        return true;
                    }

                    // We didn't successfully complete the instinct, so retry the move
                    var moveToLocation = instinctFactory.MakeInstinct(destination, priority, world);
                    completingAnimal.SetInstinct(moveToLocation, onInstinctComplete);
                    return false;
                };
            }

            foreach (Animal animal in movingAnimals)
            {
                // Cancelling first stops any running instinct before the new one is set; each
                // animal gets its own instinct object from the factory.
                animal.CancelCurrentInstinct(world);

                var moveToLocation = instinctFactory.MakeInstinct(destination, priority, world);
                animal.SetInstinct(moveToLocation, onInstinctComplete);
            }
        }

        internal void Update(FixedPoint deltaSeconds, AgentInteractable world)
        {
            foreach (var kvp in fauna)
            {
                foreach (Animal animal in kvp.Value)
                {
                    animal.Update(deltaSeconds, world);
                }
            }

            // The find advances after the animals have updated, in the same tick.
            UpdateFinder();

            // Frequency of 8 Actions per day
            int spawnIterationFrequencyInTicks = deltaSeconds == FixedPoint.Zero ? 480 : Math.Max(1, (FixedPoint.One / deltaSeconds).IntValue) * 60 * 8;
            // The spawner runs only on ticks whose RandomForTick, taken modulo that period, equals
            // 1.
            if (((ActivityInteractable)world).RandomForTick % spawnIterationFrequencyInTicks == 1)
            {
                spawner.Update(world);
            }
        }

        internal void AddTransaction(FaunaTransacting transaction, Action<bool> completion)
        {
            transactions.Add(new Tuple<FaunaTransacting, Action<bool>>(transaction, completion));
        }

        /// <summary>
        /// Runs queued transactions in the order they were added, reports each result to its
        /// callback, and clears the queue afterwards.
        /// </summary>
        internal void DoFaunaTransactions(Size worldSize, AgentInteractable world)
        {
            var changes = new List<Animal>();

            foreach (Tuple<FaunaTransacting, Action<bool>> transactionWithCompletion in transactions)
            {
                FaunaTransacting transaction = transactionWithCompletion.Item1;
                Action<bool> completion = transactionWithCompletion.Item2;

                bool success = transaction.Do(this, world);
                completion?.Invoke(success);

                // Changes lists the animals a transaction altered; each one is XORed into the
                // checksum after the whole batch has run.
                changes.AddRange(transaction.Changes);
            }

            transactions.Clear();

            // Update all the changed animals' checksums
            foreach (Animal animal in changes)
            {
                Checksum ^= animal.Checksum(worldSize);
            }
        }

        /// <summary>
        /// Only the first animal at a location is drawn; null means nothing to draw there.
        /// </summary>
        internal ViewModelPart CreateViewModelAt(Location location)
        {
            if (fauna.TryGetValue(location, out List<Animal> animals))
            {
                Animal animal = animals.FirstOrDefault();

                if (animal != null)
                {
                    return new ViewModelPart(animal.Tile, ColorPalette.Dirt, ViewModelFlags.None);
                }
            }

            return null;
        }

        internal InformationItem CollateInformation(Location from)
        {
            if (fauna.TryGetValue(from, out List<Animal> animals))
            {
                var parts = new List<ViewModelPart>();
                foreach (Animal animal in animals)
                {
                    parts.Add(new ViewModelPart(animal.Tile, ColorPalette.Dirt, ViewModelFlags.None));
                }

                // The description comes from the first animal, while one tile part is added per
                // animal at that location.
                return new InformationItem(animals.First().Description(), parts, 32);
            }
            else
            {
                return InformationItem.Null;
            }
        }

        /// <summary>
        /// Starts a new search from the first location, replacing any search in progress without
        /// notifying its listener.
        /// </summary>
        internal void StartFindFor(ThingId animal, FindCompletionListener onFindCompleted)
        {
            finder = fauna.GetEnumerator();
            findingAnimal = animal;
            this.onFindCompleted = onFindCompleted;
        }

        internal bool AnyFaunaAt(Location location)
        {
            return fauna.ContainsKey(location);
        }

        internal bool AnyOtherFaunaAt(Location location, Acting actor)
        {
            // True when the location holds more than one animal, or holds a single animal that is
            // not the actor.
            return fauna.TryGetValue(location, out List<Animal> animals) && (animals.Count > 1 || !animals.Contains(actor));
        }

        internal Animal AnimalAt(Location location)
        {
            if (fauna.TryGetValue(location, out List<Animal> animals))
            {
                return animals[0];
            }

            return null;
        }

        /// <summary>
        /// Returns the live list from the index when one exists, so changes made by the caller
        /// alter the index; an unoccupied location gets a new empty list.
        /// </summary>
        internal List<Animal> AnimalsAt(Location location)
        {
            if (!fauna.TryGetValue(location, out List<Animal> animals))
            {
                return new List<Animal>();
            }

            return animals;
        }

        internal Animal HostileAt(Location location, Func<Acting, bool> areHostile)
        {
            if (fauna.TryGetValue(location, out List<Animal> animals))
            {
                // Returns the first animal at the location for which the predicate is true, or
                // null.
                return animals.FirstOrDefault(a => areHostile(a));
            }

            return null;
        }

        /// <summary>
        /// Scans every occupied location holding any wanted type and keeps the closest one the
        /// performer can navigate to, returning the first wanted animal there, or null.
        /// </summary>
        internal Animal NearestNavigable(Acting performer, List<ThingId> animalTypes, ActivityInteractable world)
        {
            Location currentLocation = performer.Location;

            int nearestDist = int.MaxValue;
            Animal nearestNavigable = null;

            foreach (var kvp in fauna)
            {
                // If there is 1 or more of any of these animals here, we're in the loop
                if (kvp.Value.Any(a => animalTypes.Contains(a.Id)))
                {
                    // Squared distance keeps the ordering without a square root; the navigation
                    // check runs only for a location closer than the best so far, and a tie keeps
                    // the earlier location.
                    int testDist = Location.EuclidDistanceSquared(currentLocation, kvp.Key);
                    if (testDist < nearestDist && world.CanNavigate(currentLocation, kvp.Key))
                    {
                        nearestDist = testDist;
                        nearestNavigable = kvp.Value.FirstOrDefault(a => animalTypes.Contains(a.Id));
                    }
                }
            }

            return nearestNavigable;
        }

        /// <summary>
        /// Cancels every animal's instinct and drops any pending find without calling its listener.
        /// </summary>
        internal void CeaseTransitoryProcesses(ActivityInteractable world)
        {
            CancelCurrentInstincts(world);
            StopFinder();
        }

        // Animal expedition
        internal void GetAnimalsById(Dictionary<string, Acting> actorsById)
        {
            foreach (var kvp in fauna)
            {
                foreach (Animal animal in kvp.Value)
                {
                    // Keyed by UniqueId; an existing entry with the same key is overwritten.
                    actorsById[animal.UniqueId] = animal;
                }
            }
        }

        internal IEnumerable<Location> AnimalLocations(List<string> animalIds)
        {
            // Lazy sequence, evaluated when enumerated, in dictionary order rather than the order
            // of animalIds.
            return AnimalsById(animalIds).Select(a => a.Location);
        }

        internal List<string> GetAnimalIdsInHerd(string herdId)
        {
            var animalIds = new List<string>();

            foreach (var kvp in fauna)
            {
                // Herd ids are compared as strings; the result follows dictionary order.
                animalIds.AddRange(kvp.Value.Where(a => a.HerdId == herdId).Select(an => an.UniqueId));
            }

            return animalIds;
        }

        /// <summary>
        /// Each animal is checked against animalIds with a linear Contains, so cost grows with
        /// animals times ids; an id listed twice still yields one animal.
        /// </summary>
        internal List<Animal> AnimalsById(List<string> animalIds)
        {
            var animals = new List<Animal>();

            foreach (var kvp in fauna)
            {
                foreach (Animal animal in kvp.Value)
                {
                    if (animalIds.Contains(animal.UniqueId))
                    {
                        animals.Add(animal);
                    }
                }
            }

            return animals;
        }

        internal void RemoveAnimalsById(IEnumerable<string> animalIds)
        {
            var emptyLocations = new List<Location>();

            // For each id, only the first location holding that id is changed; every animal there
            // with that id is removed, and the spawner is notified once with the type of the first
            // match.
            foreach (string animalId in animalIds)
            {
                foreach (var kvp in fauna)
                {
                    Location location = kvp.Key;
                    List<Animal> animalList = kvp.Value;

                    Animal removed = animalList.Find((Animal animal) => animal.UniqueId == animalId);
                    if (animalList.RemoveAll((Animal animal) => animal.UniqueId == animalId) > 0)
                    {
                        spawner.OnAnimalRemoved(removed.Id);
                        if (animalList.Count == 0)
                        {
                            // Empty keys are collected and removed after the loops, since removing
                            // them while the dictionary is being enumerated would break that
                            // enumeration.
                            emptyLocations.Add(location);
                        }

                        break;
                    }
                }
            }

            // Remove empty lists
            foreach (Location location in emptyLocations)
            {
                fauna.Remove(location);
            }

            // One restart of the find covers all removed keys.
            if (emptyLocations.Count > 0)
            {
                RefreshFinder();
            }
        }

        internal IEnumerable<Animal> WithinEarshot(Location location, ActivityInteractable world)
        {
            Region region = world.RegionContaining(location);
            var earshotRegions = new List<Region> { region };
            earshotRegions.AddRange(region.Neighbours);

            // Lazy query over the region containing the location and its neighbours, tested
            // against each animal's own Location rather than its key; it reflects the index as it
            // is when enumerated.
            return fauna.Values.SelectMany(animalList => animalList.Where(animal => earshotRegions.Any(region => region.Locations.Contains(animal.Location))));
        }

        private void UpdateFinder()
        {
            if (findingAnimal != ThingId.Null)
            {
                string foundId = null;

                // Inspects up to 25 locations per call; with 100 locations and no match, four
                // calls scan all of them and the fifth reports null.
                for (int i = 0; i < FinderMaxSearchesPerUpdate; ++i)
                {
                    if (finder.MoveNext())
                    {
                        // Matches on the animal type Id, then reports the UniqueId of the first
                        // matching animal found.
                        foreach (Animal animal in finder.Current.Value)
                        {
                            if (animal.Id == findingAnimal)
                            {
                                foundId = animal.UniqueId;
                                break;
                            }
                        }

                        if (foundId != null)
                        {
                            break;
                        }
                    }
                    else
                    {
                        // The enumerator is exhausted, so the listener is told that nothing was
                        // found.
                        onFindCompleted(null);

                        StopFinder();
                        break;
                    }
                }

                if (foundId != null)
                {
                    // The listener gets the found UniqueId, and the search ends.
                    onFindCompleted(foundId);
                    StopFinder();
                }
            }
        }

        private void RefreshFinder()
        {
            if (findingAnimal != ThingId.Null)
            {
                // Restarts from the first location, so locations already scanned are scanned
                // again.
                finder = fauna.GetEnumerator();
            }
        }

        private void StopFinder()
        {
            // Clearing findingAnimal makes UpdateFinder and RefreshFinder no-ops until the next
            // StartFindFor.
            onFindCompleted = null;
            findingAnimal = ThingId.Null;
        }

        private void CancelCurrentInstincts(ActivityInteractable world)
        {
            foreach (var kvp in fauna)
            {
                foreach (Animal animal in kvp.Value)
                {
                    animal.CancelCurrentInstinct(world);
                }
            }
        }

        private void CalculateInitialChecksum(Size worldSize)
        {
            // Resets before XORing every animal in again, so the result does not depend on the
            // previous value.
            Checksum = 0;

            foreach (var kvp in fauna)
            {
                foreach (Animal animal in kvp.Value)
                {
                    Checksum ^= animal.Checksum(worldSize);
                }
            }
        }

        /// <summary>
        /// Builds and indexes an animal without touching the checksum.
        /// </summary>
        private Animal Add(AnimalState state)
        {
            Animal animal = Animal.FromState(state);
            Add(animal);
            return animal;
        }
    }
}
