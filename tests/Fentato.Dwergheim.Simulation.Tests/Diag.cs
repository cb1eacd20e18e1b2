using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.MathExtensions;
using Xunit;
using Xunit.Abstractions;

namespace Fentato.Dwergheim.Simulation.Tests
{
    public class Diag
    {
        private readonly ITestOutputHelper output;
        public Diag(ITestOutputHelper output) { this.output = output; }

        internal static (SimUpdating sim, World world) Make(int seed)
        {
            var factory = new SimFactory();
            var size = WorldSizeConfiguration.Sizes[0];
            var ui = Recorder.Create<UIEventHandling>();
            var audio = Recorder.Create<DwergheimAudioPlaying>();
            var generated = factory.CreateGeneratedSim("me", size, DwergDateTime.Zero, seed, null, null);
            var state = ((SimReadable)generated).State();
            var creator = factory.CreateTribeFactory("me");
            creator.CreatePool(new PersonalityDimensions());
            foreach (var a in creator.GetTribePoolViewModels().ToList()) { if (!creator.IsTribeFull) creator.AddAgentToTribe(a.Id); }
            var tribe = creator.GetChosenTribe();
            var stories = tribe.Members.Select(m => StoryState.Empty(m.EntityState.Id)).ToList();
            var sim = factory.CreateHostSimFromState("me", stories[0].Now, state, ui, audio);
            sim.AddTribe(tribe);
            sim.SpawnTribes(stories);
            sim.DoPostSpawn(false, state);
            var world = (World)typeof(Sim).GetField("world", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(sim);
            return (sim, world);
        }

        [Fact]
        public void Watch()
        {
            var (sim, world) = Make(4);
            var jobField = typeof(Agent).GetField("job", BindingFlags.NonPublic | BindingFlags.Instance);
            ulong tick = 0;
            for (int round = 0; round < 10; round++)
            {
                for (int i = 0; i < 600; i++) sim.Update(FixedPoint.FromFloat(1f / 60f), ++tick);
                foreach (var agent in world.Agents.All)
                {
                    var job = jobField.GetValue(agent) as Jobs.Workable;
                    output.WriteLine($"{tick} {agent.Name} at {agent.Location} job={job?.Name} hunger={agent.NeedValue(ThingId.NeedHunger)} thirst={agent.NeedValue(ThingId.NeedThirst)} sleep={agent.NeedValue(ThingId.NeedSleeping)}");
                }
            }
        }
    }
}
