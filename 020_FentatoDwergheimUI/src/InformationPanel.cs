/*
 * A tabbed panel with a world information tab and a tool information tab, drawn on an oblique
 * nine-patch. A world info update switches back to tab 0 only when the user's last choice was tab
 * 0, while a tool info update always shows tab 1. userSelectedTab holds the user's choice, set by
 * SelectTab or by clicking a tab button whose Tag gives the index. The static Width and Height
 * size the panel from the row count, font height and tab button height.
 */
using System;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TexturePackerLoader;

namespace Fentato.Dwergheim.UI
{
    public class InformationPanel : Panel
    {
        private const    int ItemCount  = 7;
        private const    int TabXIndent = 4;
        private const    int TabYIndent = 2;
        private readonly SpriteSheet       uiTextureAtlas;
        private readonly TabbedPanel       tabs;
        private readonly WorldInformationTab       world;
        private readonly ToolInformationTab        tools;
        /// <summary>
        /// Starts at 0, so world updates may pull the view back to tab 0 until the user picks the
        /// tool tab.
        /// </summary>
        private          int               userSelectedTab;

        public bool IsShowingWorldInfo => tabs.SelectedTabIndex == 0;

        public InformationPanel(Rectangle frame, SpriteSheet uiTextureAtlas, Texture2D tileSheet) : base(frame)
        {
            this.uiTextureAtlas = uiTextureAtlas;
            Texture = uiTextureAtlas.TiledObliqueNinePatch("LegendBackground", 14, 8);
            
            var tabFrame = new Rectangle(
                Indent,
                Indent,
                frame.Width - Indent * 2,
                frame.Height - Indent * 2);
            tabs = new TabbedPanel(tabFrame) {BackgroundColor = Color.Transparent};

            // Content sits inside the tab frame, inset 4 horizontally and 2 vertically, leaving
            // room below for the tab buttons' height.
            var contentFrame = new Rectangle(TabXIndent, TabYIndent, tabFrame.Width - TabXIndent * 2, tabFrame.Height - TabButtonHeight - TabYIndent * 2);

            GroupButton toolViewTabButton = CreateTabButton("IconToolView");
            world = new WorldInformationTab(contentFrame, tileSheet);
            GroupButton toolTabButton = CreateTabButton("IconTools");
            tools = new ToolInformationTab(contentFrame);
            tabs.Add(toolViewTabButton, world);
            tabs.Add(toolTabButton, tools);

            AddChild(tabs);
        }

        public void UpdateWorldInfo(Information newInfo)
        {
            world.Update(newInfo);
            if (tabs.SelectedTabIndex != 0 && userSelectedTab == 0)
            {
                tabs.SelectTab(0);
            }
        }

        public void UpdateToolInfo(ToolInformation newInfo)
        {
            tools.Update(newInfo);
            // Selecting tab 1 here leaves userSelectedTab unchanged, so a later world update still
            // returns to tab 0 if the user last chose it.
            if (tabs.SelectedTabIndex != 1)
            {
                tabs.SelectTab(1);
            }
        }
        
        public void SelectTab(int index)
        {
            userSelectedTab = index;
            tabs.SelectTab(index);
        }

        private GroupButton CreateTabButton(String icon)
        {
            var button = new GroupButton(new Rectangle(0, 0, TabButtonWidth, TabButtonHeight), null);
            button.SetForeground(uiTextureAtlas.Sprite(icon));
            button.SetBackground(uiTextureAtlas.NinePatch("ButtonTabBelowNormal"), uiTextureAtlas.NinePatch("ButtonTabBelowActive"), uiTextureAtlas.NinePatch("ButtonTabBelowSelected"));
            button.Action += OnTabSelected;

            return button;
        }

        private void OnTabSelected(object button)
        {
            var groupButton = button as GroupButton;
            // Treats the clicked button's Tag as the tab index stored in userSelectedTab.
            userSelectedTab = groupButton.Tag;
        }

        /// <summary>
        /// Declared before Height and Width, so the static initializers, which run in textual
        /// order, already see these values.
        /// </summary>
        private static int Indent   = 9;
        private static int Spacing  = 2;
        private static int FontHeight = 19;

        private static readonly int TabButtonWidth = SpriteSheet.SizeForTiled(56, 4, 12);
        private static readonly int TabButtonHeight = SpriteSheet.SizeForTiled(32, 4, 12);
        /// <summary>
        /// Height stacks two indents, the tab button height and seven rows of font height plus
        /// spacing (7 * 21 = 147), adjusted by SizeForObliqueTiled; Width is then about 1.414 times
        /// that height.
        /// </summary>
        public static readonly int Height = SpriteSheet.SizeForObliqueTiled(Indent + TabButtonHeight + (FontHeight + Spacing) * ItemCount + Indent, 14, 8);
        public static readonly int Width  = SpriteSheet.SizeForObliqueTiled((int) Math.Round(Height * 1.414), 14, 8);
    }
}
