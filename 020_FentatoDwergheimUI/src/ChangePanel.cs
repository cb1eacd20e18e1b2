/*
 * Pairs a small or large delta icon with an icon for the thing causing the change, and uses that
 * thing's name as the tooltip. The two factories differ only in icon names and in the direction
 * handed to LinearLayout. Update sets both parts from one delta and reason.
 */
using Fentato.Dwergheim.Models;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using TexturePackerLoader;

namespace Fentato.Dwergheim.UI
{
	/// <summary>
	/// Shows a signed delta value and the thing responsible for the change.
	/// </summary>
	sealed class ChangePanel : LinearLayout
	{
		const int IconSize = 16;
		internal const int DeltaIconWidth = 11;
		const int Spacing = 1;
		/// <summary>
		/// 11 + 1 + 16 = 28 pixels: delta icon, gap, reason icon.
		/// </summary>
		const int Width = DeltaIconWidth + Spacing + IconSize;

		readonly string smallIcon;
		readonly string largeIcon;
		readonly SpriteSheet uiTextureAtlas;
		readonly Panel deltaPanel;
		readonly ImageControl reasonPanel;

		internal static ChangePanel IncreaseChangePanel(SpriteSheet uiTextureAtlas, ControlTip infoTip)
		{
			return new ChangePanel("IconIncreaseSmall", "IconIncreaseLarge", Direction.Right, infoTip, uiTextureAtlas);
		}

		internal static ChangePanel DecreaseChangePanel(SpriteSheet uiTextureAtlas, ControlTip infoTip)
		{
			return new ChangePanel("IconDecreaseSmall", "IconDecreaseLarge", Direction.Left, infoTip, uiTextureAtlas);
		}

		ChangePanel(string smallIcon, string largeIcon, Direction direction, ControlTip infoTip, SpriteSheet uiTextureAtlas)
			: base(new Rectangle(0, 0, Width, IconSize), Orientation.Horizontal, Spacing, direction)
		{
			this.smallIcon = smallIcon;
			this.largeIcon = largeIcon;
			this.uiTextureAtlas = uiTextureAtlas;

			deltaPanel = new Panel(DeltaIconWidth, IconSize);
			reasonPanel = new ImageControl(IconSize)
			{
				Tip = infoTip
			};

			AddChild(deltaPanel);
			AddChild(reasonPanel);
		}

		internal void Update(int delta, ThingId reason)
		{
			UpdateDelta(delta);
			UpdateReason(delta, reason);
		}

		void UpdateDelta(int delta)
		{
			// Only 1 and 2 have icons; 0, negatives and anything above 2 hide the delta part.
			switch (delta)
			{
				case 1:
					deltaPanel.Visible = true;
					deltaPanel.Texture = uiTextureAtlas.Sprite(smallIcon);
					break;
				case 2:
					deltaPanel.Visible = true;
					deltaPanel.Texture = uiTextureAtlas.Sprite(largeIcon);
					break;
				default:
					deltaPanel.Visible = false;
					break;
			}
		}

		void UpdateReason(int delta, ThingId reason)
		{
			// Keyed on sign rather than on the exact value, so a delta of 3 shows the reason with
			// no delta icon.
			if (delta > 0)
			{
				reasonPanel.Visible = true;
				reasonPanel.Texture = uiTextureAtlas.Sprite(Things.IconFor(reason));
				reasonPanel.TipMessage = Words.NameOf(reason);
			}
			else
			{
				reasonPanel.Visible = false;
				// Clearing the message makes ToString fall back to a single space.
				reasonPanel.TipMessage = null;
			}
		}

		public override string ToString()
		{
			if (!string.IsNullOrEmpty(reasonPanel?.TipMessage))
				return reasonPanel.TipMessage;
			return " ";
		}
	}
}
