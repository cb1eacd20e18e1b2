using Microsoft.Xna.Framework;

namespace Fentato.MonoGameUI.Layouts
{
    /// <summary>
    /// A panel of one line of text shown at an offset from a point, kept on the screen, in
    /// front of its parent's other children. It takes no input.
    /// </summary>
    public class ControlTip : Panel, ControlTipping
    {
        private const int Padding = 4;

        private readonly Point offset;
        private readonly Point screenSize;
        private readonly Label label;

        public ControlTip(Point offset, Point screenSize)
        {
            this.offset = offset;
            this.screenSize = screenSize;
            this.label = new Label("", InformationFont) { InteractionEnabled = false };
            this.AddChild(this.label);
            this.InteractionEnabled = false;
        }

        public void ShowTip(string message, Point point)
        {
            this.label.Font = InformationFont;
            this.label.Text = message ?? "";
            this.label.SizeToFit();
            this.label.Frame.Location = new Point(Padding, Padding);
            var size = new Point(this.label.Frame.Width + 2 * Padding, this.label.Frame.Height + 2 * Padding);
            var place = point + this.offset;
            place.X = MathHelper.Clamp(place.X, 0, System.Math.Max(0, this.screenSize.X - size.X));
            place.Y = MathHelper.Clamp(place.Y, 0, System.Math.Max(0, this.screenSize.Y - size.Y));
            // The place is on the screen, so the parent's place on it is taken off.
            var parentOrigin = this.Parent?.CalculateWorldFrame().Location ?? Point.Zero;
            this.Frame = new Rectangle(place - parentOrigin, size);
            this.Visible = true;
            this.Parent?.BringChildToFront(this);
        }

        public void HideTip()
        {
            this.Visible = false;
        }
    }
}
