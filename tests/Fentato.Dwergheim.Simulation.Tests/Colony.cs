using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Dwergheim.Simulation.Tribalism;
using Fentato.MathExtensions;
using ProtoBuf;

// The simulation keeps some state in statics (the Nature tribe, the null region), as one game runs one
// sim; the colonies of these tests therefore run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Fentato.Dwergheim.Simulation.Tests
{
    /// <summary>
    /// A small world of one fixed seed with a founded tribe, made the way the game makes a new
    /// game: a generated world's state, a host sim from it, the tribe added and spawned.
    /// </summary>
    internal sealed class Colony
    {
        internal const string Peer = "peer";
        internal const int Seed = 9;
        internal static readonly Size Small = WorldSizeConfiguration.Sizes[(int)WorldSize.Small];
        internal static readonly FixedPoint Tick = FixedPoint.FromFloat(0.1f);

        private static readonly Lazy<byte[]> generated = new Lazy<byte[]>(() =>
        {
            var sim = new SimFactory().CreateGeneratedSim(Peer, Small, DwergDateTime.Zero, Seed, null, null);
            return Save(((SimReadable)sim).State());
        });

        internal readonly SimUpdating Sim;
        internal readonly World World;
        private ulong tick;

        private Colony(SimUpdating sim)
        {
            Sim = sim;
            World = WorldOf(sim);
        }

        internal static World WorldOf(SimUpdating sim) =>
            (World)typeof(Sim).GetField("world", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(sim);

        /// <summary>
        /// Every member takes on the given duties, with the tools they bring.
        /// </summary>
        internal static Colony Found(ThingId[] responsibilities, Action<TribeState> prepare = null)
        {
            var factory = new SimFactory();
            var state = Load(generated.Value);
            var creator = new TribeCreator(Peer, new Random(Seed));
            creator.CreatePool(new PersonalityDimensions());
            foreach (var candidate in creator.GetTribePoolViewModels().ToList().TakeWhile(_ => !creator.IsTribeFull))
            {
                creator.AddAgentToTribe(candidate.Id);
            }
            foreach (var member in creator.GetTribeViewModels().ToList())
            {
                foreach (var responsibility in responsibilities)
                {
                    creator.ToggleAgentResponsibility(member.Id, responsibility, ThingId.Toggle_On);
                }
            }
            var tribe = creator.GetChosenTribe();
            prepare?.Invoke(tribe);
            var stories = tribe.Members.Select(member => StoryState.Empty(member.EntityState.Id)).ToList();

            var sim = factory.CreateHostSimFromState(Peer, stories[0].Now, state, Recorder.Create<UIEventHandling>(), Recorder.Create<DwergheimAudioPlaying>());
            sim.AddTribe(tribe);
            sim.SpawnTribes(stories);
            sim.DoPostSpawn(false, state);
            return new Colony(sim);
        }

        internal static byte[] Save(SimState state)
        {
            using var stream = new MemoryStream();
            Serializer.Serialize(stream, state);
            return stream.ToArray();
        }

        internal static SimState Load(byte[] bytes)
        {
            using var stream = new MemoryStream(bytes);
            return Serializer.Deserialize<SimState>(stream);
        }

        internal void Run(int ticks)
        {
            for (int i = 0; i < ticks; i++)
            {
                Sim.Update(Tick, ++tick);
            }
        }

        /// <summary>
        /// Ticks until the condition holds, at most the given number of ticks.
        /// </summary>
        internal bool RunUntil(Func<bool> condition, int maxTicks)
        {
            for (int i = 0; i < maxTicks && !condition(); i++)
            {
                Sim.Update(Tick, ++tick);
            }
            return condition();
        }

        internal void Command(JobCommandId command, UserToolId tool, Location from, Location to, params Provision[] provisions)
        {
            var jobCommand = new JobCommand { Cmd = command, Tool = tool, TribeId = Peer, LocationFrom = new ProtoLocation(from), LocationTo = new ProtoLocation(to) };
            jobCommand.Provisions.AddRange(provisions);
            Sim.HandleJobCommand(jobCommand, true, null);
        }

        internal bool IsSolid(Location at) => (Sim.TerrainFlagsAt(at) & TerrainFlags.Solid) != TerrainFlags.None;

        /// <summary>
        /// Nearest first from the first member: a cell the mine tool takes that a member can
        /// stand beside.
        /// </summary>
        internal Location MinableCellNearTribe()
        {
            var start = World.AllAgents.First().Location;
            for (int r = 1; r < 12; r++)
            {
                for (int dy = -r; dy <= r; dy++)
                {
                    for (int dx = -r; dx <= r; dx++)
                    {
                        var at = new Location(start.X + dx, start.Y + dy, start.Z);
                        if (at.IsWithin(Small) && World.ToolCanBeUsed(UserToolId.Mine, at, ThingId.None, at, at)
                            && World.FindAccessibleLocationsAdjacentTo(at).Any(beside => World.RegionContaining(beside).Segment == World.RegionContaining(start).Segment))
                        {
                            return at;
                        }
                    }
                }
            }
            throw new InvalidOperationException("No minable cell near the tribe");
        }
    }
}
