/*
 * Draws a vertical strip of map levels, one row per level stacked upward from the bottom, with a
 * marker beside the level the camera is on. The level data is fetched through the supplied
 * function on every draw, so the strip always reflects the current view model. Pressing, dragging
 * and scrolling turn the cursor position into a level and pass it to the LevelChanging object,
 * while hovering and dragging show that level number as a tip. Entering and leaving the control
 * swap the border and marker textures between their normal and active sprites. With flipIndicatorY
 * set, the marker and the cursor-to-level mapping count from the top instead of the bottom.
 */
using System;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Models;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Fentato.MonoGameUI.Layouts;

namespace Fentato.Dwergheim.UI
{
    public class LevelsControl : Control
    {
        public const int BorderWidth = 4;
        public const int IndicatorSize = 16;
        private readonly LevelChanging levelChanger;
        private readonly Texture2D tileset;
        private readonly TexturePackerLoader.SpriteSheet uiTextureAtlas;
        private readonly TexturePackerLoader.SpriteFrame indicatorNormal;
        private readonly TexturePackerLoader.SpriteFrame indicatorSelected;
        /// <summary>
        /// The marker sprite currently drawn; switched between the normal and active sprites as the
        /// cursor enters and leaves.
        /// </summary>
        private TexturePackerLoader.SpriteFrame indicator;
        private readonly Func<LevelsViewModel> levelsViewModels;
        private readonly int tileWidth;
        private readonly int tileHeight;
        private readonly int tilesPerRow;
        private readonly int sourceTileSize;
        private readonly Panel leftBorder;
        private readonly Panel rightBorder;
        /// <summary>
        /// Flips only the marker position and the cursor-to-level mapping; level rows are still
        /// drawn from the bottom up.
        /// </summary>
        private readonly bool flipIndicatorY;

        public LevelsControl(LevelChanging levelChanger, Rectangle frame, Texture2D tileset,
            TexturePackerLoader.SpriteSheet uiTextureAtlas, Func<LevelsViewModel> levelsViewModels,
            int tileWidth, int tileHeight, int tilesPerRow, int sourceTileSize, bool flipIndicatorY)
            : base(frame)
        {
            this.levelChanger = levelChanger;
            this.tileset = tileset;
            this.uiTextureAtlas = uiTextureAtlas;
            this.levelsViewModels = levelsViewModels;
            this.tileWidth = tileWidth;
            this.tileHeight = tileHeight;
            this.tilesPerRow = tilesPerRow;
            this.sourceTileSize = sourceTileSize;
            this.flipIndicatorY = flipIndicatorY;
            indicatorNormal = uiTextureAtlas.Sprite("IconLevelsControlIndicatorNormal");
            indicatorSelected = uiTextureAtlas.Sprite("IconLevelsControlIndicatorActive");
            leftBorder = new Panel(0, 0, BorderWidth, frame.Height) { InteractionEnabled = false };
            leftBorder.Texture = uiTextureAtlas.NinePatch("BorderLeftNormal");
            rightBorder = new Panel(frame.Width - BorderWidth, 0, BorderWidth, frame.Height) { InteractionEnabled = false };
            rightBorder.Texture = uiTextureAtlas.NinePatch("BorderRightNormal");
            AddChild(leftBorder);
            AddChild(rightBorder);
            indicator = indicatorNormal;
            BackgroundColor = Color.Black;
            // With dragging enabled, a press can continue as a drag that keeps moving the camera.
            IsDraggingEnabled = true;
        }

        protected override void Draw(SpriteBatch spriteBatch, Rectangle container, float alpha)
        {
            if (!Visible)
            {
                return;
            }

            base.Draw(spriteBatch, container, alpha);
            // Tiles start right of the border and marker column, shifted by half the difference
            // between IndicatorSize and the tile width.
            var x = container.Location.X + Frame.X + BorderWidth + IndicatorSize + (IndicatorSize - tileWidth) / 2;
            var y = container.Location.Y + Frame.Bottom - tileHeight;
            var yMin = container.Location.Y + Frame.Location.Y;
            var levelsViewModel = levelsViewModels();
            // Level 0 is drawn on the bottom row and each next level one tile higher; drawing
            // stops once a row would start above the control's top.
            for (int i = 0; i < levelsViewModel.Count && y >= yMin; i++)
            {
                var viewModel = levelsViewModel.ViewModels[i];
                var tiles = viewModel.Tiles;
                var colors = viewModel.Colors;
                var flags = viewModel.Flags;
                for (int s = 0; s < viewModel.Count; s++)
                {
                    // Tiles and colors hold one byte per layer, flags two bits per layer,
                    // consumed lowest first and shifted after each layer; the layers of one cell
                    // are drawn on the same spot.
                    var tileIndex = (int)(tiles & 0xff);
                    // The tile index picks a cell in a tileset grid of tilesPerRow columns, e.g.
                    // index 37 with 16 per row and 8-pixel tiles gives source (40, 16).
                    var sourceX = (tileIndex % tilesPerRow) * sourceTileSize;
                    var sourceY = (tileIndex / tilesPerRow) * sourceTileSize;
                    var source = new Rectangle(sourceX, sourceY, sourceTileSize, sourceTileSize);
                    var destination = new Rectangle(x, y, tileWidth, tileHeight);

                    var colorIndex = (int)(colors & 0xff);
                    var color = new Color(ColorUtil.ColorMap[colorIndex]);
                    // The two flag bits are cast straight to SpriteEffects to flip the tile
                    // horizontally, vertically or both.
                    var effects = (SpriteEffects)(flags & 0b11);
                    spriteBatch.Draw(tileset, destination, source, color * alpha, 0, Vector2.Zero, effects, 0);
                    tiles >>= 8;
                    colors >>= 8;
                    flags >>= 2;
                }
                y -= tileHeight;
            }
            var indicatorX = container.Location.X + Frame.X + BorderWidth / 2;
            // Bottom-up, the marker lines up with the row where ViewLevel was drawn; when flipped,
            // it counts rows down from the top instead.
            var indicatorY = container.Location.Y + Frame.Bottom - (levelsViewModel.ViewLevel + 1) * tileHeight;
            if (flipIndicatorY)
            {
                indicatorY = yMin + levelsViewModel.ViewLevel * tileHeight;
            }
            var indicatorSize = indicator.SourceRectangle.Size;
            // Centres the marker vertically in its row, e.g. a 10-pixel sprite in a 16-pixel row
            // is moved down 3 pixels.
            var indicatorYMargin = (tileHeight - indicatorSize.Y) / 2;
            indicatorY += indicatorYMargin;
            // The marker is right-aligned to the end of its IndicatorSize-wide column.
            var indicatorPoint = new Point(indicatorX + IndicatorSize - indicator.SourceRectangle.Size.X, indicatorY);
            spriteBatch.Draw(indicator.Texture, new Rectangle(indicatorPoint, indicatorSize), indicator.SourceRectangle,
                Color.White * alpha);
        }

        protected override bool OnPress(Point point, Rectangle container)
        {
            MoveCameraToLevel(point, container);
            return base.OnPress(point, container);
        }
        protected override bool OnCursorMove(Point point, Rectangle container)
        {
            TipLevelAt(point, container);
            return true;
        }

        public override bool OnCursorDrag(Point point, Rectangle container)
        {
            // Uses CalculateWorldFrame() as the container, so the level is measured from that
            // rectangle's top during a drag.
            container = CalculateWorldFrame();
            MoveCameraToLevel(point, container);
            TipLevelAt(point, container);
            return true;
        }

        public override bool OnCursorDragOutside(Point point, Rectangle container)
        {
            var containerRelativeToRoot = CalculateWorldFrame();
            MoveCameraToLevel(point, containerRelativeToRoot);
            TipLevelAt(point, containerRelativeToRoot);
            return true;
        }

        protected override bool OnScroll(int scrollDistance, Point point, Rectangle container)
        {
            // Only the sign matters: any positive distance moves one level up, zero or negative
            // moves one level down.
            levelChanger.MoveCameraLevelBy(scrollDistance > 0 ? 1 : -1);
            return true;
        }

        protected override void OnCursorEntered(Point point, Rectangle container)
        {
            indicator = indicatorSelected;
            leftBorder.Texture = uiTextureAtlas.NinePatch("BorderLeftActive");
            rightBorder.Texture = uiTextureAtlas.NinePatch("BorderRightActive");
            base.OnCursorEntered(point, container);
        }

        protected override void OnCursorExited(Point point, Rectangle container)
        {
            indicator = indicatorNormal;
            leftBorder.Texture = uiTextureAtlas.NinePatch("BorderLeftNormal");
            rightBorder.Texture = uiTextureAtlas.NinePatch("BorderRightNormal");
            base.OnCursorExited(point, container);
        }

        private void MoveCameraToLevel(Point point, Rectangle container)
        {
            var level = ToLevel(point, container);
            levelChanger.MoveCameraToLevel(level);
        }

        private void TipLevelAt(Point point, Rectangle container)
        {
            var level = ToLevel(point, container);
            // Tip shows the level number at the cursor position.
            TipMessage = level.ToString();
            Tip.ShowTip(TipMessage, point);
        }

        private int ToLevel(Point point, Rectangle container)
        {
            // For example, a 160-pixel control with 16-pixel rows gives levels 0 to 9; a cursor 20
            // pixels below the top gives (160 - 20) / 16 = 8, or 1 when flipped.
            var maxLevel = Frame.Height / tileHeight - 1;
            var level = (Frame.Height - (point.Y - container.Y)) / tileHeight;
            if (flipIndicatorY)
            {
                level = maxLevel - level;
            }
            // Clamping keeps points above or below the control, as while dragging outside, within
            // the valid levels.
            return MathHelper.Clamp(level, 0, maxLevel);
        }
    }
}
