/*
 * Builds one horizontal row of an inventory list for a single item. The constructor splits the row
 * width into column containers using the given portions. It then places the item's icon, its flag
 * icons and seven text values into columns 0 to 8, in that order, centring each one vertically.
 * Finally it adds all the columns as the row's children. Column widths use the same spacing
 * constant and formula as InventoryTab's headings, and the tab passes its own portions array to
 * every cell.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;

namespace Fentato.Dwergheim.UI
{
    internal class InventoryCell : LinearLayout
    {
        internal const int Height = 32;
        private const int IconSize = 16;
        protected List<Layout> columns;

        internal InventoryCell(Rectangle frame, float[] columnWidthPortions, ItemDisplay item, ControlTip controlTip, Texture2D tileset, TexturePackerLoader.SpriteSheet uiTextureAtlas) : base(frame, Orientation.Horizontal, InventoryTab.ColumnSpacing)
        {
            columns = new List<Layout>(columnWidthPortions.Length);
            // The spacing between columns is removed before the width is shared out. For a
            // 400-pixel row with nine portions, 400 - 8 * 2 = 384 pixels, so a 0.25 portion gives
            // a 96-pixel column. Widths are truncated to whole pixels, so the columns can total
            // slightly less than the row.
            var totalSpaceForColumns = frame.Width - (columnWidthPortions.Length - 1) * InventoryTab.ColumnSpacing;
            for (var i = 0; i < columnWidthPortions.Length; i++)
            {
                var columnWidthPortion = columnWidthPortions[i];
                var column = new Layout((int)(columnWidthPortion * totalSpaceForColumns), Height);
                columns.Add(column);
            }

            Rectangle iconFrame = new Rectangle(4, 8, IconSize, IconSize);
                // The colour is read from the material table even for Material.None; only the tip
                // text leaves out the material name in that case.
                var materialSpriteColour = Material.Materials[(int)item.Material].Color;
                var iconItemName = item.Material == Material.None ? Words.NameOf(item.Id) : Material.Materials[(int)item.Material].Name + " " + Words.NameOf(item.Id);
                ItemIcon icon = new ItemIcon(iconFrame, item.Tile, materialSpriteColour, tileset)
                {
                    Tip = controlTip,
                    TipMessage = iconItemName
                };
                // Columns 0 through 8 are indexed here and below, so the portions array needs at
                // least nine entries or an ArgumentOutOfRangeException is thrown.
                columns[0].AddChild(icon);
                icon.CenterYInParent();

                var iconFlags = new ItemFlagIcons(new Rectangle(0, 0, IconSize, IconSize), item.Flags, controlTip, uiTextureAtlas);
                columns[1].AddChild(iconFlags);
                iconFlags.CenterYInParent();

                var quality = new Label(item.Quality.ToString(), Layout.InformationFont);
                columns[2].AddChild(quality);
                quality.CenterYInParent();

                var condition = new Label(item.ConditionPercent + "%", Layout.InformationFont);
                columns[3].AddChild(condition);
                condition.CenterYInParent();

                // Negative attack, defence and speed values show as a dash, while range also shows
                // a dash for zero.
                var attack = new Label(item.Attack < 0 ? "-" : item.Attack.ToString(), Layout.InformationFont);
                columns[4].AddChild(attack);
                attack.CenterYInParent();

                var defence = new Label(item.Defence < 0 ? "-" : item.Defence.ToString(), Layout.InformationFont);
                columns[5].AddChild(defence);
                defence.CenterYInParent();

                var speed = new Label(item.Speed < 0 ? "-" : item.Speed.ToString(), Layout.InformationFont);
                columns[6].AddChild(speed);
                speed.CenterYInParent();

                var range = new Label(item.Range <= 0 ? "-" : item.Range.ToString(), Layout.InformationFont);
                columns[7].AddChild(range);
                range.CenterYInParent();

                // N1 gives one decimal place with the current culture's group separator, so in an
                // en-US culture 1234.5 becomes "1,234.5kg".
                var weight = new Label(item.WeightInKgs.ToString("N1") + "kg", Layout.InformationFont);
                columns[8].AddChild(weight);
                weight.CenterYInParent();

                AddChildren(columns);
        }
    }
}
