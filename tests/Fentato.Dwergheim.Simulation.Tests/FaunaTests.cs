using Fentato.Dwergheim.Models;
using Xunit;

namespace Fentato.Dwergheim.Simulation.Tests
{
    public class FaunaTests
    {
        /// <summary>
        /// An animal whose location was changed without a move is still kept under its old spot,
        /// while another animal stands at the new one.
        /// </summary>
        [Fact]
        public void AnAnimalKeptElsewhereThanItsLocationIsRemovedFromWhereItIsKept()
        {
            var kept = new Location(1, 1, 1);
            var moved = new Location(2, 2, 1);
            var fauna = new Fauna(new FaunaState(), Colony.Small);
            var stray = fauna.Add(AnimalState.CreateAnimal("stray", ThingId.Deer, "Stray", kept), Colony.Small);
            fauna.Add(AnimalState.CreateAnimal("other", ThingId.Deer, "Other", moved), Colony.Small);
            stray.Location = moved;

            Assert.True(fauna.Remove(stray));
            Assert.Empty(fauna.AnimalsAt(kept));
            Assert.Single(fauna.AnimalsAt(moved));
        }
    }
}
