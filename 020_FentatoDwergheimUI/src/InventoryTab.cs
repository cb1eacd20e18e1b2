/*
 * Shows an inventory as a row of column headings above a vertically scrolling list of item rows.
 * The constructor sizes each heading from its width portion, registers it for scripting under a
 * name built from its text, and places the scroll panel directly below the headings.
 * ReplaceContent later rebuilds the list: it creates one InventoryCell per item through the
 * overridable CreateCell and hands the whole set to the scroll panel in place of the previous
 * rows. The stored portions array is what keeps each cell's columns matched to the headings.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using TexturePackerLoader;

namespace Fentato.Dwergheim.UI
{
    public class InventoryTab : Panel
    {
        private const int HeadingTopSpacing = 6;
        internal const int ColumnSpacing = 2;
        private const int ItemSpacing = 2;
        private readonly SpriteSheet uiTextureAtlas;
        private readonly Texture2D tileset;
        private readonly ControlTip controlTip;
        private readonly ScrollPanel scrollPanel;

        private float[] headingWidthPortions;

        internal InventoryTab(Rectangle frame, ControlTip controlTip, SpriteSheet uiTextureAtlas, Texture2D tileset, string[] headings, float[] headingWidthPortions, LayoutRegistering register) : base(frame)
        {
            this.uiTextureAtlas = uiTextureAtlas;
            this.tileset = tileset;
            this.controlTip = controlTip;
            this.headingWidthPortions = headingWidthPortions;
            
            BackgroundColor = Color.Transparent;

            var examinationWidth = frame.Width - 16;
            // This is the same width formula InventoryCell uses. Headings and cells therefore get
            // equal column widths, because the scroll panel is given the tab's full width.
            var totalSpaceForColumns = frame.Width - (headings.Length - 1) * ColumnSpacing;

            var layout = new LinearLayout(Orientation.Horizontal, ColumnSpacing);

            for (var i = 0; i < headings.Length; i++)
            {
                // headingWidthPortions must have at least as many entries as headings has.
                var columnWidthPortion = headingWidthPortions[i];
                var widthInPixels = columnWidthPortion * totalSpaceForColumns;
                var heading = new Label(headings[i], Layout.InformationFont);
                heading.Frame = new Rectangle(0, 0, (int) widthInPixels, heading.Frame.Height);
                layout.AddChild(heading);
                // Spaces are stripped from the heading text, so a heading "Attack Speed" is
                // registered as "InventoryAttackSpeedLabel".
                var constantName = "Inventory" + headings[i].Replace(" ", "") + "Label";
                register.RegisterScriptLayout(constantName, heading);
            }

            layout.Frame = new Rectangle(0, HeadingTopSpacing, examinationWidth, layout.Frame.Height);

            // The list starts just below the heading row and takes the rest of the tab's height.
            // If the headings end at y 20, the list starts at 22, leaving 278 pixels in a
            // 300-pixel tab.
            var contentTop = layout.Frame.Bottom + ColumnSpacing;
            var contentFrame = new Rectangle(0, contentTop, frame.Width, frame.Height - contentTop);
            scrollPanel = new ScrollPanel(contentFrame, Orientation.Vertical, ItemSpacing, true, false, true);
            scrollPanel.Content.BackgroundColor = new Color(168, 159, 132);

            AddChild(layout);
            AddChild(scrollPanel);
        }

        internal void ReplaceContent(ThingId agentId, IEnumerable<ItemDisplay> inventoryItems, JobCommandHandling controller)
        {
            var cells = new List<InventoryCell>();
            var width = scrollPanel.Frame.Width;
            var itemIndex = 0;
            // An empty sequence yields an empty list, which still replaces the old rows. The index
            // counts items in enumeration order and is passed on only for overrides of CreateCell.
            foreach (var item in inventoryItems)
            {
                Rectangle frame = new Rectangle(0, 0, width, InventoryCell.Height);

                InventoryCell cell = CreateCell(frame, item, itemIndex, controlTip, agentId, controller, tileset, uiTextureAtlas);
                cells.Add(cell);

                itemIndex++;
            }

            scrollPanel.ReplaceContent(cells);
        }

        /// <summary>
        /// This is a hook for subclasses. The base version uses only the frame, the item and the
        /// shared tip and textures, and ignores the index, agent and controller.
        /// </summary>
        internal virtual InventoryCell CreateCell(Rectangle frame, ItemDisplay item, int itemIndex, ControlTip controlTip, ThingId agentId, JobCommandHandling controller, Texture2D tileset, TexturePackerLoader.SpriteSheet uiTextureAtlas)
        {
            return new InventoryCell(frame, headingWidthPortions, item, controlTip, tileset, uiTextureAtlas);
        }
    }
}
