/*
 * A white, shadowed label for the in-game time that stays hidden until text differing from its
 * current text arrives. It then keeps its right edge fixed at rightEdge as its width changes.
 */
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;

namespace Fentato.Dwergheim.UI
{
    public class DateTimeLabel : Label
    {
        private const string MaxLabel = "Midday, Day 15, Summer 8888";
        public const int Height = 15;
        private readonly int rightEdge;
        /// <summary>
        /// The initial frame width comes from measuring MaxLabel in the information font.
        /// </summary>
        public static int Width = (int) Layout.InformationFont.MeasureString(MaxLabel).X;
        private static readonly Point DateTimeSize = new Point(Width, LabelHeight);
        private const    int LabelHeight = Height;

        public DateTimeLabel(Point position, int rightEdge) : base(new Rectangle(position, DateTimeSize), MaxLabel, InformationFont)
        {
            InteractionEnabled = false;
            TextColor          = Color.White;
            ShadowOffset       = new Point(1, 1);
            ShadowColor        = Color.Black;
            SizeToFit();
            Visible            = false;
            this.rightEdge     = rightEdge;
        }

        public void Update(TimeDisplay display)
        {
            if (display.Text != Text)
            {
                Visible = true;
                Text    = display.Text;
                SizeToFit();
                // Right-aligns: for example, rightEdge 500 and a 120-wide text put the left edge
                // at 380.
                Frame = new Rectangle(rightEdge - Frame.Width, Frame.Top, Frame.Width, Frame.Height);
            }
        }
    }
}
