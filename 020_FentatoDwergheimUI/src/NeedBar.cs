/*
 * Adds an urgent state to a legend bar: a hidden red panel behind the bar fades in and out
 * repeatedly while the need is urgent. Update first passes the values to the base bar, then starts
 * or stops that animation. While urgent it also sets the outline's tip text.
 */
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;

namespace Fentato.Dwergheim.UI {
    internal class NeedBar : LegendBar {
        internal NeedBar(Point location, string iconName, string name, TexturePackerLoader.SpriteSheet uiTextureAtlas, ControlTip infoTip) : base(location, iconName, name, uiTextureAtlas, infoTip) {
            var urgentBC = new Panel(100, 16) { BackgroundColor = Color.Red, Alpha = 0, Visible = false };
            urgentBackground = urgentBC;
            BarContainer.AddChild(urgentBC);
            // Sent to the back so the red flash sits behind the bar's other contents.
            BarContainer.SendChildToBack(urgentBC);
        }

        internal void Update(BarValues values, bool isUrgent) {
            base.Update(values);
            AnimateUrgent(isUrgent);
            if (isUrgent) {
                BarOutline.TipMessage = "Life Threatening";
            }
        }

        private void AnimateUrgent(bool isUrgent) {
            // The null check stops repeated urgent updates from stacking new animations. Only a
            // change between urgent and not urgent starts or cancels one.
            if (isUrgent && urgentAnimation == null) {
                urgentBackground.Visible = true;
                urgentBackground.Alpha = 0;
                urgentAnimation = urgentBackground.Animate().Over(0.6).Curving(MathExtensions.RCurve.CircInOut).
                    Opacity(Alpha, 0).
                    RepeatForever().Build();
                ParentWindow?.Add(urgentAnimation);
            } else if (!isUrgent && urgentAnimation != null) {
                ParentWindow?.CancelAnimation(urgentAnimation);
                // Hiding the panel and resetting its alpha after cancelling leaves it as the
                // constructor set it up.
                urgentBackground.Visible = false;
                urgentBackground.Alpha = 0;
                urgentAnimation = null;
            }
        }

        private readonly Panel urgentBackground;
        private Animation urgentAnimation;
    }
}
