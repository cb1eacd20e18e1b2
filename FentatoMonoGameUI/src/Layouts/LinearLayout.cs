using Fentato.MonoGameUI.LayoutStrategies;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Fentato.MonoGameUI.Layouts
{
    /// <summary>
    /// Stacks its children along an orientation as they are added, and grows to hold them.
    /// </summary>
    public class LinearLayout : Panel
    {
        public LinearLayout(Rectangle frame, Orientation orientation, int spacing = 0, Direction direction = Direction.Forward, int padding = 0)
            : base(frame, new LinearLayoutStrategy(orientation, spacing, direction, padding))
        {
        }

        public LinearLayout(Orientation orientation, int spacing = 0, Direction direction = Direction.Forward)
            : this(Rectangle.Empty, orientation, spacing, direction)
        {
        }

        protected LinearLayout(Rectangle frame, LayoutStrategy layoutStrategy) : base(frame, layoutStrategy)
        {
        }

        /// <summary>
        /// The text wrapped to the width, one label a line, stacked spacing apart.
        /// </summary>
        public static LinearLayout ForText(string text, SpriteFont font, int width, ContentAlignment alignment, int spacing)
        {
            var layout = new LinearLayout(new Rectangle(0, 0, width, 0), Orientation.Vertical, spacing);
            layout.AddChildren(LayedOutText(text, font, width, alignment));
            return layout;
        }
    }
}
