/*
 * Shows one row per title in Information.Titles, each a title label followed by tiles cut from a
 * tile sheet and optional text. Update compares new Information with the last shown one and
 * rebuilds only rows whose item changed, emptying rows past the end of the new item list. A title
 * is dimmed to half alpha whenever its row is cleared and set back to full when content is added.
 * Items with several tiles group equal tile and colour pairs, showing a group of several as one
 * tile with an "xN" count.
 */
using System;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Fentato.Dwergheim.UI
{
    public class WorldInformationTab : LinearLayout
    {
        private const int Indent = 8;
        private const int Spacing = 2;

        /// <summary>
        /// Tiles are 32 pixels square on the sheet and drawn at 16, with 16 tiles in each sheet
        /// row.
        /// </summary>
        private const int SourceTileSize = 32;
        private const int DestinationTileSize = 16;
        private const int TilesPerRow = 16;

        private readonly Texture2D tileSheet;
        /// <summary>
        /// The last shown Information; Update compares against it to skip unchanged rows.
        /// </summary>
        private Information info;

        /// <summary>
        /// Index i in both lists belongs to the i-th title and matches InformationItems[i] in
        /// Update.
        /// </summary>
        private System.Collections.Generic.List<LinearLayout> informationItemPanel;
        private System.Collections.Generic.List<Label> typeLabels;

        public WorldInformationTab(Rectangle frame, Texture2D tileSheet) : base(frame, Orientation.Vertical, Spacing)
        {
            this.tileSheet = tileSheet;

            // Starts as a new Information so that info is not null when UpdateTypePanel first
            // reads info.InformationItems.
            info = new Information();

            informationItemPanel = new System.Collections.Generic.List<LinearLayout>(Information.Titles.Length);
            typeLabels = new System.Collections.Generic.List<Label>(Information.Titles.Length);

            foreach (string title in Information.Titles)
            {
                LinearLayout rowLayout = new LinearLayout(Rectangle.Empty, Orientation.Horizontal, Spacing);
                LinearLayout itemPanel = new LinearLayout(Rectangle.Empty, Orientation.Horizontal, Spacing * 2);
                Label typeLabel = new Label(title, InformationFont);

                itemPanel.AddChild(typeLabel);
                itemPanel.AddChild(rowLayout);
                AddChild(itemPanel);

                // The inner row is stored rather than the outer panel, so updates clear and refill
                // only the tiles and text and leave the title label in place.
                informationItemPanel.Add(rowLayout);
                typeLabels.Add(typeLabel);
            }

            // Match the width
            this.Frame = new Rectangle(Frame.X, Frame.Y, frame.Width, Frame.Height);
        }

        public void Update(Information newInfo)
        {
            // Equal information skips all work; the null-conditional check only guards info
            // itself.
            if(info?.Equals(newInfo) == true)
            {
                return;
            }

            for (int i = 0; i < informationItemPanel.Count; i++)
            {
                LinearLayout itemPanel = informationItemPanel[i];
                Label typeLabel = typeLabels[i];

                UpdateTypePanel(newInfo, i, itemPanel, typeLabel);
            }

            info = newInfo;
        }

        private void UpdateTypePanel(Information newInfo, int i, LinearLayout itemPanel, Label typeLabel)
        {
            // For i = 3 with two new items, the row is cleared and dimmed. For i = 3 with four
            // items where item 3 is unchanged, the row is left alone.
            if (i < newInfo.InformationItems.Count)
            {
                var newItem = newInfo.InformationItems[i];

                // An index past the end of the old list counts as changed, which also avoids
                // reading past that list.
                if (i >= info.InformationItems.Count || 
                    !newItem.Equals(info.InformationItems[i]))
                {
                    UpdateChangedTypePanel(itemPanel, typeLabel, newItem);
                }
            }
            else
            {
                ObscureTypePanel(itemPanel, typeLabel);
            }
        }

        private void UpdateChangedTypePanel(LinearLayout itemPanel, Label typeLabel, InformationItem newItem)
        {
            // Dims the title first; AddNewItem sets it back to full alpha once it has added
            // content.
            typeLabel.Alpha = 0.5f;

            itemPanel.RemoveAllChildren();

            AddNewItem(itemPanel, typeLabel, newItem);
        }

        private void ObscureTypePanel(LinearLayout itemPanel, Label typeLabel)
        {
            itemPanel.RemoveAllChildren();
            typeLabel.Alpha = 0.5f;
        }

        private void AddNewItem(LinearLayout itemPanel, Label typeLabel, InformationItem newItem)
        {
            // Exactly one tile shows that tile followed by its text. Zero or several tiles go
            // through grouping, where the text is added only if it fits.
            if (newItem.Tiles.Count == 1)
            {
                AddSingleNewItem(itemPanel, typeLabel, newItem);
            }
            else
            {
                AddMultipleNewItems(itemPanel, typeLabel, newItem);
            }
        }

        private void AddSingleNewItem(LinearLayout itemPanel, Label typeLabel, InformationItem newItem)
        {
            Label newLabel = new Label(newItem.Info, InformationFont);
            typeLabel.Alpha = 1.0f;
            itemPanel.AddChild(SpritePanel(newItem.Tiles[0], newItem.TileSourceSize));
            itemPanel.AddChild(newLabel);
        }

        private void AddMultipleNewItems(LinearLayout itemPanel, Label typeLabel, InformationItem newItem)
        {
            int maxWidth = Frame.Width;

            // Groups tiles by tile and colour and orders the groups by that tuple key, tile first
            // and then colour. The query is deferred, so it is evaluated again by Count below.
            var groupedItem = newItem.Tiles.GroupBy(tile =>
                new Tuple<Tile, ColorPalette>(tile.Tile, tile.Color)).OrderBy(t => t.Key);

            foreach (var group in groupedItem)
            {
                int groupItemCount = group.Count();

                if (groupItemCount > 1)
                {
                    AddGroupWithCountLabel(itemPanel, group, groupItemCount, newItem.TileSourceSize);
                }
                else
                {
                    AddStackedGroupTiles(itemPanel, group, groupItemCount, newItem.TileSourceSize);
                }
            }

            // Text is added only when every tile falls in one group and the measured text plus the
            // title width plus the panel's current width stays under the tab width. For example,
            // 60 + 80 + 40 = 180 fits a 200-wide tab.
            if (groupedItem.Count() == 1 &&
                InformationFont.MeasureString(newItem.Info).X + typeLabel.Frame.Width + itemPanel.Frame.Width < maxWidth)
            {
                Label newLabel = new Label(newItem.Info, InformationFont);
                itemPanel.AddChild(newLabel);
            }

            typeLabel.Alpha = 1.0f;
        }

        private void AddGroupWithCountLabel(LinearLayout itemPanel, IGrouping<Tuple<Tile, ColorPalette>, ViewModelPart> group, int groupItemCount, int tileSourceSize)
        {
            // For 3 tiles the text is "x3"; its measured width is rounded up so the group is wide
            // enough for the tile and the text.
            var countString = "x" + groupItemCount.ToString();
            var xSize = (int)Math.Ceiling(InformationFont.MeasureString(countString).X);

            Layout groupLayout = new Layout(new Rectangle(0, 0, DestinationTileSize + xSize, DestinationTileSize));
            Label numberLabel = new Label(countString, InformationFont);
            // Places the count just right of the 16-pixel tile and one pixel higher.
            numberLabel.Frame.Offset(DestinationTileSize, -1);
            groupLayout.AddChild(SpritePanel(group.First(), tileSourceSize));
            groupLayout.AddChild(numberLabel);
            itemPanel.AddChild(groupLayout);
        }

        private void AddStackedGroupTiles(LinearLayout itemPanel, IGrouping<Tuple<Tile, ColorPalette>, ViewModelPart> group, int groupItemCount, int tileSourceSize)
        {
            // The width is one full tile plus 6 pixels for each further tile: 16 for one tile and
            // 28 for three.
            Rectangle groupFrame = new Rectangle(0, 0, DestinationTileSize + (groupItemCount * (DestinationTileSize - 10)) - (DestinationTileSize - 10), 16);
            Layout groupLayout = new Layout(groupFrame);
            // Tiles are placed from the right edge leftward, 6 pixels apart, so three tiles get
            // offsets 12, 6 and 0.
            int offset = groupFrame.Width - DestinationTileSize;
            foreach (var tile in group)
            {
                var tilePanel = SpritePanel(tile, tileSourceSize);
                tilePanel.Frame.Offset(offset, 0);
                groupLayout.AddChild(tilePanel);
                offset = offset - (DestinationTileSize - 10);
            }

            itemPanel.AddChild(groupLayout);
        }

        private Panel SpritePanel(ViewModelPart tile, int sourceTileSize)
        {
            Rectangle panelFrame = new Rectangle(0, 0, DestinationTileSize, DestinationTileSize);

            Tile sourceBaseTile = tile.Tile;
            // The Tile value gives the sheet position. Value 37 is column 37 % 16 = 5 and row 37 /
            // 16 = 2, so the origin is (160, 64).
            int originX = (((int)sourceBaseTile % TilesPerRow)) * SourceTileSize;
            int originYModulator = ((int)sourceBaseTile / TilesPerRow);
            int originY = originYModulator * SourceTileSize;

            // View part is the second row
            if (sourceTileSize == DestinationTileSize)
            {
                // With 16-pixel sources the origin moves down 16 inside the 32-pixel cell, so
                // value 37 reads from (160, 80).
                originY += sourceTileSize;
            }

            Rectangle sourceRectangle = new Rectangle(originX, originY, sourceTileSize, sourceTileSize);

            TexturePackerLoader.SpriteFrame sprite = new TexturePackerLoader.SpriteFrame(tileSheet, sourceRectangle, Vector2.Zero, Vector2.Zero, false);

            Panel tilePanel = new Panel(panelFrame)
            {
                Tint = new Color(ColorUtil.Value(tile.Color)),
                Texture = sprite
            };

            return tilePanel;
        }
    }
}
