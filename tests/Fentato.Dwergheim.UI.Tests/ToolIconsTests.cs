using Fentato.Dwergheim.Models;
using Xunit;

namespace Fentato.Dwergheim.UI.Tests
{
    public class ToolIconsTests
    {
        /// <summary>
        /// The mine tool takes one of these ids from the cell under the cursor when it is picked
        /// up, and the game looks its pointer up by that id (over a ramp it is Roof).
        /// </summary>
        [Theory]
        [InlineData(UserToolId.Mine)]
        [InlineData(UserToolId.StairsUp)]
        [InlineData(UserToolId.StairsDown)]
        [InlineData(UserToolId.Roof)]
        [InlineData(UserToolId.Deconstruct)]
        public void EveryKindTheMineToolTakesHasAPointer(UserToolId tool)
        {
            Assert.True(ToolIcons.IconFor.ContainsKey(tool));
        }
    }
}
