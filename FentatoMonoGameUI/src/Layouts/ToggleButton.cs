using Microsoft.Xna.Framework;

namespace Fentato.MonoGameUI.Layouts
{
    /// <summary>
    /// A button that turns on and off each time it triggers; on, it shows as selected.
    /// </summary>
    public class ToggleButton : Button
    {
        private bool isOn;

        public bool IsOn
        {
            get => this.isOn;
            set
            {
                this.isOn = value;
                this.State = value ? ControlState.Selected : ControlState.Normal;
            }
        }

        public ToggleButton(Rectangle frame) : base(frame)
        {
        }

        protected override void Trigger()
        {
            this.IsOn = !this.IsOn;
            base.Trigger();
        }
    }
}
