/*
 * Shows a small non-interactive text panel beside the pointer. Show sets the text and resizes the
 * panel to the label width plus a margin on each side. FollowPointer then moves the whole layout
 * so it sits right of the pointer frame, shifted by pointerOffset, and sizes it to the panel. The
 * panel is reset to the layout's origin on each follow, so only the outer frame carries the
 * position.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Fentato.MonoGameUI.LayoutStrategies;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TexturePackerLoader;

namespace Fentato.Dwergheim.UI
{
    public class CursorFeedback : Layout
    {
        private const int FeedbackMargin = 4;
        private const int FeedbackLabelHeight = 13;

        protected readonly Point pointerOffset;
        protected readonly Panel         panel;
        private readonly   Label         label;

        public CursorFeedback(SpriteSheet uiTextureAtlas, Point pointerOffset) : base(Rectangle.Empty)
        {
            this.pointerOffset = pointerOffset;
            label = new Label();
            panel = CreatePanel(uiTextureAtlas);
            AddChild(panel);
            InteractionEnabled = false;
        }

        public virtual void Show(string feedback)
        {
            Visible = true;

            label.Text = feedback;
            label.SizeToFit();
            // Example: a 40-wide label gives a 48 by 21 panel, since the margin is 4 on each side
            // and the label height is 13.
            Point newSize = new Point(label.Frame.Width + 2 * FeedbackMargin, FeedbackLabelHeight + 2 * FeedbackMargin);
            panel.Frame = new Rectangle(panel.Frame.Location, newSize);
        }

        public virtual void FollowPointer(Rectangle pointerFrame)
        {
            panel.Frame = new Rectangle(Point.Zero, panel.Frame.Size);
            Point location = new Point(pointerFrame.X + pointerFrame.Width + pointerOffset.X, pointerFrame.Y + pointerOffset.Y);
            Frame = new Rectangle(location, panel.Frame.Size);
        }

        private Panel CreatePanel(SpriteSheet uiTextureAtlas)
        {
            var panel = new Panel(2 * FeedbackMargin, FeedbackLabelHeight + 2 * FeedbackMargin)
                        {
                            Texture = uiTextureAtlas.NinePatch("ScrollBarBackground")
                        };
            label.Frame = new Rectangle(FeedbackMargin, FeedbackMargin, 0, FeedbackLabelHeight);
            panel.AddChild(label);
            return panel;
        }
    }
}
