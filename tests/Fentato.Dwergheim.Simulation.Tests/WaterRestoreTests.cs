using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Xunit;

namespace Fentato.Dwergheim.Simulation.Tests
{
    public class WaterRestoreTests
    {
        /// <summary>
        /// The server keeps its generated world and a client runs a copy restored from its state.
        /// This seed's tributaries lay water in rock under open steps, which the copy must keep.
        /// </summary>
        [Fact]
        public void AGeneratedWorldAndItsRestoredCopyRunTheSameWater()
        {
            var factory = new SimFactory();
            var generated = factory.CreateGeneratedSim(WorldSizeConfiguration.Sizes[0], 7932, Recorder.Create<UIEventHandling>(), Recorder.Create<DwergheimAudioPlaying>());
            var state = Colony.Load(Colony.Save(((SimReadable)generated).State()));
            var restored = factory.CreateSimFromState(state, Recorder.Create<UIEventHandling>(), Recorder.Create<DwergheimAudioPlaying>());

            generated.Update(Colony.Tick, 0);
            restored.Update(Colony.Tick, 0);

            Assert.Equal(generated.ChecksumComponents[(int)SimulationComponent.Water], restored.ChecksumComponents[(int)SimulationComponent.Water]);
        }
    }
}
