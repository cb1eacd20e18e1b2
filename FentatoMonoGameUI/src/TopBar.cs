/*
 * Drags another layout by this bar: a press records where the pointer and that layout's frame
 * were, and each later drag moves the frame by the pointer's offset from the press.
 */
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using TexturePackerLoader;

namespace Fentato.MonoGameUI
{
    /// <summary>
    /// A bar across the top of a panel that moves the panel when dragged.
    /// </summary>
    public class TopBar : Control
    {
        public static SpriteFrame Background;

        private readonly Layout dragged;
        private Point pressPoint;
        private Point pressLocation;

        public TopBar(Rectangle frame, Layout dragged) : base(frame)
        {
            this.dragged = dragged;
        }

        protected override SpriteFrame CurrentTexture => this.Texture ?? Background;

        protected internal override bool OnPress(Point point, Rectangle container)
        {
            this.pressPoint = point;
            this.pressLocation = this.dragged.Frame.Location;
            return true;
        }

        public override bool OnCursorDrag(Point point, Rectangle container)
        {
            // Press at (100,50) with the frame at (20,10), then drag to (130,45): the frame moves
            // to (50,5).
            this.dragged.Frame.Location = this.pressLocation + (point - this.pressPoint);
            return true;
        }

        /// <summary>
        /// Drags outside the bar keep moving the frame, so it follows a fast pointer.
        /// </summary>
        public override bool OnCursorDragOutside(Point point, Rectangle container) => this.OnCursorDrag(point, container);

        protected internal override bool OnRelease(Point point, Rectangle container) => true;
    }
}
