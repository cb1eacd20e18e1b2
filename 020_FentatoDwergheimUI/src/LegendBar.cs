/*
 * Draws a horizontal stat bar: an optional title, an icon, a decrease indicator, a fixed 100-px
 * value bar, and an increase indicator. The value bar is a blue fill panel under a nine-patch
 * outline in a shared container. Update sets the fill width from the value's portion and passes
 * increase and decrease amounts with their reasons to the change panels. Subclasses can reach the
 * outline and container.
 */
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;

namespace Fentato.Dwergheim.UI
{
	internal class LegendBar : LinearLayout
	{
		internal const int Height = 16;
		internal const int Spacing = 2;
		internal const int IconSize = Height;
		internal const int ValueBarWidth = 100;

		readonly TexturePackerLoader.SpriteSheet uiTextureAtlas;

		readonly Label title;
		readonly ImageControl icon;
		readonly ChangePanel decrease;
		readonly Panel bar;
		protected readonly Control BarOutline;
		readonly ChangePanel increase;
		protected readonly Layout BarContainer;

		internal LegendBar(Point location, string iconName, TexturePackerLoader.SpriteSheet uiTextureAtlas, ControlTip infoTip)
			: this(location, iconName, "", uiTextureAtlas, infoTip) { }

		internal LegendBar(Point location, string iconName, string name, TexturePackerLoader.SpriteSheet uiTextureAtlas, ControlTip infoTip)
			: base(new Rectangle(location, new Point(0, Height)), Orientation.Horizontal, Spacing)
		{
			this.uiTextureAtlas = uiTextureAtlas;
			title = new Label(name, InformationFont);
			icon = new ImageControl(IconSize);
			SetIconTexture(iconName);
			decrease = ChangePanel.DecreaseChangePanel(uiTextureAtlas, infoTip);
			BarContainer = new Layout(ValueBarWidth, Height);
			bar = new Panel(ValueBarWidth, Height)
			{
				BackgroundColor = new Color(73, 108, 223),
			};
			BarOutline = new Control(ValueBarWidth, Height)
			{
				Texture = uiTextureAtlas.NinePatch("BarOutline"),
			};
			// The outline is added after the fill so it sits above it in child order.
			BarContainer.AddChild(bar);
			BarContainer.AddChild(BarOutline);
			increase = ChangePanel.IncreaseChangePanel(uiTextureAtlas, infoTip);

			icon.Tip = infoTip;
			BarOutline.Tip = infoTip;

			AddChild(title);
			AddChild(icon);
			AddChild(decrease);
			AddChild(BarContainer);
			AddChild(increase);

			// Children have differing heights, so each is centred vertically on the 16-px row.
			foreach (var child in Children)
				child.CenterYInParent();
		}

		internal void SetIcon(DescribedIcon description)
		{
			SetIconTexture(description.Icon);
			icon.TipMessage = description.Description;
		}

		/// <summary>
		/// The decrease panel is only detached; Update still passes values to it.
		/// </summary>
		internal void RemoveDecrease()
		{
			RemoveChild(decrease);
		}

		internal void Update(BarValues values)
		{
			// A portion of 0.375 gives (int)37.5 = 37 px of fill.
			int width = (int)(ValueBarWidth * values.Portion);
			bar.Frame = new Rectangle(bar.Frame.X, bar.Frame.Y, width, bar.Frame.Height);
			// Because the bar is 100 px wide, this pixel width also reads as a percentage.
			BarOutline.TipMessage = width.ToString();
			increase.Update(values.Increase, values.IncreaseReason);
			decrease.Update(values.Decrease, values.DecreaseReason);
		}

		private void SetIconTexture(string iconName)
		{
			var spriteFrame = uiTextureAtlas.Sprite(iconName);
			icon.Texture = spriteFrame;
			// Sprites wider or taller than 16 px are scaled down to fit, and smaller ones are
			// drawn centred at their own size.
			if (spriteFrame.SourceRectangle.Width > IconSize || spriteFrame.SourceRectangle.Height > IconSize)
				icon.Fit = ContentFit.ScaleDown;
			else
				icon.Fit = ContentFit.CenteredOriginal;
		}
	}
}
