/*
 * Builds one non-interactive row for a mood modifier. The row holds an indented icon and the
 * description, followed by the whole-number amount coloured by its sign. The icon-and-name row and
 * the amount label are added as separate children of the form layout.
 */
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI.Layouts;
using Fentato.MonoGameUI;
using Microsoft.Xna.Framework;

namespace Fentato.Dwergheim.UI {
    internal class MoodModifierCell : FormLayout {
        internal MoodModifierCell(MoodModifierDisplay item, int width, TexturePackerLoader.SpriteSheet uiTextureAtlas) : base(new Rectangle(0, 0, width, Height)) {
            var hLayout = new LinearLayout(new Rectangle(0, 0, 1, Height), Orientation.Horizontal, Spacing);
            hLayout.AddChild(new Layout(Indent));
            var iconPadding = new ImageControl(IconSize) {
                Texture = uiTextureAtlas.Sprite(Things.IconFor(item.CauseId))
            };
            hLayout.AddChild(iconPadding);
            var nameLabel = new Label(item.Description, InformationFont);
            hLayout.AddChild(nameLabel);

            var sign = "";
            Color color;
            // A negative amount whose IntValue is 0 is shown as "-0", so the cell still reads as a
            // loss; other negative values already carry their own minus sign.
            if (item.Amount < MathExtensions.FixedPoint.Zero) {
                sign = item.Amount.IntValue == 0 ? "-0" : item.Amount.IntValue.ToString();
                color = new Color(0xFF050FDB); // RGB = 219, 15, 5
            } else if (item.Amount > MathExtensions.FixedPoint.Zero) {
                sign = $"+{item.Amount.IntValue}";
                color = new Color(0xFF3C802B); // RGB = 43, 128, 60
            } else {
                sign = "-";
                color = Color.Black;
            }
            var amount = new Label(sign, InformationFont) {
                TextColor = color,
                ShadowColor = Color.Black,
                ShadowOffset = new Point(1, 1),
            };
            AddChild(hLayout);
            AddChild(amount);

            InteractionEnabled = false;
        }

        internal const int Indent = 4;

        private const int Spacing = 2;
        private const int IconSize = 16;
        /// <summary>
        /// The 16 px icon plus 4 px above and below gives 16 + 8 = 24 px.
        /// </summary>
        private const int Height = IconSize + 2 * 4;
    }
}
