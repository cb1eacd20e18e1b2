/*
 * A fixed 404 by 100 group button showing one GameFileDisplay: a black square thumbnail on the
 * left and three stacked labels with the display's name, its DwergDateTime and its RealDateTime.
 * The inner container is marked non-interactive and added as the button's only child.
 */
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;

namespace Fentato.Dwergheim.UI
{
    public class GameFileButton : GroupButton
    {
        internal const          int              Width = 404;
        internal const          int              Height = 100;
        public readonly GameFileDisplay Display;

        public GameFileButton(GameFileDisplay display, ButtonTriggerHandler action, ButtonGrouping buttonGrouping) : base(new Rectangle(0, 0, Width, Height), action, buttonGrouping)
        {
            Display = display;

            // Inset 12 on every side: 404 - 24 = 380 wide and 100 - 24 = 76 tall, so the 76 by 76
            // thumbnail fills the row's height.
            var container = new LinearLayout(new Rectangle(12, 12, 380, 76), Orientation.Horizontal, 8);
            var thumbnail = new Panel(0, 0, 76, 76);
            thumbnail.BackgroundColor = Color.Black;

            var labelContainer = new LinearLayout(new Rectangle(0, 0, 304, 76), Orientation.Vertical, 3);
            var nameLabel = CreateLabel(display.Name);
            var dwergDateTimeLabel = CreateLabel(display.DwergDateTime);
            var realDateTimeLabel = CreateLabel(display.RealDateTime);

            labelContainer.AddChild(nameLabel);
            labelContainer.AddChild(dwergDateTimeLabel);
            labelContainer.AddChild(realDateTimeLabel);

            container.AddChild(thumbnail);
            container.AddChild(labelContainer);

            labelContainer.CenterYInParent();

            container.InteractionEnabled = false;
            AddChild(container);
        }
        
        private Label CreateLabel(string text)
        {
            var label = new Label(text) { Font = MainFont };
            label.SizeToFit();
            return label;
        }
        

    }
}
