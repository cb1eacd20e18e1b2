/*
 * Builds one row of a preference list: up to five value icons, the item's icon and plural name,
 * and increase/decrease panels placed over the value icons. Update refreshes the icons, chooses
 * whether the value row shows, and rebuilds the tooltip. The constructor calls Update once, and
 * callers can call it again with a new item. A transparent overlay covering the whole cell carries
 * the tooltip.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Fentato.MonoGameUI.LayoutStrategies;
using Microsoft.Xna.Framework;

namespace Fentato.Dwergheim.UI {
    internal class PreferenceCell : Layout {
        internal PreferenceCell(Rectangle frame, PreferenceItemDisplay item, string preferenceIconName, TexturePackerLoader.SpriteSheet uiTextureAtlas, ControlTip infoTip) : base(frame) {
            // Alpha 0 keeps this overlay invisible. It is added after everything else, so it is
            // the last child.
            feedback = new Control(new Rectangle(0, 0, frame.Width, frame.Height)) { BackgroundColor = Color.White, Alpha = 0 };
            feedback.Tip = infoTip;

            // The width fits every icon, 5 * (14 + 1) = 75 px, and y = 1 centres the 14 px row in
            // the 16 px cell height.
            preferenceValue = new Control(new Rectangle(0, 1, PreferenceIconCount * (PreferenceIconSize + 1), PreferenceIconSize), new LinearLayoutStrategy(Orientation.Horizontal, PreferenceIconSpacing, Direction.Forward)) {
                InteractionEnabled = false,
                BackgroundColor = Color.Transparent
            };
            var icon = new ImageControl(IconSize) {
                InteractionEnabled = false,
                Texture = uiTextureAtlas.Sprite(Things.IconFor(item.Id))
            };
            var label = new Label(Words.PluralOf(item.Id), InformationFont);
            increase = ChangePanel.IncreaseChangePanel(uiTextureAtlas, infoTip);
            decrease = ChangePanel.DecreaseChangePanel(uiTextureAtlas, infoTip);
            // The change panels only display state; the cell's tooltip comes from the feedback
            // overlay.
            increase.InteractionEnabled = false;
            decrease.InteractionEnabled = false;
            var hLayout = new LinearLayout(new Rectangle(0, 0, frame.Width, frame.Height), Orientation.Horizontal, Spacing, Direction.Backward);

            for (var i = 0; i < PreferenceIconCount; ++i) {
                preferenceIcons[i] = new ImageControl(new Rectangle(0,0,PreferenceIconSize,PreferenceIconSize), ContentAlignment.MiddleCenter) {
                    Texture = uiTextureAtlas.Sprite(preferenceIconName),
                    InteractionEnabled = false
                };
            }
            preferenceValue.AddChildren(preferenceIcons);

            hLayout.AddChild(preferenceValue);
            hLayout.AddChild(icon);
            hLayout.AddChild(label);
            label.CenterYInParent();
            // These frames are set after preferenceValue joins hLayout, so the value row's current
            // frame is used. The decrease panel ends 2 px left of that row's centre, and the
            // increase panel starts 2 px right of it.
            decrease.Frame = new Rectangle(
                preferenceValue.Frame.Center.X - decrease.Frame.Width - 2,
                preferenceValue.Frame.Y,
                decrease.Frame.Width, decrease.Frame.Height);
            increase.Frame = new Rectangle(
                decrease.Frame.Right + 2,
                decrease.Frame.Y,
                increase.Frame.Width, increase.Frame.Height);
            AddChild(hLayout);
            AddChild(increase);
            AddChild(decrease);

            Update(item);
            AddChild(feedback);
        }

        internal const int Height = PreferenceIconSize + 2;

        internal const int PreferenceIconCount = 5;
        internal const int PreferenceIconSpacing = 1;
        internal const int PreferenceIconSize = 14;
        internal const int IconSize = 16;
        internal const int Spacing = 3;

        internal void Update(PreferenceItemDisplay item) {
            increase.Update(item.Increase, item.IncreaseReason);
            decrease.Update(item.Decrease, item.DecreaseReason);

            for (var i = 0; i < PreferenceIconCount; ++i) {
                // Shows the first Value icons: a value of 3 shows icons 0 to 2, values of 5 or
                // more show all of them, and 0 or less shows none.
                preferenceIcons[i].Visible = (i < item.Value);
            }
            // The value icons are hidden whenever either change is nonzero.
            preferenceValue.Visible = (item.Increase == 0 && item.Decrease == 0);

            var increaseReason = increase.ToString();
            var decreaseReason = decrease.ToString();

            // Each non-blank reason is added after a space. With a blank decrease reason, the tip
            // is the description, a space and the increase text.
            var mods = (string.IsNullOrWhiteSpace(increaseReason) ? "" : " " + increaseReason)
                + (string.IsNullOrWhiteSpace(decreaseReason) ? "" : " " + decreaseReason);

            feedback.TipMessage = item.Description + mods;
        }

        private readonly Control preferenceValue;
        private readonly Panel[] preferenceIcons = new Panel[PreferenceIconCount];
        private readonly ChangePanel increase;
        private readonly ChangePanel decrease;
        private readonly Control feedback;
    }
}
