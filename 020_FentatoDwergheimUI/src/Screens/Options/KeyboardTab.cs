/*
 * Builds the keyboard-binding tab: a heading row (Command, Primary Key, Secondary Key) above a
 * vertical scroll panel holding one KeyboardCommandCell per KeyboardCommand value. AddFields
 * computes the shared cellFrame and creates the scroll panel before it calls UpdateKeyCommandList.
 * That method needs both and can be called again later to rebuild every cell from the current
 * mapping.
 */
using System;
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using TexturePackerLoader;

namespace Fentato.Dwergheim.UI.Screens.Options
{
    class KeyboardTab : OptionsTab
    {
        /// <summary>
        /// Internal rather than private, so other types in the assembly can read these spacings.
        /// </summary>
        internal const int PanelSpacing = 8;
        internal const int ItemSpacing = 4;
        const int ButtonHeight = 44;
        const int HeadingHeight = 26;
        const int KeyHeadingsWidth = 524;
        const int Spacing = 8;

        readonly KeyboardMapping keyboardMapper;
        readonly SpriteSheet uiTextureAtlas;

        /// <summary>
        /// Computed once in AddFields and reused as the frame of every command cell, so the heading
        /// and the cells line up.
        /// </summary>
        Rectangle cellFrame;
        ScrollPanel scrollPanel;

        internal KeyboardTab(Rectangle frame, KeyboardMapping keyboardMapper, SpriteSheet uiTextureAtlas)
            : base(frame, uiTextureAtlas)
        {
            this.keyboardMapper = keyboardMapper;
            this.uiTextureAtlas = uiTextureAtlas;

            AddFields(frame.Size);
        }

        /// <summary>
        /// Builds a fresh cell for each enum value returned by Enum.GetValues, which lists them in
        /// order of their underlying values, and skips obsolete commands. The whole list then
        /// replaces the scroll content, so any earlier cells are discarded rather than updated.
        /// </summary>
        internal void UpdateKeyCommandList()
        {           
            var cells = new List<Layout>();

            foreach (KeyboardCommand command in Enum.GetValues(typeof(KeyboardCommand)))
            {
                if (command.IsObsolete())
                    continue;
                
                var cellLayout = new KeyboardCommandCell(cellFrame, keyboardMapper, command, uiTextureAtlas);
                cells.Add(cellLayout);
            }

            scrollPanel.ReplaceContent(cells);
        }

        void AddFields(Point size)
        {
            // Insets 5 pixels on the left, right and bottom; a 800 by 600 tab gives (5, 0, 790,
            // 595).
            var keyListFrame = new Rectangle(5, 0, size.X - 10, size.Y - 5);
            var tabLayout = new LinearLayout(keyListFrame, Orientation.Vertical, PanelSpacing);
            // Leaves Spacing at the left and takes 4 × Spacing off the width; from 790 this gives
            // x = 8 and width 758.
            cellFrame = new Rectangle(Spacing, 0, keyListFrame.Width - 2 * Spacing - 2 * Spacing, ButtonHeight);

            // Indents the headings by ItemSpacing on each side; with the numbers above this gives
            // x = 12 and width 750.
            var cellHeadingFrame = new Rectangle(cellFrame.X + ItemSpacing, 0,
                cellFrame.Width - 2 * ItemSpacing, HeadingHeight);
            var cellHeadingLayout = new FormLayout(cellHeadingFrame);
            var commandHeader = new Label(new Rectangle(0, 0, cellHeadingFrame.Width / 2, cellHeadingFrame.Height),
                text: "Command", font: Layout.TitleFont);
            var keyHeadingsLayout = new Layout(new Rectangle(0, 0, KeyHeadingsWidth, cellHeadingFrame.Height));
            // The two 262-wide key columns together fill KeyHeadingsWidth (524).
            var primaryHeader = new Label(new Rectangle(0, 0, 262, cellHeadingFrame.Height),
                text: "Primary Key", font: Layout.TitleFont);
            var secondaryHeader = new Label(new Rectangle(262, 0, 262, cellHeadingFrame.Height),
                text: "Secondary Key", font: Layout.TitleFont);

            keyHeadingsLayout.AddChild(primaryHeader);
            keyHeadingsLayout.AddChild(secondaryHeader);
            primaryHeader.CenterYInParent();
            secondaryHeader.CenterYInParent();
            
            cellHeadingLayout.AddChild(commandHeader);
            cellHeadingLayout.AddChild(keyHeadingsLayout);
            commandHeader.CenterYInParent();

            // Subtracts the heading height and both spacings so the heading and list fit the tab:
            // 595 − 26 − 8 − 4 = 557.
            var contentFrame = new Rectangle(0, 0, keyListFrame.Width,
                keyListFrame.Height - cellHeadingFrame.Height - PanelSpacing - ItemSpacing);
            scrollPanel = new ScrollPanel(contentFrame, Orientation.Vertical, ItemSpacing,
                true, false, true);
            scrollPanel.Content.BackgroundColor = new Color(0xFF849FA8);
            
            // Runs only after scrollPanel and cellFrame are set, since it uses both.
            UpdateKeyCommandList();

            tabLayout.AddChild(cellHeadingLayout);
            tabLayout.AddChild(scrollPanel);

            AddChild(tabLayout);
            tabLayout.CenterXInParent();
        }
    }
}
