/*
 * Positions the children in a row or column in two passes. The first adds up their lengths to grow
 * the layout. The second places them against the frame's final length, so a reversed strategy can
 * count back from the far end.
 */
using System;
using Fentato.MonoGameUI.Layouts;

namespace Fentato.MonoGameUI.LayoutStrategies
{
    /// <summary>
    /// Places the children one after another along the orientation, spacing apart and padding in
    /// from the ends, and leaves their other coordinate as it is. A reversed direction starts at
    /// the far end, so the first child sits last.
    /// </summary>
    public class LinearLayoutStrategy : LayoutStrategy
    {
        private readonly Orientation orientation;
        private readonly int spacing;
        private readonly Direction direction;
        private readonly int padding;

        public LinearLayoutStrategy(Orientation orientation, int spacing = 0, Direction direction = Direction.Forward, int padding = 0)
        {
            this.orientation = orientation;
            this.spacing = spacing;
            this.direction = direction;
            this.padding = padding;
        }

        /// <summary>
        /// Only Backward and Right count back from the far end; Forward, After and Left place from
        /// the start.
        /// </summary>
        private bool IsReversed => this.direction == Direction.Backward || this.direction == Direction.Right;

        public override void Apply(Layout layout)
        {
            bool horizontal = this.orientation == Orientation.Horizontal;
            int length = this.padding * 2;
            int across = 0;
            foreach (var child in layout.Children)
            {
                length += (horizontal ? child.Frame.Width : child.Frame.Height) + this.spacing;
                // The far edge is used, not the size, so a child already moved across is still
                // covered whole.
                across = Math.Max(across, horizontal ? child.Frame.Bottom : child.Frame.Right);
            }
            if (layout.Children.Count > 0)
            {
                // The spacing after the last child is taken back; with no children the length
                // stays at twice the padding.
                length -= this.spacing;
            }
            if (horizontal)
            {
                GrowTo(layout, length, across);
            }
            else
            {
                GrowTo(layout, across, length);
            }

            int end = horizontal ? layout.Frame.Width : layout.Frame.Height;
            int position = this.padding;
            foreach (var child in layout.Children)
            {
                int size = horizontal ? child.Frame.Width : child.Frame.Height;
                // Horizontal, padding 2, spacing 3, widths 10 and 20 in a frame 50 wide: forward,
                // X is 2 and 15; reversed, it is 50 - 2 - 10 = 38 and 50 - 15 - 20 = 15.
                int place = this.IsReversed ? end - position - size : position;
                if (horizontal)
                {
                    child.Frame.X = place;
                }
                else
                {
                    child.Frame.Y = place;
                }
                position += size + this.spacing;
            }
        }
    }
}
