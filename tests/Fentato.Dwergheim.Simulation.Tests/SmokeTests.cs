using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MathExtensions;
using Xunit;
using Xunit.Abstractions;

namespace Fentato.Dwergheim.Simulation.Tests
{
    public class SmokeTests
    {
        private readonly ITestOutputHelper output;
        public SmokeTests(ITestOutputHelper output) { this.output = output; }

        [Fact]
        public void Runs()
        {
            var sw = System.Diagnostics.Stopwatch.StartNew();
            var factory = new SimFactory();
            var size = WorldSizeConfiguration.Sizes[0];
            var ui = Recorder.Create<UIEventHandling>();
            var audio = Recorder.Create<DwergheimAudioPlaying>();
            var generated = factory.CreateGeneratedSim("me", size, DwergDateTime.Zero, 4, null, null);
            output.WriteLine($"generated {sw.ElapsedMilliseconds}");
            var state = ((SimReadable)generated).State();
            var creator = factory.CreateTribeFactory("me");
            creator.CreatePool(new PersonalityDimensions());
            foreach (var a in creator.GetTribePoolViewModels().ToList()) { if (!creator.IsTribeFull) creator.AddAgentToTribe(a.Id); }
            var tribe = creator.GetChosenTribe();
            var stories = tribe.Members.Select(m => StoryState.Empty(m.EntityState.Id)).ToList();
            var sim = factory.CreateHostSimFromState("me", stories[0].Now, state, ui, audio);
            output.WriteLine($"host {sw.ElapsedMilliseconds}");
            sim.AddTribe(tribe);
            sim.SpawnTribes(stories);
            sim.DoPostSpawn(false, state);
            output.WriteLine($"spawned {sw.ElapsedMilliseconds}");
            for (ulong tick = 1; tick <= 200; tick++) sim.Update(FixedPoint.FromFloat(0.1f), tick);
            output.WriteLine($"ticked {sw.ElapsedMilliseconds} {sim.Checksum}");
        }
    }
}
