/*
 * Decides whether creatures appear when a block is mined out or a cavern is revealed, and turns
 * each hit into a fauna transaction on the world. Both triggers pick templates by the material the
 * land byte maps to and by an optional tribe flag, then share one chance roll. A successful roll
 * bumps a per-type counter, records the new animal's id and switches to battle music. Removing the
 * last recorded id restores the normal music after a delay. Counters and ids round-trip through
 * State and the constructor.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Entities.Fauna;
using Fentato.Dwergheim.Simulation.Transactions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fentato.Dwergheim.Simulation
{
    internal class Spawner
    {
        internal const string BattleMusic = "Music/battleTheme";
        internal const float RestoreMusicDelay = 10f;

        private readonly DwergheimAudioPlaying audio;
        private readonly Dictionary<ThingId, SpawnerTemplate> templates;
        /// <summary>
        /// Reverse index: a template appears under every material in its LivesOnCavernMaterials,
        /// and a template with a null list appears under none.
        /// </summary>
        private readonly Dictionary<ThingId, List<SpawnerTemplate>> templatesByCavernMaterial;

        /// <summary>
        /// Running total per creature type; each spawn passes its new total to CreateAnimal, and
        /// removals do not lower it.
        /// </summary>
        private readonly Dictionary<ThingId, int> spawnCounts = new Dictionary<ThingId, int>();
        /// <summary>
        /// Ids of spawned animals not yet reported removed; battle music is kept while this holds
        /// any.
        /// </summary>
        private readonly List<string> spawnedCreatureIds = new List<string>();

        /// <summary>
        /// Chains to the other constructor first so the reverse index is built; a null state starts
        /// with empty counts and ids.
        /// </summary>
        internal Spawner(DwergheimAudioPlaying audio, Dictionary<ThingId, SpawnerTemplate> templates, SpawnerState? state)
        : this(audio, templates)
        {
            if (state != null)
            {
                foreach (var c in state.SpawnCounts)
                {
                    this.spawnCounts[c.CreatureType] = c.Count;
                }
                this.spawnedCreatureIds.AddRange(state.SpawnedCreatureIds);
            }
        }

        internal Spawner(DwergheimAudioPlaying audio, Dictionary<ThingId, SpawnerTemplate> templates)
        {
            this.audio = audio;
            this.templates = templates;
            this.templatesByCavernMaterial = new Dictionary<ThingId, List<SpawnerTemplate>>();
            foreach (var template in templates.Values)
            {
                // Build a reverse lookup dictionary.
                foreach (var material in template.LivesOnCavernMaterials ?? new ThingId[0])
                {
                    if (!templatesByCavernMaterial.TryGetValue(material, out var list))
                    {
                        list = new List<SpawnerTemplate>();
                        templatesByCavernMaterial[material] = list;
                    }
                    list.Add(template);
                }
            }
        }

        internal SpawnerState State() {
            var state = new SpawnerState();
            foreach (var entry in this.spawnCounts)
            {
                var count = new SpawnCount
                {
                    CreatureType = entry.Key,
                    Count = entry.Value,
                };
                state.SpawnCounts.Add(count);
            }

            state.SpawnedCreatureIds.AddRange(this.spawnedCreatureIds);
            return state;
        }

        internal void OnMinedOut(Location location, HashSet<string> tribeFlags, byte previousLand, ActivityInteractable world)
        {
            ThingId material = Material.IdFromLand(previousLand);

            // Only the first template matching the mined material is considered, so a later
            // template for the same material never spawns from mining.
            var template = this.templates.Values
                .FirstOrDefault(t => t.LivesInMaterial == material);

            if (template != null)
            {
                if (string.IsNullOrEmpty(template.RequiredTribeFlag) || tribeFlags.Contains(template.RequiredTribeFlag))
                {
                    SpawnFromTemplate(location, world, template);
                }
            }
        }
        internal void OnCavernRevealed(
            Location cavernLocation,
            HashSet<string> tribeFlags,
            byte landAt,
            ActivityInteractable world)
        {
            ThingId newCavernMaterial = Material.IdFromLand(landAt);

            if (this.templatesByCavernMaterial.TryGetValue(newCavernMaterial, out var possibleTemplates))
            {
                // Templates are tried in insertion order and the first successful spawn ends the
                // loop, so a reveal yields at most one creature.
                foreach (var template in possibleTemplates)
                {
                    if (string.IsNullOrEmpty(template.RequiredTribeFlag) || tribeFlags.Contains(template.RequiredTribeFlag))
                    {
                        if (SpawnFromTemplate(cavernLocation, world, template))
                        {
                            return;
                        }
                    }
                }
            }
        }

        internal void OnAnimalRemoved(string animalId)
        {
            // Music comes back only when the id was tracked and was the last one; unknown ids
            // change nothing.
            if (this.spawnedCreatureIds.Remove(animalId)
             && this.spawnedCreatureIds.Count == 0)
            {
                this.audio.RestoreMusic(RestoreMusicDelay);
            }
        }

        private bool SpawnFromTemplate(
            Location location,
            ActivityInteractable world,
            SpawnerTemplate template)
        {
            // How many levels below the terrain surface the spawn point lies; deeper points get a
            // smaller divisor and so a higher chance.
            int down = world.TerrainHeightAt(location.X, location.Y) - location.Z;
            int spawnPercentageFactor = 100;
            spawnPercentageFactor -= down * 2;

            // Example: surface 50, Z 30 gives 100 - 40 = 60, so chance 5 succeeds for remainders 0
            // to 5, about 6 in 60; at 50 down the divisor is clamped to 6 and every roll succeeds.
            spawnPercentageFactor = Math.Max(spawnPercentageFactor, template.SpawnPercentageChance + 1);
            spawnPercentageFactor = Math.Max(spawnPercentageFactor, 2);
            if (Math.Abs(location.PseudoRandom(world.RandomForTick)) % spawnPercentageFactor <= template.SpawnPercentageChance)
            {
                string newId = world.GuidForLocation(location);
                if (!this.spawnCounts.TryGetValue(template.CreatureType, out int numOfCreatures))
                {
                    numOfCreatures = 0;
                }
                numOfCreatures += 1;
                this.spawnCounts[template.CreatureType] = numOfCreatures;
                var state = AnimalState.CreateAnimal(newId, template.CreatureType, numOfCreatures, location);
                var creature = Animal.FromState(state);
                var transaction = new Transactions.FaunaTransactions.AddAnimal(creature);
                world.AddFaunaTransaction(transaction, null);

                this.spawnedCreatureIds.Add(creature.UniqueId);

                // Skips the replace call when battle music is already playing.
                if (audio.PlayingReplacementMusic != BattleMusic) {
                    audio.ReplaceMusic(BattleMusic);
                }
                return true;
            }

            return false;
        }
    }
}
