using Fentato.MonoGameUI.Layouts;

namespace Fentato.MonoGameUI.LayoutStrategies
{
    /// <summary>
    /// Places the children of a layout, and grows the layout's frame to hold them.
    /// </summary>
    public abstract class LayoutStrategy
    {
        public abstract void Apply(Layout layout);

        /// <summary>
        /// Grows the frame, never shrinks it, to at least the given size.
        /// </summary>
        protected static void GrowTo(Layout layout, int width, int height)
        {
            if (layout.Frame.Width < width)
            {
                layout.Frame.Width = width;
            }
            if (layout.Frame.Height < height)
            {
                layout.Frame.Height = height;
            }
        }
    }
}
