/*
 * Health tab with a centred title, a semi-transparent injury template image on the left and a
 * health bar at the right edge, both placed just below the title; Update feeds the health value
 * into the bar.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using TexturePackerLoader;

namespace Fentato.Dwergheim.UI
{
    public class LegendHealth : LegendTab
    {
        private const int Margin = 8;
        private const int TitleSpacing = 4;

        private static readonly Point InjuryIndicatorSize = new Point(176, 163);

        private LegendBar healthBar;
        private ImageControl injuryIndicator;

        internal LegendHealth(Rectangle frame, SpriteSheet uiTextureAtlas, ControlTip infoTip, LayoutRegistering register)
            : base(frame, uiTextureAtlas)
        {
            string title = "Health";
            int titleHeight = (int)Layout.TitleFont.MeasureString(title).Y + TitleSpacing;
            var titleLabel = new Label(new Rectangle(0, TitleSpacing, frame.Width, titleHeight - TitleSpacing),
                title, Layout.TitleFont);
            titleLabel.SizeToFit();

            // Fixed 176×163 image whose top-left sits Margin in from the left and below the title,
            // the same top the health bar uses.
            this.injuryIndicator = new ImageControl(
                new Rectangle(new Point(Margin, Margin + titleHeight + TitleSpacing), InjuryIndicatorSize),
                ContentAlignment.MiddleRight)
            {
                Texture = uiTextureAtlas.Sprite("TemplateInjuryIndicators"),
                Fit = ContentFit.Fit,
                Alpha = 0.54f
            };

            string healthBarImagePath = Things.IconFor(ThingId.Health);
            this.healthBar = new LegendBar(Point.Zero, healthBarImagePath, Words.NameOf(ThingId.Health), uiTextureAtlas, infoTip);
            // The bar is first created at the origin to learn its size, then moved so that its
            // right edge sits Margin from the tab's right edge: width 400 and bar width 200 give x
            // = 192.
            healthBar.Frame = new Rectangle(frame.Width - healthBar.Frame.Width - Margin, Margin + titleHeight + TitleSpacing, healthBar.Frame.Width, healthBar.Frame.Height);

            AddChild(titleLabel);
            AddChild(injuryIndicator);
            AddChild(healthBar);

            titleLabel.CenterXInParent();

            // Registered for scripts under its icon path, the same key the bar's icon comes from.
            register.RegisterScriptLayout(healthBarImagePath, healthBar);
        }

        internal void Update(HealthDisplay health)
        {
            healthBar.Update(health.Health);
        }
    }
}
