/*
 * Checks how the layout classes place and size children: a linear layout in both directions and
 * when overflowing, a form row, a scroll panel's offset limits and a tabbed panel's page
 * visibility.
 */
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using Xunit;

namespace Fentato.MonoGameUI.Tests
{
    public class LayoutTests
    {
        [Theory]
        [InlineData(Direction.Forward, 0, 34)]
        [InlineData(Direction.Right, 70, 36)]
        public void LinearLayoutPlacesChildrenSpacingApartFromItsStartAndGrowsToHoldThem(Direction direction, int firstX, int secondX)
        {
            // With spacing 4 in a 100-wide row, Forward puts the first child at 0 and the second
            // at 30 + 4 = 34. Right puts the first at 100 - 30 = 70 and the second at 70 - 4 - 30
            // = 36. Children keep their own y, and the row grows to 3 + 20 = 23 high.
            var row = new LinearLayout(new Rectangle(5, 5, 100, 1), Orientation.Horizontal, 4, direction);
            var first = new Layout(30, 10);
            var second = new Layout(new Rectangle(0, 3, 30, 20));

            row.AddChildren(first, second);

            Assert.Equal(new Rectangle(firstX, 0, 30, 10), first.Frame);
            Assert.Equal(new Rectangle(secondX, 3, 30, 20), second.Frame);
            Assert.Equal(new Rectangle(5, 5, 100, 23), row.Frame);
        }

        [Fact]
        public void LinearLayoutGrowsAlongItsOrientationWhenTheChildrenOverflowIt()
        {
            var column = new LinearLayout(Rectangle.Empty, Orientation.Vertical, 2);

            // The height becomes 10 + 2 + 10 + 2 + 10 = 34, the width is the widest child's 40,
            // and the third child starts at 24.
            column.AddChildren(new Layout(40, 10), new Layout(20, 10), new Layout(20, 10));

            Assert.Equal(new Point(40, 34), column.Frame.Size);
            Assert.Equal(24, column.Children[2].Frame.Y);
        }

        [Fact]
        public void FormLayoutPutsTheLabelLeftAndTheControlRightBothCentredInTheRow()
        {
            var form = new FormLayout(new Rectangle(0, 0, 200, 40));
            var label = new Layout(50, 10);
            var control = new Layout(80, 30);

            // In the 40-high row the label is centred at y (40 - 10) / 2 = 15, and the control is
            // pushed right to x 200 - 80 = 120 at y 5.
            form.AddChildren(label, control);

            Assert.Equal(new Rectangle(0, 15, 50, 10), label.Frame);
            Assert.Equal(new Rectangle(120, 5, 80, 30), control.Frame);
        }

        [Fact]
        public void ScrollContentHoldsItsOffsetBetweenTheStartAndTheLastChildsEnd()
        {
            var panel = new ScrollPanel(new Rectangle(0, 0, 116, 100), Orientation.Vertical, 0);
            for (int i = 0; i < 5; i++)
            {
                panel.AddContent(new Layout(100, 50));
            }

            // Five 50-high children make 250 of content in a 100-high view, so the offset is held
            // between 0 and 150. Setting -20 returns false, and setting 500 returns true and is
            // clamped to 150, which puts the last child, at 200, at world y 50.
            Assert.False(panel.Content.SetOffset(-20));
            Assert.True(panel.Content.SetOffset(500));
            Assert.Equal(150, panel.Content.Offset);
            Assert.True(panel.IsOffsetAtEnd());
            Assert.Equal(new Rectangle(0, 50, 100, 50), panel.Content.Children[4].CalculateWorldFrame());
        }

        [Fact]
        public void TabbedPanelShowsOnlyThePageOfTheSelectedTab()
        {
            var tabs = new TabbedPanel(new Rectangle(0, 0, 300, 200));
            var pages = new[] { new Layout(10), new Layout(10), new Layout(10) };
            var inner = new Layout(5);
            pages[2].AddChild(inner);
            foreach (var page in pages)
            {
                tabs.Add(new GroupButton(new Rectangle(0, 0, 40, 32), null), page);
            }
            Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(pages, page => page.Visible));

            tabs.SelectTabContaining(inner);

            Assert.Equal(2, tabs.SelectedTabIndex);
            Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(pages, page => page.Visible));
        }
    }
}
