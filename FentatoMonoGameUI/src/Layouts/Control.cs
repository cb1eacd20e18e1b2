using Fentato.MonoGameUI.LayoutStrategies;
using Microsoft.Xna.Framework;

namespace Fentato.MonoGameUI.Layouts
{
    /// <summary>
    /// A panel that takes input: it has a state, may take the keyboard focus, and shows its tip
    /// message while the pointer is over it.
    /// </summary>
    public class Control : Panel
    {
        public ControlState State { get; set; }
        public ControlTipping Tip { get; set; }
        public string TipMessage { get; set; }
        public bool IsFocusable { get; set; }
        /// <summary>
        /// Whether a press that moves on keeps reporting drags to this control.
        /// </summary>
        public bool IsDraggingEnabled { get; set; }

        public Control()
        {
        }

        public Control(Rectangle frame) : base(frame)
        {
        }

        public Control(int width, int height) : base(width, height)
        {
        }

        public Control(Rectangle frame, LayoutStrategy layoutStrategy) : base(frame, layoutStrategy)
        {
        }

        protected internal override bool CatchesPointer => true;

        protected internal override void OnCursorEntered(Point point, Rectangle container)
        {
            if (this.Tip != null && !string.IsNullOrEmpty(this.TipMessage))
            {
                this.Tip.ShowTip(this.TipMessage, point);
            }
        }

        protected internal override void OnCursorExited(Point point, Rectangle container)
        {
            this.Tip?.HideTip();
        }

        /// <summary>
        /// A focussed control is pressed by Enter or Space.
        /// </summary>
        protected internal override bool OnKeyDown(Fentato.UI.Keys key, ushort modifierBits)
        {
            if (key != Fentato.UI.Keys.Enter && key != Fentato.UI.Keys.Space)
            {
                return false;
            }
            var frame = this.CalculateWorldFrame();
            this.OnPress(frame.Center, frame);
            this.OnRelease(frame.Center, frame);
            return true;
        }

        protected internal override void OnFocusChanged(bool isFocussed)
        {
            if (isFocussed && this.State == ControlState.Normal)
            {
                this.State = ControlState.Highlighted;
            }
            else if (!isFocussed && this.State == ControlState.Highlighted)
            {
                this.State = ControlState.Normal;
            }
        }
    }
}
