/*
 * Shows one knowledge item as a horizontal row with a value bar on the left and a strip of thirty
 * small insight icons on the right. The constructor builds the bar, then the insight strip, and
 * adds both in that order. Update later refreshes both from a new display object. The thirty
 * insight controls are created once and reused; refreshing only swaps their textures and tip text.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;

namespace Fentato.Dwergheim.UI
{
	class KnowledgeCell : LinearLayout
	{
		internal const int Height = 16;
		const int InsightWidth = 5;
		internal const int InsightsWidth = 179;

		readonly TexturePackerLoader.SpriteSheet uiTextureAtlas;

		readonly LegendBar bar;
		readonly Control[] insights;

		internal KnowledgeCell(Rectangle frame, KnowledgeItemDisplay knowing, TexturePackerLoader.SpriteSheet uiTextureAtlas, ControlTip infoTip) : base(frame, Orientation.Horizontal, 2)
		{
			this.uiTextureAtlas = uiTextureAtlas;
			bar = new LegendBar(Point.Zero, Things.IconFor(knowing.Id), Words.NameOf(knowing.Id), uiTextureAtlas, infoTip);
			// Sized before SetupInsights runs, because SetupInsights and UpdateInsights index into
			// all thirty slots.
			insights = new Control[30];
			Layout barLayout = SetupBar(knowing);
			LinearLayout insightsLayout = SetupInsights(frame, knowing, infoTip);

			AddChild(barLayout);
			AddChild(insightsLayout);
		}

		internal void Update(KnowledgeItemDisplay knowing)
		{
			bar.Update(knowing.Value);
			UpdateInsights(knowing.Insights);
		}

		private Layout SetupBar(KnowledgeItemDisplay knowing)
		{
			// The bar column takes whatever width the insight strip leaves; for example, a 400-px
			// cell gives 221.
			Layout barLayout = new Layout(Frame.Width - InsightsWidth, Height);
			bar.RemoveDecrease();
			bar.Update(knowing.Value);

			barLayout.AddChild(bar);
			bar.AlignRightInParent();

			return barLayout;
		}

		private LinearLayout SetupInsights(Rectangle frame, KnowledgeItemDisplay knowing, ControlTip infoTip)
		{
			// 30 slots of 5 px plus 29 gaps of 1 px add up to 150 + 29 = 179, which is exactly
			// InsightsWidth.
			LinearLayout insightsLayout = new LinearLayout(new Rectangle(frame.Width - InsightsWidth, 0, InsightsWidth, Height), Orientation.Horizontal, 1);
			for (int i = 0; i < 30; i++)
			{
				insights[i] = new Control(InsightWidth, Height)
				{
					Tip = infoTip,
				};
			}

			UpdateInsights(knowing.Insights);
			insightsLayout.AddChildren(insights);
			return insightsLayout;
		}

		private void UpdateInsights(ThingId[] insightIds)
		{
			for (int i = 0; i < 30; i++)
			{
				// Reads insightIds[0] through insightIds[29], so an array shorter than thirty
				// throws here.
				insights[i].Texture = uiTextureAtlas.Sprite(Things.IconFor(insightIds[i]));
				insights[i].TipMessage = Words.NameOf(insightIds[i]);
			}
		}
	}
}
