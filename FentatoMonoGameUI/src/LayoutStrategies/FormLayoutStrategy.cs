using System;
using Fentato.MonoGameUI.Layouts;

namespace Fentato.MonoGameUI.LayoutStrategies
{
    /// <summary>
    /// Places the children in rows of two: the first of each pair at the left, the second at the
    /// right, both centred in the row. A lone row is as high as the layout; rows stack under each
    /// other and the layout grows to hold them.
    /// </summary>
    public class FormLayoutStrategy : LayoutStrategy
    {
        public override void Apply(Layout layout)
        {
            var children = layout.Children;
            int rows = (children.Count + 1) / 2;
            int y = 0;
            for (int row = 0; row < rows; row++)
            {
                var left = children[2 * row];
                var right = 2 * row + 1 < children.Count ? children[2 * row + 1] : null;
                int height = Math.Max(left.Frame.Height, right?.Frame.Height ?? 0);
                if (rows == 1)
                {
                    height = Math.Max(height, layout.Frame.Height);
                }
                left.Frame.X = 0;
                left.Frame.Y = y + (height - left.Frame.Height) / 2;
                if (right != null)
                {
                    right.Frame.X = Math.Max(left.Frame.Right + FormLayout.FormMargin, layout.Frame.Width - right.Frame.Width);
                    right.Frame.Y = y + (height - right.Frame.Height) / 2;
                }
                y += height;
                GrowTo(layout, right?.Frame.Right ?? left.Frame.Right, y);
            }
        }
    }
}
