/*
 * Spawns herds of wandering creatures at map edges, using one randomly picked template per Update
 * call, and tracks how many of each creature type exist. The constructor starts every template key
 * at a count of zero. OnAnimalAdded and OnAnimalRemoved keep those counts current, and Update
 * reads them to decide whether to spawn and how many. New animals are queued on the world as
 * AddAnimal fauna transactions rather than added directly.
 */
using System.Collections.Generic;
using GameMath = System.Math;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Fauna;
using Fentato.Dwergheim.Simulation.Transactions.FaunaTransactions;

namespace Fentato.Dwergheim.Simulation
{
    internal class WanderingSpawner
    {
        private Dictionary<ThingId, WanderingSpawnerTemplate> templates;
        /// <summary>
        /// Holds a live count for each template key; creature types without a template are never
        /// counted.
        /// </summary>
        private Dictionary<ThingId, int> wandererCounts;

        public WanderingSpawner(Dictionary<ThingId, WanderingSpawnerTemplate> templates)
        {
            this.templates = templates;
            wandererCounts = new Dictionary<ThingId, int>();
            foreach (var creatureType in templates.Keys)
            {
                wandererCounts[creatureType] = 0;
            }

        }

        internal void Update(AgentInteractable world)
        {
            // Dividing by 100 uses the higher digits of the tick's random value to pick a
            // template, which leaves the last two digits for the chance roll below. Update needs
            // at least one template, because a Count of zero makes this modulo divide by zero.
            var templateIndex = (world.RandomForTick / 100) % templates.Count;
            var creatureType = new List<ThingId>(templates.Keys)[templateIndex];
            var template = templates[creatureType];

            var countDelta = template.MaxOnMap - wandererCounts[creatureType];
            // The chance grows with the square of the shortfall. For example, chance 5, MaxOnMap 4
            // and count 1 give 5 + 3*3 = 14, so a random % 100 of 0 to 13 spawns.
            if (countDelta > 0 && template.SpawnPercentageChance + (countDelta * countDelta) > world.RandomForTick % 100)
            {
                SpawnFromTemplate(world, template);
            }
        }

        internal void OnAnimalAdded(ThingId animal)
        {
            if (wandererCounts.ContainsKey(animal))
            {
                wandererCounts[animal]++;
            }
        }

        internal void OnAnimalRemoved(ThingId animal)
        {
            if (wandererCounts.ContainsKey(animal))
            {
                wandererCounts[animal]--;
            }
        }

        private void SpawnFromTemplate(AgentInteractable world, WanderingSpawnerTemplate template)
        {
            // Caps the herd at the room left under MaxOnMap, and the minimum is clamped to that
            // cap.
            int leftoverHerdMax = GameMath.Min(template.HerdMax, template.MaxOnMap - wandererCounts[template.CreatureType]);
            int leftoverHerdMin = GameMath.Min(template.HerdMin, leftoverHerdMax);
            int leftoverHerdDiff = leftoverHerdMax - leftoverHerdMin;
            // When there is a gap, the modulo yields a count from min up to max minus one. For
            // example, min 2 and max 5 give 2, 3 or 4.
            int spawnCount = leftoverHerdDiff == 0 ? leftoverHerdMin : world.RandomForTick % leftoverHerdDiff + leftoverHerdMin;

            var spawnLocations = world.FindMapEdgeSpawnLocations(spawnCount);
            // Each new animal state gets a running index that starts at the current count; the
            // stored count itself is not changed here.
            int newCount = wandererCounts[template.CreatureType];
            foreach (var location in spawnLocations)
            {
                var addAnimalTransaction = new AddAnimal(Animal.FromState(AnimalState.CreateAnimal(template.CreatureType, newCount, location)));
                world.AddFaunaTransaction(addAnimalTransaction, null);
                newCount++;
            }


        }
    }
}
