/*
 * Positions the children of a layout in a grid in one pass over the list, then grows the layout to
 * cover that grid. Only each child's X and Y are written; the sizes are read as they stand.
 */
using System;
using Fentato.MonoGameUI.Layouts;

namespace Fentato.MonoGameUI.LayoutStrategies
{
    /// <summary>
    /// Places the children in a grid: lines of so many along the orientation, each line after
    /// the last, spacing apart. A line is as long as its largest child.
    /// </summary>
    public class FlowLayoutStrategy : LayoutStrategy
    {
        private readonly Orientation orientation;
        private readonly int itemsPerLine;
        private readonly int spacing;

        public FlowLayoutStrategy(Orientation orientation, int itemsPerLine, int spacing)
        {
            this.orientation = orientation;
            // Clamped to at least 1, so the modulo test in Apply never divides by zero.
            this.itemsPerLine = Math.Max(1, itemsPerLine);
            this.spacing = spacing;
        }

        public override void Apply(Layout layout)
        {
            bool horizontal = this.orientation == Orientation.Horizontal;
            int along = 0;
            int across = 0;
            int lineSize = 0;
            int extent = 0;
            for (int i = 0; i < layout.Children.Count; i++)
            {
                // Every itemsPerLine-th child starts a new line, moved across by the thickest
                // child of the line before plus spacing.
                if (i > 0 && i % this.itemsPerLine == 0)
                {
                    along = 0;
                    across += lineSize + this.spacing;
                    lineSize = 0;
                }
                var child = layout.Children[i];
                if (horizontal)
                {
                    child.Frame.X = along;
                    child.Frame.Y = across;
                }
                else
                {
                    child.Frame.X = across;
                    child.Frame.Y = along;
                }
                along += (horizontal ? child.Frame.Width : child.Frame.Height) + this.spacing;
                // Horizontal, two per line, spacing 4, widths 10, 20, 30 and heights 5, 8, 6: the
                // children sit at (0,0), (14,0) and (0,12), extent ends at 34 and lines at 12 + 6
                // = 18.
                extent = Math.Max(extent, along - this.spacing);
                lineSize = Math.Max(lineSize, horizontal ? child.Frame.Height : child.Frame.Width);
            }
            // With no children both stay 0, so GrowTo leaves the frame as it is.
            int lines = across + lineSize;
            if (horizontal)
            {
                GrowTo(layout, extent, lines);
            }
            else
            {
                GrowTo(layout, lines, extent);
            }
        }
    }
}
