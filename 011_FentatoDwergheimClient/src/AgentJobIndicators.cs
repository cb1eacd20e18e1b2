/*
 * Keeps short-lived rising sprites over tiles whose simulation entry shows a job indicator, keyed
 * by tile location in view space. Each frame UpdateJobIndicatorSprites reads the simulation, keeps
 * indicators the renderer reports as visible and maps them to view space. It then ages and prunes
 * the existing particles and spawns a particle wherever that indicator's sprite isn't already
 * rising. OnCameraMoved discards every particle, since view-space keys go stale when the view
 * shifts.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Client
{
    internal class AgentJobIndicators
    {
        internal Dictionary<Location, HashSet<Particle>> JobIndicatorParticles { get; private set; } = new Dictionary<Location, HashSet<Particle>>();

        private readonly Renderer renderer;
        private readonly Func<SimReadable> simulation;

        internal AgentJobIndicators(Renderer renderer, Func<SimReadable> simulation)
        {
            this.renderer = renderer;
            this.simulation = simulation;
        }

        internal void UpdateJobIndicatorSprites(float deltaSeconds)
        {
            Dictionary<Location, JobIndicatorId> indicators = AgentJobIndicatorsInCameraSpace();
            // Ageing runs before spawning, so a particle created this frame starts at Age 0 and is
            // not advanced by this deltaSeconds.
            UpdateCurrentJobIndicators(deltaSeconds);

            foreach (Location location in indicators.Keys)
            {
                if (!JobIndicatorParticles.TryGetValue(location, out HashSet<Particle> particles))
                {
                    particles = new HashSet<Particle>();
                    JobIndicatorParticles.Add(location, particles);
                }

                JobIndicatorId jobIndicator = indicators[location];
                // A location holds at most one particle per sprite id, so a repeated indicator
                // reappears only once the previous particle expires, 3 seconds after it spawned.
                bool alreadyPuffing = particles.Any(x => x.SpriteId == (int)jobIndicator);
                if (!alreadyPuffing)
                {
                    // Example: location (2, 3), TileSize 32 and PixelOffset (10, 0) give X = 64 +
                    // 5 - 10 = 59 and Y = 96 + 5 = 101; YSpeed then lowers Y by 7 per second.
                    var particle = new Particle
                    {
                        SpriteId = (int)jobIndicator,
                        Life = 3,
                        Age = 0,
                        XSpeed = 0,
                        YSpeed = -7,
                        X = location.X * renderer.TileSize + 5 - renderer.PixelOffset.X,
                        Y = location.Y * renderer.TileSize + 5 - renderer.PixelOffset.Y,
                        Width = 16,
                        Height = 16,
                        Alpha = 1.0f
                    };

                    particles.Add(particle);
                }
            }
        }

        internal void OnCameraMoved()
        {
            JobIndicatorParticles = new Dictionary<Location, HashSet<Particle>>();
        }

        private void UpdateCurrentJobIndicators(float deltaSeconds)
        {
            foreach (Location location in JobIndicatorParticles.Keys)
            {
                foreach (Particle particle in JobIndicatorParticles[location])
                {
                    particle.Age += deltaSeconds;
                    particle.X += particle.XSpeed * deltaSeconds;
                    particle.Y += particle.YSpeed * deltaSeconds;
                    // The Fade input is the remaining fraction of life: Life 3 and Age 1.5 give (3
                    // - 1.5) / 3 = 0.5.
                    particle.Alpha = ((particle.Life - particle.Age) / particle.Life).Fade();
                }
                JobIndicatorParticles[location].RemoveWhere(x => x.Age >= x.Life);
            }

            // Emptied locations are dropped by rebuilding after the loop, because removing keys
            // while enumerating the dictionary would throw.
            JobIndicatorParticles = JobIndicatorParticles
                .Where(ts => ts.Value.Count > 0)
                .ToDictionary(kv => kv.Key, kv => kv.Value);
        }

        private Dictionary<Location, JobIndicatorId> AgentJobIndicatorsInCameraSpace()
        {
            return simulation()
                .JobIndicatorsByLocation
                .Where(kv => kv.Value != JobIndicatorId.None)
                .Where(kv => renderer.IsOnLevelVisibleToCamera(kv.Key))
                .Where(kv => renderer.IsVisible(kv.Key))
                .Select(kv => new KeyValuePair<Location, JobIndicatorId>(renderer.ToViewSpace(kv.Key), kv.Value))
                .GroupBy(kv => kv.Key)
                .Select(group => group.First())
                .ToDictionary(kv => kv.Key, kv => kv.Value);
        }
    }
}
