/*
 * Pops up a row of tool buttons above a row of context buttons near a screen point, kept inside
 * the screen. Each Show discards the previous buttons, builds new ones from the ContextDisplay,
 * lays them out and then positions the panel. Choosing a tool hides the panel and hands the tool
 * to the UI handler, while a context button runs its own action with that handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using TexturePackerLoader;

namespace Fentato.Dwergheim.UI
{
	public class ContextPanel : LinearLayout
	{
		const int ButtonWidth = 52;
		const int ButtonHeight = 32;

		readonly ControlTip toolTip;
		readonly Point screenSize;
		readonly UIEventHandling uiHandler;
		readonly SpriteSheet uiTextureAtlas;

		readonly LinearLayout toolsLayout;
		readonly LinearLayout buttonsLayout;

		readonly List<Button> toolButtons;
		readonly List<Button> contextButtons;

		public ContextPanel(ControlTip toolTip,
		                    Point screenSize,
		                    UIEventHandling uiHandler,
		                    SpriteSheet uiTextureAtlas)
			: base(Rectangle.Empty, Orientation.Vertical)
		{
			this.toolTip = toolTip;
			this.screenSize = screenSize;
			this.uiHandler = uiHandler;
			this.uiTextureAtlas = uiTextureAtlas;

			toolsLayout = new LinearLayout(Rectangle.Empty, Orientation.Horizontal);
			buttonsLayout = new LinearLayout(Rectangle.Empty, Orientation.Horizontal);
			toolButtons = new List<Button>();
			contextButtons = new List<Button>();

			AddChild(toolsLayout);
			AddChild(buttonsLayout);

			// Starts hidden until Show is called.
			Hide();
		}

		public void Show(Point position, ContextDisplay display)
		{
			RemoveAllButtons();

			// Add the appropriate buttons for this context.
			toolButtons.AddRange(display.Tools.Select(CreateToolButton));
			toolsLayout.AddChildren(toolButtons);

			contextButtons.AddRange(display.Buttons.Select(CreateContextButton));
			buttonsLayout.AddChildren(contextButtons);

			// Layout has to run first, because UpdatePosition clamps using Frame's width and
			// height, and those depend on the new buttons.
			DoLayout();

			// Position the panel accordingly and show.
			UpdatePosition(position);
			Visible = true;
		}

		public void UpdatePosition(Point position)
		{
			// Example with an 800x600 screen and a 200x70 panel at (750, 50): x clamps to 600, and
			// y = 50 - 70 = -20 clamps to 0, so the panel moves down to the top edge instead of
			// leaving the screen.
			int x = MathHelper.Clamp(position.X, 0, screenSize.X - Frame.Width);
			int y = position.Y - Frame.Height; // Assume we're opening upwards.
			y = MathHelper.Clamp(y, 0, screenSize.Y - Frame.Height);
			Frame = new Rectangle(x, y, Frame.Width, Frame.Height);
		}

		public void Hide()
		{
			Visible = false;
		}

		void SelectTool(UserToolId toolId)
		{
			Hide();
			uiHandler.SelectTool(toolId);
		}

		void RemoveAllButtons()
		{
			// Buttons are detached from their layouts as well as dropped from the lists, so a new
			// Show does not pile onto old buttons.
			foreach (var button in toolButtons)
				button.RemoveFromParent();
			toolButtons.Clear();

			foreach (var button in contextButtons)
				button.RemoveFromParent();
			contextButtons.Clear();
		}

		Button CreateToolButton(UserToolId toolId)
		{
			// The sprite name follows the enum member's name; the tooltip comes from
			// ToolsShared.Names indexed by the tool's integer value.
			string image = "IconTool" + toolId.ToString();
			var button = new Button(new Rectangle(0, 0, ButtonWidth, ButtonHeight),
			                        _ => SelectTool(toolId))
			{
				Tag = (int)toolId
			};
			string tip = ToolsShared.Names[(int)toolId];

			InitialiseButton(button, image, tip);

			return button;
		}

		Button CreateContextButton(ContextButton context)
		{
			var button = new Button(new Rectangle(0, 0, ButtonWidth, ButtonHeight),
			                       _ => context.Action(uiHandler));
			
			InitialiseButton(button, Things.IconFor(context.Id), context.ToolTipMessage);

			return button;
		}

		void InitialiseButton(Button button, string foregroundImage, string tipMessage)
		{
			button.SetForeground(uiTextureAtlas.Sprite(foregroundImage));
			button.SetDefaultBackgrounds(uiTextureAtlas);
			button.Tip = toolTip;
			button.TipMessage = tipMessage;
		}
	}
}
